using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Mobile.Droid;
using Plugin.CurrentActivity;

// Plays the Android launcher's part: starts the activity marked MainLauncher, then tells which
// activity is up and its title.
var launcher = typeof(MainActivity).Assembly.GetTypes().Single(x => x.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Application.Context.StartActivity(new Intent(Application.Context, launcher));

var activity = CrossCurrentActivity.Current.Activity;
Console.WriteLine($"{activity?.GetType().Name ?? "No activity"} is up: {activity?.Title}");
