/*
 * Tests of the page-to-app bridge. Each test starts the app with Host.Start and sends a JSON
 * command through Notify, as the page's external.notify call would. It then checks what the app
 * did: the token and domain still there after a restart, the preloader popup closed, and the
 * alert, download and update dialogs shown. Through Host.Run, in a separate process, it also
 * checks that the process ended with the saved login removed.
 */
using System.IO;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Widget;
using WindowsAzure.Messaging;
using Xunit;

namespace MobileTH.Tests
{
    public class BridgeTests
    {
        [Fact]
        public void BridgeTokenAndDomain()
        {
            var activity = Host.Start();

            activity.Notify("{\"Name\":\"ChangeTokenApi\",\"Params\":\"t4\"}");
            activity.Notify("{\"Name\":\"ChangeUserDomainName\",\"Params\":\"acme4\"}");

            // Waits for a push registration tagged only with the new domain, so the change has
            // gone through before the app is started again on the same device.
            Host.Until(() => NotificationHub.Registrations.Any(r => r.Tags.SequenceEqual(new[] { "acme4" })));
            // newDevice false keeps the device folder, so the second start reads what the first
            // one stored.
            var restarted = Host.Start(newDevice: false);
            Assert.Equal("t4", restarted.User.AccessToken);
            Assert.Equal("acme4", restarted.User.DomainName);
        }

        [Fact]
        public void BridgeWindowLoaded()
        {
            var activity = Host.Start();
            var preloader = Host.Popup("Идет загрузка");

            activity.Notify("{\"Name\":\"WindowLoad\"}");

            Host.Until(() => !PopupWindow.Showing.Contains(preloader));
        }

        [Fact]
        public void BridgeQuit()
        {
            // Quit ends the process, so this test runs the app as a child process on a fresh
            // device; the two commands before it store a login that Quit must remove.
            var (output, dir) = Host.Run("{\"Name\":\"ChangeTokenApi\",\"Params\":\"t6\"}", "{\"Name\":\"ChangeUserDomainName\",\"Params\":\"acme6\"}", "{\"Name\":\"Quit\"}");

            Assert.Contains("push unregistered: ", output);
            Assert.EndsWith("process ended\n", output);
            var prefs = File.ReadAllText(Path.Combine(dir, "shared_prefs", "MobileTH.xml"));
            Assert.DoesNotContain("AccessToken", prefs);
            Assert.DoesNotContain("UserDomainName", prefs);
        }

        [Fact]
        public void BridgePageCommands()
        {
            using var server = new Server(200, Encoding.UTF8.GetBytes("report"));
            var activity = Host.Start();

            activity.Notify("{\"Name\":\"Alert\",\"Params\":\"Внимание\"}");
            Host.Dialog("Внимание").Press(DialogButtonType.Positive);

            activity.Notify("{\"Name\":\"DownloadFile\",\"Params\":{\"Name\":\"r.txt\",\"Url\":\"" + server.Url + "r\"}}");
            Host.Dialog("Открыть скачанный файл?");
            // The test server answers every path with the same body, so the saved file holds
            // exactly that body.
            Assert.Equal("report", File.ReadAllText(Path.Combine(Host.Dir, "Download", "r.txt")));

            activity.Notify("{\"Name\":\"AppUninstall\"}");
            Host.Dialog("скачать новую версию");
        }

        [Theory]
        [InlineData("Confirm", " [OK] [Отмена]", false)]
        [InlineData("Alert", " [OK]", false)]
        [InlineData("Promt", " [OK]", true)]
        public void Messages_command_shows_the_dialog_of_its_type(string type, string buttons, bool input)
        {
            var activity = Host.Start();

            activity.Notify("{\"Name\":\"Messages\",\"Params\":{\"Type\":\"" + type + "\",\"Message\":\"Вопрос\"}}");

            var dialog = Host.Dialog("Вопрос");
            // Only the Promt type gets a text field as its dialog view.
            Assert.Equal(input, dialog.View is EditText);
            Assert.Contains("dialog shown: Вопрос" + buttons, Host.Shown);
        }
    }
}
