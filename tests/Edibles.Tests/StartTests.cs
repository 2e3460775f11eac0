/*
 * Checks the login screen, the results of signing in, and the start screen's buttons, on a fresh
 * Phone per test. Screens are indexed as Phone.Run returns them, with [0] before any command,
 * except in the last test, which uses RunSignedIn. One test starts a second run in the same folder
 * to see that sign-in is remembered. Another points Phone.Proxy at FixedReply services to make the
 * sign-in service fail.
 */
using Xunit;

namespace Edibles.Tests
{
    // Start, sign in, start screen.
    [Collection("phone")]
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheLoginScreen()
        {
            using var phone = new Phone();
            var screen = phone.Run()[0];

            Assert.StartsWith("== Login", screen);
            Assert.Contains("Spinner login_country \"United States\"", screen);
            Assert.Contains("Spinner login_language \"English\"", screen);
            // With no user id or password the button starts disabled.
            Assert.Contains("Button btnLogin \"Sign In\" disabled", screen);
        }

        [Fact]
        public void SignInKeepsCountryAndLanguageAndIsRemembered()
        {
            using var phone = new Phone();
            // Picks the second country and language, fills both fields, clears and refills the
            // user id, then signs in. [4] shows the button enabled once both fields are filled,
            // and [5] shows it disabled again while the user id is empty.
            var screens = phone.Run("select login_country 1", "select login_language 1", "type userID owner2", "type password pass2",
                "type userID ", "type userID owner2", "tap btnLogin", "tap activities_start_settings", "back",
                "tap activities_start_edibles", "tap activities_edibles_food", "wait 4");

            Assert.Contains("Spinner login_language \"Français\"", screens[2]);
            // The added newline makes the match end right after the label, so a trailing "
            // disabled" would fail it.
            Assert.Contains("Button btnLogin \"Sign In\"\n", screens[4] + "\n");
            Assert.Contains("Button btnLogin \"Sign In\" disabled", screens[5]);
            Assert.Contains("Button activities_start_edibles", screens[7]);
            Assert.Contains("RadioButton activities_settings_ca \"Canada\" checked", screens[8]);
            Assert.Contains("RadioButton activities_settings_fr \"Français\" checked", screens[8]);
            Assert.Contains("TextView view_productsummary_name#1 \"Frappé à l'avoine\"", screens[11]);

            // A second run opens straight on the start screen.
            Assert.Contains("Button activities_start_edibles", phone.Run()[0]);
        }

        [Fact]
        public void SignInErrorsShowTheAlertAndBackLeavesTheApp()
        {
            using var phone = new Phone();
            // A wrong password and an account that is not accepted each raise Sign-In Error with
            // its own message; back on the login screen then closes the app with exit code 0.
            var screens = phone.Run("type userID owner", "type password wrong", "tap btnLogin", "close",
                "type userID member", "type password secret", "tap btnLogin", "close", "back");

            Assert.Contains("-- dialog \"Sign-In Error\"", screens[3]);
            Assert.Contains("The password you entered is not correct.", screens[3]);
            Assert.DoesNotContain("-- dialog", screens[4]);
            Assert.Contains("Please use the correct Elmedex IBO User Id/Password", screens[7]);
            Assert.Contains("* the app has closed", screens[9]);
            Assert.Equal(0, phone.ExitCode);
        }

        [Fact]
        public void UnreachableOrEmptySignInServiceShowsTheAlert()
        {
            using var phone = new Phone();
            // An error status and an empty 200 reply both end in the alert at [3], the screen
            // after tapping btnLogin.
            foreach (var status in new[] { "500 Internal Server Error", "200 OK" })
            {
                using var service = new FixedReply(status, "");
                phone.Proxy = service.Url;
                Assert.Contains("-- dialog \"Sign-In Error\"", phone.Run(Phone.SignIn)[3]);
            }
        }

        [Fact]
        public void StartScreenOpensEachPart()
        {
            using var phone = new Phone();
            var screens = phone.RunSignedIn("tap activities_elmedex_register", "tap activities_start_edibles", "back",
                "tap activities_start_settings", "back", "tap activities_start_video", "back", "tap activities_start_wia_video");

            Assert.Contains("ImageView activities_start_x image=Theme/image_blue_x.png", screens[0]);
            Assert.Contains("opened http://localhost:5080/us/register", screens[1]);
            Assert.Contains("Button activities_edibles_food", screens[2]);
            // The first line of each screen is the echo of its command, so this checks that [4]
            // follows the settings tap.
            Assert.StartsWith("settings", screens[4].Split('\n')[0].Replace("tap activities_start_", ""));
            Assert.Contains("== Settings", screens[4]);
            Assert.Contains("== The Video", screens[6]);
            Assert.Contains("== What Is Elmedex", screens[8]);
        }
    }
}
