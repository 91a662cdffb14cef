/*
 * Keeps the screen on by holding a screen-bright wake lock, registered with the Forms dependency
 * service. ChangeLock routes to Lock or Unlock, which each create the power manager and a single
 * wake lock on first use and reuse them afterwards. Both check IsHeld first, so repeated locking
 * acquires only once and unlocking an unheld lock does nothing.
 */
using Android.App;
using Android.OS;
using Mobile.Interfaces;
using Mobile.Shared;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.WakeLockUtil))]

namespace Mobile.Droid.Renderers
{
    public class WakeLockUtil : IWakeLockUtil
    {
        private PowerManager _powerManager;
        private PowerManager.WakeLock _wakeLock;

        public void ChangeLock(bool isLocked)
        {
            if (isLocked)
                Lock();
            else
                Unlock();
        }

        private void Lock()
        {
            if (_powerManager == null)
            {
                _powerManager = (PowerManager)Application.Context.GetSystemService(Android.Content.Context.PowerService);
            }

            if (_wakeLock == null)
            {
                _wakeLock = _powerManager.NewWakeLock(WakeLockFlags.ScreenBright, "WakeLock");
            }

            // Without this check a second Acquire would stack on the same lock and need a matching
            // Release.
            if (_wakeLock.IsHeld)
                return;

            _wakeLock.Acquire();

            DebugLogger.Log("WAKE LOCK AQUIRED");
        }

        private void Unlock()
        {
            if (_powerManager == null)
            {
                _powerManager = (PowerManager)Application.Context.GetSystemService(Android.Content.Context.PowerService);
            }

            if (_wakeLock == null)
            {
                _wakeLock = _powerManager.NewWakeLock(WakeLockFlags.ScreenBright, "WakeLock");
            }

            if (!_wakeLock.IsHeld)
                return;

            _wakeLock.Release();

            DebugLogger.Log("WAKE LOCK RELEASED");
        }
    }
}
