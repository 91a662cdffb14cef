/*
 * Exercises the Android renderers and platform services by building each Forms element with
 * Platform.CreateRendererWithContext on the context from App.Start, then driving the native
 * control and checking what reaches the shared models. Facebook and Google outcomes are steered
 * through static fields on the sign-in activities: the tests set a value for a success and reset
 * it to null to force the failure path. Both video tests go through ShowVideo, which renders only
 * the player's Content and returns the renderer with its LivePreview control.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Support.Design.Internal;
using Android.Views;
using Android.Widget;
using CrossVideoPlayer.FormsPlugin.Abstractions;
using CrossVideoPlayer.FormsPlugin.Droid;
using DE.Ambes.Livevideopreview;
using Mobile.Controls;
using Mobile.Droid;
using Mobile.Droid.Renderers;
using Mobile.Interfaces;
using Mobile.Models;
using Xamarin.Facebook;
using Xamarin.Facebook.Login.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Platform.Android;
using Xunit;

public class PlatformTests
{
    [Fact]
    public void FacebookButtonHandsTheLoginToLoginCommand()
    {
        var logins = new List<FacebookLoginModel>();
        // The command wraps logins.Add, so each model the renderer hands over is appended in
        // order, and one assertion checks both clicks.
        var button = new FacebookButton { Permissions = new[] { "email" }, LoginCommand = new Command<FacebookLoginModel>(logins.Add) };
        var renderer = (FacebookButtonRenderer)Platform.CreateRendererWithContext(button, App.Start());
        var loginButton = (LoginButton)renderer.Control;
        Assert.Equal(new[] { "email" }, loginButton.ReadPermissions);

        // The token on FacebookActivity at click time decides the outcome: a value gives a
        // successful model carrying it, null gives a failed model with no token.
        FacebookActivity.Token = "token";
        loginButton.PerformClick();
        FacebookActivity.Token = null;
        loginButton.PerformClick();
        Assert.Equal(new[] { ("token", true), (null, false) }, logins.Select(x => (x.Token, x.IsSuccess)));

        // The successful click leaves a current access token behind, so this shows that Logout
        // through the dependency service clears it.
        Assert.NotNull(AccessToken.CurrentAccessToken);
        DependencyService.Get<IFacebookManager>().Logout();
        Assert.Null(AccessToken.CurrentAccessToken);
    }

    [Fact]
    public void GoogleLoginReportsTheAccountOrFailure()
    {
        var google = App.Get<IGoogleManager>();
        var logins = new List<GoogleLoginModel>();
        // With an account set, the login reports the constructor's second argument as Token and
        // its first as Email; with null it reports failure with both empty.
        SignInHubActivity.Account = new GoogleSignInAccount("ann@example.com", "code");
        google.Login(logins.Add);
        SignInHubActivity.Account = null;
        google.Login(logins.Add);
        // A queued connection failure makes Connect on the shared client add a third failed entry
        // to logins, so connection errors also reach the login callback.
        GoogleApiClient.NextConnectionFailure = new ConnectionResult();
        MainActivity._googleClient.Connect();
        Assert.Equal(new[] { ("code", "ann@example.com", true), (null, null, false), (null, null, false) }, logins.Select(x => (x.Token, x.Email, x.IsSuccess)));

        google.Logout();
        Assert.False(MainActivity._googleClient.IsConnected);
    }

    [Fact]
    public void MapPinsBecomeMarkers()
    {
        // The second pin has no Address, so its marker's Snippet stays null; both markers use the
        // same drawable.
        var map = new Map { Pins = { new Pin { Position = new Position(1, 2), Label = "A", Address = "Street 1" }, new Pin { Position = new Position(3, 4), Label = "B" } } };
        var renderer = (CustomMapRenderer)Platform.CreateRendererWithContext(map, App.Start());
        Assert.Equal(new[] { (1d, 2d, "A", "Street 1", Resource.Drawable.ic_map_black), (3d, 4d, "B", null, Resource.Drawable.ic_map_black) },
            renderer.Control.Markers.Select(x => (x.Position.Latitude, x.Position.Longitude, x.Title, x.Snippet, x.Icon.ResourceId)));
    }

    [Fact]
    public void ImageStripHidesItsScrollbars()
    {
        var strip = new HorizontalImageSelect();
        var renderer = (HorizontalImageSelectRenderer)Platform.CreateRendererWithContext(strip, App.Start());
        // The first child is the native scroll container: its scrollbars stay enabled until
        // Content is set, which shows the renderer hides them when the content changes.
        var container = renderer.GetChildAt(0);
        Assert.True(container.HorizontalScrollBarEnabled);

        strip.Content = new StackLayout();
        Assert.False(container.HorizontalScrollBarEnabled);
        Assert.False(container.VerticalScrollBarEnabled);
    }

    [Fact]
    public void TabsShowIconsOnly()
    {
        var tabs = new TabbedPage { Children = { new ContentPage { Title = "A" }, new ContentPage { Title = "B" } } };
        var renderer = (IconOnlyTabbedPageRenderer)Platform.CreateRendererWithContext(tabs, App.Start());
        var bottomNavigation = (ViewGroup)renderer.GetChildAt(0);
        // One navigation item per child page.
        Assert.Equal(2, bottomNavigation.ChildCount);
        for (var i = 0; i < bottomNavigation.ChildCount; i++)
        {
            var item = (BottomNavigationItemView)bottomNavigation.GetChildAt(i);
            Assert.Equal(25, item.PaddingTop);  // 9 dp at the device's density, 2.75, rounded
            // A text color of 0 is fully transparent in ARGB, so the titles are hidden and only
            // the icons show.
            Assert.Equal(0, ((TextView)item.GetChildAt(0)).CurrentTextColor);
        }
    }

    /// <summary>
    /// Renders the player's Content rather than the view itself; the cast shows that Content gets
    /// its own renderer, whose native control is the preview.
    /// </summary>
    static (CrossVideoPlayerViewRenderer Renderer, LivePreview Preview) ShowVideo(string source, int rotate)
    {
        var player = new CrossVideoPlayerView { VideoSource = source, Rotate = rotate };
        var renderer = (CrossVideoPlayerViewRenderer)Platform.CreateRendererWithContext(player.Content, App.Start());
        return (renderer, (LivePreview)renderer.Control);
    }

    /// <summary>
    /// 270 maps to rotation 3 (270 / 90), while 45 maps to 0.
    /// </summary>
    [Theory]
    [InlineData(270, 3)]
    [InlineData(45, 0)]
    public void LivePreviewPlaysTurnedAndStopsWithItsRenderer(int rotate, int rotation)
    {
        var (renderer, preview) = ShowVideo("rtsp://localhost/live", rotate);
        Assert.Equal((rotation, true), (preview.Rotation, preview.IsPlaying));

        // Disposing the renderer must also stop the preview.
        renderer.Dispose();
        Assert.True(preview.IsStopped);
    }

    [Fact]
    public void LivePreviewRestartsABadStreamFiveTimes()
    {
        var (renderer, preview) = ShowVideo("not a stream", 0);
        // An unplayable source is restarted five times and then left not playing; a further error
        // reported afterwards adds no restart, so the count stays at five.
        Assert.Equal((5, false), (preview.Restarts, preview.IsPlaying));
        renderer.LivePreviewError("again");
        Assert.Equal(5, preview.Restarts);
    }
}
