/*
 * Checks push handling. It covers notification hub registration under the user's domain tag, and
 * broadcasts that post or replace a notification and open the app on the page they name. It also
 * covers the app-check flow that sends the user to the store or asks to uninstall an old package.
 * Push builds the receive broadcast, and installed packages are set through the
 * ANDROID_INSTALLED_PACKAGES variable before each check.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MobileTH.Core.Interfaces;
using MobileTH.Droid;
using MobileTH.Droid.Pages;
using Ninject;
using WindowsAzure.Messaging;
using Xunit;

namespace MobileTH.Tests
{
    public class PushTests
    {
        /// <summary>
        /// A null configuration yields a broadcast with no extras at all. Otherwise it carries the
        /// configuration, the title, a fixed message and the page tasks/7.
        /// </summary>
        static Intent Push(string configuration, string title)
        {
            var intent = new Intent("com.google.android.c2dm.intent.RECEIVE");
            return configuration == null ? intent : intent.PutExtra("configuration", configuration).PutExtra("title", title).PutExtra("message", "Новая задача").PutExtra("page", "tasks/7");
        }

        [Fact]
        public async Task PushRegistration()
        {
            var activity = Host.Start();

            // Changing the domain name re-registers with that name as the only tag.
            activity.Notify("{\"Name\":\"ChangeUserDomainName\",\"Params\":\"acme\"}");
            Host.Until(() => NotificationHub.Registrations.Any(r => r.Tags.SequenceEqual(new[] { "acme" })));
            activity.Notify("{\"Name\":\"ChangeUserDomainName\",\"Params\":\"beta\"}");
            Host.Until(() => NotificationHub.Registrations.Any(r => r.Tags.SequenceEqual(new[] { "beta" })));

            // Registering beta replaces acme rather than adding to it, and UnRegisterAllAsync then
            // clears every registration.
            Assert.Single(NotificationHub.Registrations);
            await App.Container.Get<IPush>().UnRegisterAllAsync();
            Assert.Empty(NotificationHub.Registrations);
        }

        [Fact]
        public void PushMessage()
        {
            var activity = Host.Start();
            var notifications = (NotificationManager)activity.GetSystemService(Context.NotificationService);
            MainActivity.Activity = null; // the push wakes the app with no activity open

            // Sent through the application context, since no activity is open.
            Application.Context.SendBroadcast(Push("Release", "Задача"));

            // The notification shows the push title and message with sound and the app icon, and
            // is removed when tapped.
            var notification = notifications[0];
            Assert.Equal(("Задача", "Новая задача", NotificationDefaults.Sound, Resource.Drawable.Icon),
                (notification.ContentTitle, notification.ContentText, notification.Defaults, notification.Icon));
            Assert.True(notification.Flags.HasFlag(NotificationFlags.AutoCancel));
            // The screen is woken under a wake lock that is released again later, so the release
            // is polled for.
            Assert.Contains(Host.Shown, l => l.StartsWith("screen woken: wake lock acquired"));
            Host.Until(() => Host.Shown.Contains("screen woken: wake lock released"));
            // Tapping opens a new activity on the pushed page, appended to the webclient base URL.
            notification.ContentIntent.Send();
            Assert.NotSame(activity, MainActivity.Activity);
            Assert.Equal("https://portal.example/webclient/tasks/7", MainActivity.Activity.WebView().Url);
        }

        [Fact]
        public void Push_message_replaces_the_last_and_other_configurations_or_no_extras_post_nothing()
        {
            var activity = Host.Start();
            var notifications = (NotificationManager)activity.GetSystemService(Context.NotificationService);

            // Only the Release configuration posts. The two Release pushes post twice, with the
            // second replacing the first at index 0, while Debug and the push without extras post
            // nothing.
            activity.SendBroadcast(Push("Release", "1"));
            activity.SendBroadcast(Push("Release", "2"));
            activity.SendBroadcast(Push("Debug", "3"));
            activity.SendBroadcast(Push(null, null));

            Assert.Equal("2", notifications[0].ContentTitle);
            Assert.Equal(2, Host.Shown.Count(l => l.StartsWith("notification posted")));
        }

        [Theory]
        [InlineData("", "http://play.google.com/store/apps/details?id=com.mobilethr.release")]
        [InlineData("com.android.vending", "market://details?id=com.mobilethr.release")]
        public void AppCheck(string installed, string store)
        {
            var activity = Host.Start();
            // An empty list means no store app is installed, so the web store link is used. With
            // com.android.vending present, the market scheme link is used.
            Environment.SetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES", installed);

            activity.Notify("{\"Name\":\"AppUninstall\"}");
            Host.Dialog("скачать новую версию").Press(DialogButtonType.Positive);

            var (intent, requestCode) = Host.Intents.Single();
            // The store intent is started with request code 3.
            Assert.Equal((Intent.ActionView, store, 3), (intent.Action, intent.Data.ToString(), requestCode));
        }

        [Fact]
        public void App_check_with_the_new_app_installed_asks_to_uninstall_the_old_one_only_while_it_is_there()
        {
            var activity = Host.Start();
            // With both the new and the old package installed, the check asks to remove the old
            // one.
            Environment.SetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES", "com.mobilethr.release,com.mobileth.release");

            activity.Notify("{\"Name\":\"AppUninstall\"}");
            Host.Dialog("удалить старую версию").Press(DialogButtonType.Positive);
            // Once the old package is gone, a second check must show no dialog and send no further
            // intent.
            Environment.SetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES", "com.mobilethr.release");
            activity.Notify("{\"Name\":\"AppUninstall\"}");
            Thread.Sleep(200);

            Assert.Equal((Intent.ActionUninstallPackage, "package:com.mobileth.release"), (Host.Intents.Single().Intent.Action, Host.Intents.Single().Intent.Data.ToString()));
            Assert.Empty(AlertDialog.Showing);
        }
    }
}
