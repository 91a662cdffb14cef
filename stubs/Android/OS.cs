// Stand-in for Xamarin.Android's Android.OS and Android.Util: the device's build, storage, process
// and power manager, and its log.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.OS {
    public class Bundle : Java.Lang.Object {
    }

    public static class Build {
        public static class VERSION {
            /// <summary>
            /// The device's API level; a caller may set another to act as an older device.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        }
    }

    public enum BuildVersionCodes {
        Lollipop = 21,
        P = 28
    }

    /// <summary>
    /// External storage is the folder named by EXTERNAL_STORAGE, else "sdcard" in the temp folder.
    /// </summary>
    public static class Environment {
        public static string DirectoryPictures => "Pictures";

        public static Java.IO.File ExternalStorageDirectory =>
            new Java.IO.File(System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? Path.Combine(Path.GetTempPath(), "sdcard"));
    }

    public static class Process {
        /// <summary>
        /// The process that KillProcess ended; the stand-in leaves the host program running.
        /// </summary>
        public static int? Killed { get; private set; }

        public static int MyPid() => System.Environment.ProcessId;

        public static void KillProcess(int pid) {
            Killed = pid;
        }
    }

    public enum WakeLockFlags {
        ScreenBright = 10
    }

    public class PowerManager : Java.Lang.Object {
        public List<WakeLock> WakeLocks { get; } = new List<WakeLock>();

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) {
            var wakeLock = new WakeLock();
            WakeLocks.Add(wakeLock);
            return wakeLock;
        }

        /// <summary>
        /// Reference counted, as Android's are by default: each Acquire needs a Release of its own.
        /// </summary>
        public class WakeLock : Java.Lang.Object {
            private int _count;

            public bool IsHeld => _count > 0;

            public void Acquire() {
                _count++;
            }

            public void Release() {
                if (_count == 0)
                    throw new InvalidOperationException("WakeLock under-locked");
                _count--;
            }
        }
    }
}

namespace Android.Util {
    public class DisplayMetrics : Java.Lang.Object {
        public float Density { get; set; }
    }

    public static class Log {
        public static void Error(string tag, string msg) {
            Console.Error.WriteLine($"E/{tag}: {msg}");
        }
    }
}
