/*
 * Drives the Android app through its launcher activity, fetches its platform services from Forms'
 * DependencyService and checks what they do to files, intents, broadcasts, dialogs, toasts, wake
 * locks and players, as recorded by the platform classes. App holds the shared setup: starting the
 * app, the image fixtures built with SkiaSharp and a temporary external storage root set in its
 * static constructor. The tests share static state, such as started intents, the current activity
 * and Build.VERSION.SdkInt, which is why the assembly runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Widget;
using FFImageLoading;
using HockeyApp.Android;
using Mobile.Controls;
using Mobile.Droid;
using Mobile.Droid.Helpers;
using Mobile.Interfaces;
using Plugin.CurrentActivity;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using Application = Android.App.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class App
{
    /// <summary>
    /// Runs before any member of App is used, so the storage root is in place before the first
    /// Start.
    /// </summary>
    static App()
    {
        // "rot_" in the storage path must not mark the landscape frame folders as portrait.
        System.Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Directory.CreateTempSubdirectory("rot_").FullName);
    }

    /// <summary>
    /// Starts the app from its launcher activity and returns the activity that is up.
    /// </summary>
    public static MainActivity Start()
    {
        // The cast throws unless starting the splash activity has left a MainActivity as the
        // current activity.
        Application.Context.StartActivity(new Intent(Application.Context, typeof(SplashActivity)));
        return (MainActivity)CrossCurrentActivity.Current.Activity;
    }

    public static T Get<T>() where T : class
    {
        // Start runs before the lookup so that the app's startup has happened before the service
        // is asked for.
        Start();
        return DependencyService.Get<T>();
    }

    /// <summary>
    /// Quality 100 matters only for the JPEG fixture, since PNG encoding is lossless.
    /// </summary>
    public static byte[] Encode(SKBitmap bitmap, SKEncodedImageFormat format) => bitmap.Encode(format, 100).ToArray();

    /// <summary>
    /// A 64x64 JPEG of a black and white checkerboard of single pixels, which a lossy save blurs.
    /// </summary>
    public static readonly byte[] Photo = Encode(Draw((x, y) => (x + y) % 2 == 0 ? SKColors.Black : SKColors.White), SKEncodedImageFormat.Jpeg);

    /// <summary>
    /// A 2x2 PNG frame: red at the top left, transparent elsewhere.
    /// </summary>
    public static readonly byte[] Frame = Encode(Draw((x, y) => x + y == 0 ? SKColors.Red : SKColors.Transparent, 2), SKEncodedImageFormat.Png);

    /// <summary>
    /// Calls color once per pixel, with x as the column and y as the row; the default size 64 gives
    /// Photo its 64x64, and Frame passes 2.
    /// </summary>
    static SKBitmap Draw(Func<int, int, SKColor> color, int size = 64)
    {
        var bitmap = new SKBitmap(size, size);
        for (var x = 0; x < size; x++)
            for (var y = 0; y < size; y++)
                bitmap.SetPixel(x, y, color(x, y));
        return bitmap;
    }
}

public class AppTests
{
    [Fact]
    public void LaunchStartsMainActivity()
    {
        var activity = App.Start();
        Assert.Equal("Mobile", activity.Title);
        // StartedIntents records every intent started, so this shows that the splash activity went
        // on to MainActivity.
        Assert.Contains(Context.StartedIntents, x => x.Component == typeof(MainActivity));
        // MainActivity keeps the Facebook callback manager and the Google client in statics;
        // IsConnected shows that Connect ran with no failure queued.
        Assert.NotNull(MainActivity.callbackManager);
        Assert.True(MainActivity._googleClient.IsConnected);
    }

    [Fact]
    public async Task StoresPhotosInTheGallery()
    {
        var storage = App.Get<IStorageManager>();
        var guid = Guid.NewGuid();
        var path = await storage.Save(App.Photo, guid, true);
        // The name is the guid, a 14-digit stamp and an e before .jpg; the braces are doubled
        // because the pattern is an interpolated string.
        Assert.Matches($@"/Pictures/QuaroZo/quarozo_{guid}_\d{{14}}e\.jpg$", path);
        // The saved file must equal the JPEG byte for byte, so Save writes the bytes without
        // re-encoding them.
        Assert.Equal(App.Photo, File.ReadAllBytes(path));
        Assert.Contains(path, MediaScannerConnection.ScannedFiles);
        // The last broadcast must be the media scan request for the same file.
        Assert.Equal((Intent.ActionMediaScannerScanFile, path), (Context.Broadcasts.Last().Action, Context.Broadcasts.Last().Data.Path));
        Assert.Contains(path, storage.GetGalleryImages());
        Assert.True(storage.DeleteFile(path));
        // The second delete of the same path reports false because the file is already gone.
        Assert.False(storage.DeleteFile(path));
    }

    [Fact]
    public async Task BurnsTheStoredFrameIntoTheFullSizedPhoto()
    {
        var storage = App.Get<IStorageManager>();
        var guid = Guid.NewGuid();
        // The frame is saved under the same guid that the full-sized save is given next.
        await storage.SaveFrameForFullSizedImage(App.Frame, guid);
        var path = await storage.SaveFullSizedImage(App.Photo, guid, false);
        // The full-sized copy goes to QuaroZoHQ, and its name has no e before .jpg.
        Assert.Matches($@"/Pictures/QuaroZoHQ/quarozo_{guid}_\d{{14}}\.jpg$", path);

        // The frame, stretched over the photo, covers its top left quarter; the rest is the photo.
        using (var saved = SKBitmap.Decode(path))
        using (var photo = SKBitmap.Decode(App.Photo))
        {
            // Scaling 2 up to 64 turns each frame pixel into a 32x32 block, so (10,10) lies in the
            // red block, and row 40 from column 32 onwards lies in a transparent block that leaves
            // the photo showing.
            Assert.True(Near(SKColors.Red, saved.GetPixel(10, 10)));
            for (var x = 32; x < 64; x++)
                Assert.True(Near(photo.GetPixel(x, 40), saved.GetPixel(x, 40)), $"pixel {x}");
        }
    }

    /// <summary>
    /// Sums the absolute differences of the red, green and blue channels and ignores alpha; the
    /// margin of 24 absorbs JPEG loss on a checkerboard of single pixels.
    /// </summary>
    static bool Near(SKColor a, SKColor b) => Math.Abs(a.Red - b.Red) + Math.Abs(a.Green - b.Green) + Math.Abs(a.Blue - b.Blue) < 24;

    [Fact]
    public async Task KeepsFramesPerColumnAndOrientation()
    {
        var storage = App.Get<IStorageManager>();
        var column = Guid.NewGuid().ToString();
        // With true, the frame goes to rot_ plus the column name under FramesPath, and only a
        // check with true finds that folder.
        var portrait = await storage.SaveFrame(App.Frame, "frame.png", column, true);
        Assert.Equal($"{storage.FramesPath}/rot_{column}/frame.png", portrait);
        Assert.True(storage.CheckColumnFramesExist(column, true));
        Assert.False(storage.CheckColumnFramesExist(column, false));

        await storage.CheckOrSaveDefaultFrames();
        var demoDay = $"{storage.FramesPath}/default/Demo_Day.png";
        Assert.NotNull(SKBitmap.Decode(demoDay));
        // Overwriting Demo_Day.png with one byte shows that the second call leaves an existing
        // default frame alone instead of rewriting it.
        File.WriteAllBytes(demoDay, new byte[1]);
        await storage.CheckOrSaveDefaultFrames();
        Assert.Single(File.ReadAllBytes(demoDay));

        // Default frames are listed with false, and the rot_ frame is listed only with true.
        Assert.Contains(demoDay, storage.GetSavedFrames(false));
        Assert.DoesNotContain(portrait, storage.GetSavedFrames(false));
        Assert.Contains(portrait, storage.GetSavedFrames(true));
    }

    [Fact]
    public void DeviceUtilities()
    {
        var device = App.Get<IDeviceUtils>();
        device.ExitApplication();
        // ExitApplication must kill the app's own process, whose id Process.Killed records.
        Assert.Equal(Process.MyPid(), Process.Killed);

        Assert.True(device.ShouldCheckPermissionStatus());
        // Lollipop is the threshold: at that level checks are on, one level lower they are off.
        // SdkInt is static, so it is set back to P for later tests.
        Build.VERSION.SdkInt = BuildVersionCodes.Lollipop;
        Assert.True(device.ShouldCheckPermissionStatus());
        Build.VERSION.SdkInt = BuildVersionCodes.Lollipop - 1;
        Assert.False(device.ShouldCheckPermissionStatus());
        Build.VERSION.SdkInt = BuildVersionCodes.P;

        device.ShowFeedbackScreen();
        Assert.Equal(typeof(FeedbackActivity), Context.StartedIntents.Last().Component);

        Assert.True(device.PlayWavFile());
        // Playing is the last player started; a second play releases the first one and starts a
        // fresh one.
        var first = MediaPlayer.Playing;
        Assert.EndsWith("/raw/messaging_smsreceived_tone.wav", first.DataSource);
        Assert.True(device.PlayWavFile());
        Assert.True(first.Released);
        Assert.False(MediaPlayer.Playing.Released);

        device.OpenGallery("/sdcard/photo.jpg");
        var gallery = Context.StartedIntents.Last();
        Assert.Equal((Intent.ActionView, "image/*", "/sdcard/photo.jpg"), (gallery.Action, gallery.Type, gallery.Data.Path));

        // A null entry is enough to make the cache non-empty before CleanMemoryCaches clears it.
        ImageService.Instance.MemoryCache["photo"] = null;
        device.CleanMemoryCaches();
        Assert.Empty(ImageService.Instance.MemoryCache);
    }

    [Fact]
    public void PopupReportsTheButtonClickedAndTheTextTyped()
    {
        var loader = App.Get<IEntryPopupLoader>();
        var popup = new EntryPopup { Title = "Name", Text = "old", Buttons = { "OK", "Cancel" } };
        var closed = new List<EntryPopupClosedEventArgs>();
        popup.PopupClosed += (sender, e) => closed.Add(e);

        loader.ShowPopup(popup);
        var dialog = AlertDialog.Showing;
        Assert.Equal("Name", dialog.Title);
        Assert.Equal(new[] { "OK", "Cancel" }, dialog.Buttons);
        var layout = (LinearLayout)dialog.View;
        Assert.Equal(55, layout.PaddingLeft);  // 20 dp at the device's density, 2.75
        ((EditText)layout.GetChildAt(0)).Text = "new";
        dialog.Click("OK");

        loader.ShowPopup(popup);
        AlertDialog.Showing.Click("Cancel");
        // Clicking a button closes the dialog, so none is showing after Cancel.
        Assert.Null(AlertDialog.Showing);
        Assert.Equal(new[] { ("OK", "new"), ("Cancel", "old") }, closed.Select(x => (x.Button, x.Text)));
    }

    [Fact]
    public void ShowsAToast()
    {
        App.Get<IToast>().SendToast("Saved");
        Assert.Equal(("Saved", ToastLength.Long), (Toast.Shown.Last().Text, Toast.Shown.Last().Duration));
    }

    [Fact]
    public void SetsTheToolbarTitleOfMainActivityOnly()
    {
        var activity = App.Start();
        DependencyService.Get<IToolbarUtil>().SetToolbarTitle("Gallery");
        Assert.Equal("Gallery", activity.Title);

        // With a plain Activity current, the title call finds no MainActivity and changes nothing,
        // so the title stays Gallery.
        CrossCurrentActivity.Current.Activity = new Activity();
        DependencyService.Get<IToolbarUtil>().SetToolbarTitle("Lost");
        Assert.Equal("Gallery", activity.Title);
    }

    [Fact]
    public void ReadsTheVersionFromTheManifest()
    {
        var version = App.Get<IAppVersion>();
        // The version name and build code are read from the app's manifest, here 1.0 and 1.
        Assert.Equal(("1.0", 1), (version.GetVersion(), version.GetBuild()));
    }

    [Fact]
    public void HoldsOneWakeLockAtATime()
    {
        var wakeLockUtil = App.Get<IWakeLockUtil>();
        wakeLockUtil.ChangeLock(true);
        wakeLockUtil.ChangeLock(true);
        // Single throws if the second lock call made another wake lock, and the first call must
        // have made one.
        var wakeLock = ((PowerManager)Application.Context.GetSystemService(Context.PowerService)).WakeLocks.Single();
        Assert.True(wakeLock.IsHeld);

        wakeLockUtil.ChangeLock(false);
        Assert.False(wakeLock.IsHeld);
        // A second unlock, with the lock already released, must not throw.
        wakeLockUtil.ChangeLock(false);
    }

    [Fact]
    public async Task ConvertsBitmapsAndBytes()
    {
        var bitmap = await App.Photo.GetBitmap();
        var bytes = await bitmap.GetBytes(90);
        // FF D8 is the JPEG start-of-image marker, so GetBytes encodes as JPEG.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2));
        var forDrawing = await bytes.GetBitmapForDrawing();
        Assert.Equal((64, 64), (forDrawing.Width, forDrawing.Height));
        // Three bytes that are not an image give null rather than an exception.
        Assert.Null(await new byte[] { 1, 2, 3 }.GetBitmap());
    }
}
