/*
 * Checks the settings screen and what follows from it: country and language, price mode and
 * toggles, themes, videos, and the mode started with a host option. Each test runs the device on a
 * fresh Phone. Some read a second run to see what was saved, and one points Phone.Proxy at
 * FixedReply services to make the video service fail. Screens from RunSignedIn count from the
 * start screen, and those from Run count from the login screen.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Edibles.Tests
{
    // Settings, themes, videos, embedded host mode.
    [Collection("phone")]
    public class SettingsTests
    {
        [Fact]
        public void SettingsChangeCountryPriceAndTogglesAndTheScreensFollow()
        {
            using var phone = new Phone();
            // Adds one Oat Shake, then in Settings switches country to Canada and back and price
            // to retail and back, and turns markup and training mode on. It then returns to add
            // two shakes and steps on to Days (s[19]) and Customers (s[20]).
            var screens = phone.RunSignedIn("tap activities_start_edibles", "tap activities_edibles_food", "tap view_productsummary_plus 1", "back", "back",
                "tap activities_start_settings", "tap activities_settings_ca", "tap activities_settings_us", "tap activities_settings_retail",
                "tap activities_settings_ibo", "tap activities_settings_show_retail_markup", "tap activities_settings_is_ibo_training", "back",
                "tap activities_start_edibles", "tap activities_edibles_food", "tap view_productsummary_plus 1", "tap view_productsummary_plus 1",
                "menu action_next", "menu action_next", "menu action_next");

            // The language choices follow the country: French appears for Canada and Spanish for
            // the United States, not both.
            Assert.Contains("RadioButton activities_settings_fr \"Français\" unchecked", screens[7]);
            Assert.DoesNotContain("activities_settings_es", screens[7]);
            Assert.Contains("RadioButton activities_settings_es \"Español\" unchecked", screens[8]);
            Assert.DoesNotContain("activities_settings_fr", screens[8]);
            Assert.Contains("RadioButton activities_settings_retail \"Retail Price\" checked", screens[9]);
            // With retail prices no toggles are listed at all.
            Assert.DoesNotContain("CheckedTextView", screens[9]);
            Assert.Contains("Button activities_settings_backgrounds \"Themes\"", screens[9]);
            // Back on IBO prices, Show PV and Show Retail Markup both show unchecked.
            Assert.Contains("CheckedTextView activities_settings_show_pv \"Show PV\" unchecked", screens[10]);
            Assert.Contains("CheckedTextView activities_settings_show_retail_markup \"Show Retail Markup\" unchecked", screens[10]);
            Assert.Contains("CheckedTextView activities_settings_show_retail_markup \"Show Retail Markup\" checked", screens[11]);
            Assert.Contains("CheckedTextView activities_settings_is_ibo_training \"IBO Training Mode\" checked", screens[12]);
            // The first shake was reset by the country change: two shakes, not three; PV hidden, markup in the earnings.
            Assert.Contains("TextView activities_days_cost \"$120.00\"", screens[19]);
            Assert.DoesNotContain("activities_days_pv", screens[19]);
            Assert.Contains("TextView activities_customers_earnings \"$267.00\"", screens[20]);
            Assert.DoesNotContain("activities_customers_pv", screens[20]);
        }

        [Fact]
        public void LanguageChangeReloadsTheProductNames()
        {
            using var phone = new Phone();
            // s[2] is the food list in English; after choosing Spanish the same list (s[9]) is
            // reloaded with Spanish names and none of the English ones.
            var screens = phone.RunSignedIn("tap activities_start_edibles", "tap activities_edibles_food", "back", "back",
                "tap activities_start_settings", "tap activities_settings_es", "back", "tap activities_start_edibles", "tap activities_edibles_food");

            Assert.Contains("TextView view_productsummary_name#1 \"Oat Shake\"", screens[2]);
            Assert.Contains("RadioButton activities_settings_es \"Español\" checked", screens[6]);
            Assert.Contains("TextView view_subcategory_name#1 \"Batidos\"", screens[9]);
            Assert.Contains("TextView view_productsummary_name#1 \"Batido de avena\"", screens[9]);
            Assert.DoesNotContain("Oat Shake", screens[9]);
        }

        [Fact]
        public void ThemeTappedIsMarkedShownSavedAndRecreatesSettingsAndStart()
        {
            using var phone = new Phone();
            // Opens Themes (s[2]), taps the eighth thumbnail (s[3]), then goes back to Settings
            // (s[4]) and the start screen (s[5]).
            var screens = phone.RunSignedIn("tap activities_start_settings", "tap activities_settings_backgrounds", "tap view_theme_thumb 8", "back", "back");

            Assert.Contains("== Themes | bar #0D71C9", screens[2]);
            Assert.Equal(9, screens[2].Split('\n').Count(l => l.Contains("ImageView view_theme_thumb#")));
            // The selection marker is the line right after the selected thumbnail, indented four
            // spaces.
            Assert.Contains("image=theme_thumb_blue\n    ImageView view_theme_is_selected", screens[2]);
            Assert.Contains("== Themes | bar #F70011", screens[3]);
            Assert.Contains("image=theme_thumb_red\n    ImageView view_theme_is_selected", screens[3]);
            // After the tap there is exactly one marker, on the new theme.
            Assert.Single(screens[3].Split('\n'), l => l.Contains("view_theme_is_selected"));
            Assert.Contains("== Settings | bar #F70011 | background Theme/image_red.jpg", screens[4]);
            Assert.Contains("background Theme/image_red.jpg", screens[5]);
            Assert.Contains("ImageView activities_start_x image=Theme/image_red_x.png", screens[5]);

            // A new run in the same folder still shows the chosen theme, so it was saved.
            Assert.Contains("ImageView activities_start_x image=Theme/image_red_x.png", phone.Run()[0]);
        }

        [Fact]
        public void VideosPlayTheirPlaylistsFirstVideoAndRotateHidesTheBar()
        {
            using var phone = new Phone();
            // Rotating hides the action bar and rotating back restores it. Changing to Canada and
            // French switches the playlist, so the video URL changes with them (s[11]).
            var screens = phone.RunSignedIn("tap activities_start_video", "rotate", "rotate", "back", "tap activities_start_wia_video", "back",
                "tap activities_start_settings", "tap activities_settings_ca", "tap activities_settings_fr", "back", "tap activities_start_video");

            Assert.Contains("== The Video | bar #0D71C9", screens[1]);
            Assert.Contains("VideoView activities_video_view video=http://localhost:5080/videos/us-en-welcome.mp4 playing", screens[1]);
            Assert.DoesNotContain("activities_video_busy", screens[1]);
            Assert.Contains("== The Video | bar hidden", screens[2]);
            Assert.Contains("== The Video | bar #0D71C9", screens[3]);
            Assert.Contains("== What Is Elmedex", screens[5]);
            Assert.Contains("video=http://localhost:5080/videos/us-en-wia.mp4 playing", screens[5]);
            Assert.Contains("video=http://localhost:5080/videos/ca-fr-welcome.mp4 playing", screens[11]);
        }

        [Fact]
        public void PlaylistWithoutVideosShowsTheVideoErrorAndClosingLeaves()
        {
            using var phone = new Phone();
            // Spanish with the default United States gives a playlist with no videos, so only the
            // error dialog shows; closing it returns to the start screen.
            var screens = phone.RunSignedIn("tap activities_start_settings", "tap activities_settings_es", "back", "tap activities_start_wia_video", "close");

            Assert.Contains("== What Is Elmedex", screens[4]);
            Assert.Contains("-- dialog", screens[4]);
            Assert.Contains("TextView dialog_error_title \"Video Error\"", screens[4]);
            Assert.DoesNotContain("video=", screens[4]);
            Assert.Contains("Button activities_start_wia_video", screens[5]);
            Assert.DoesNotContain("-- dialog", screens[5]);
        }

        [Fact]
        public void UnreachableOrBrokenVideoServiceShowsTheVideoError()
        {
            using var phone = new Phone();
            // Signs in once against the usual server so the later runs open on the start screen,
            // where [1] is the screen after tapping the video button.
            phone.RunSignedIn("wait 4");
            // A server error, a non-JSON body and a JSON list with no videos must each end in the
            // same Video Error dialog.
            foreach (var (status, body) in new[] { ("500 Internal Server Error", ""), ("200 OK", "<html>"), ("200 OK", "{\"Videos\": []}") })
            {
                using var service = new FixedReply(status, body);
                // Each FixedReply is disposed at the end of its pass, and the next pass points
                // Proxy at a new one.
                phone.Proxy = service.Url;
                Assert.Contains("TextView dialog_error_title \"Video Error\"", phone.Run("tap activities_start_video")[1]);
            }
        }

        [Fact]
        public void EmbeddedHostModeShowsItsThemeGoesHomeAndOpensTheDocument()
        {
            using var phone = new Phone();
            // Uses Run rather than RunSignedIn so the "--wwg Red" option reaches the device. [0]
            // is login and [3] the start screen; [4] to [8] follow Settings, home, Edibles, back
            // and the document command.
            var screens = phone.Run("--wwg Red", Phone.SignIn.Concat(new[] { "tap activities_start_settings", "menu home",
                "tap activities_start_edibles", "back", "document es" }).ToArray());

            // The host option fixes the red theme and an up arrow from the login screen on.
            Assert.Contains("| bar #F70011 | up | background Theme/image_red.jpg", screens[0]);
            Assert.Contains("ImageView activities_start_x image=Theme/image_red_x.png", screens[3]);
            Assert.Contains("== Settings | bar #F70011 | up", screens[4]);
            // With the theme set by the host, Settings offers no Themes button.
            Assert.DoesNotContain("activities_settings_backgrounds", screens[4]);
            // Home from Settings and, at [7], back from Edibles both hand control to the host.
            Assert.Contains("* the host app's home is back", screens[5]);
            Assert.Contains("Button activities_edibles_food", screens[6]);
            Assert.Contains("* the host app's home is back", screens[7]);
            // The document command writes the Spanish PDF into the data folder and opens it by
            // file URL; the file must exist and be non-empty.
            var pdf = Path.Combine(phone.Data, "SwitchShareDuplicate-es.pdf");
            Assert.Contains("opened file://" + pdf + " (application/pdf)", screens[8]);
            Assert.True(File.Exists(pdf) && new FileInfo(pdf).Length > 0);
        }
    }
}
