/*
 * Checks the finer rules behind the end-to-end jobs. These cover how flyout categories open and
 * close, how item paging treats the ends of a category and missing pictures, and the bounds of
 * pinch zoom. They also cover the public-transport route for each site and operator, the route
 * buttons staying disabled until a choice is made, and the text colours of each theme. Most tests
 * drive the app through PhoneRun. The transport theory calls the static methods of PublicTransport
 * directly, and one paging case builds an ItemContentPage by hand.
 */
using System.Linq;
using System.Text.RegularExpressions;
using SytaNor.Models;
using SytaNor.Views;
using Xamarin.Forms;
using Xunit;

namespace SytaNor.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Reduces the menu section to its entries: it keeps lines starting with "- " and drops any
        /// that do not match the icon-and-label pattern. A drop_down icon name is appended in
        /// parentheses to show open or closed state, while other entries keep only the label. For
        /// example, a closed "Unsere Projekte" line becomes "Unsere Projekte (drop_down_closed)".
        /// </summary>
        static string[] Entries(PhoneRun run)
        {
            return run.Section("Menü").Where(line => line.StartsWith("- "))
                .Select(line => Regex.Match(line, "Image (\\w+)\\.png \\| Label \"([^\"]*)\"")).Where(m => m.Success)
                .Select(m => m.Groups[1].Value.StartsWith("drop_down") ? $"{m.Groups[2].Value} ({m.Groups[1].Value})" : m.Groups[2].Value)
                .ToArray();
        }

        [Fact]
        public void FlyoutCategories_OpeningListsItemsAfterTheirHeaderAndClosingRemovesOnlyThem()
        {
            using (var run = new PhoneRun())
            {
                // Two categories can be open at once, and each lists its items directly after its
                // own header.
                run.Input("menu", "tap Unsere Dienstleistungen", "tap Unsere IT-Berufe");
                Assert.Equal(new[]
                {
                    "Home", "Unsere IT-Berufe (drop_down_opened)", "E-Commerce", "Systemintegration", "Anwendungsentwicklung",
                    "Informatikkaufleute", "IT-Systemelektronik", "Unsere Projekte (drop_down_closed)",
                    "Unsere Dienstleistungen (drop_down_opened)", "IT-Service", "Schulungen",
                    "Ihr Weg zu uns!", "Das Projektteam", "Datenschutz"
                }, Entries(run));

                // Closing one category removes only its five items. The other open category and
                // its items stay in place.
                run.Input("tap Unsere IT-Berufe");
                Assert.Equal(new[]
                {
                    "Home", "Unsere IT-Berufe (drop_down_closed)", "Unsere Projekte (drop_down_closed)",
                    "Unsere Dienstleistungen (drop_down_opened)", "IT-Service", "Schulungen",
                    "Ihr Weg zu uns!", "Das Projektteam", "Datenschutz"
                }, Entries(run));
            }
        }

        [Fact]
        public void ItemPaging_DisablesTheButtonsAtTheEndsAndHidesMissingPictures()
        {
            using (var run = new PhoneRun())
            {
                run.Input("menu", "tap Unsere IT-Berufe", "tap IT-Systemelektronik");
                string[] last = run.Section("IT-Systemelektronik");
                // The last item keeps "<<" enabled, and its next button has no caption and is
                // disabled.
                Assert.Equal(new[] { "Button [<<]", "Label \"IT-Systemelektroniker/in\" 18 Black", "Button [] disabled" }, last.Take(3));
                // An item without pictures renders no Image line at all, rather than an empty one.
                Assert.DoesNotContain(last, line => line.StartsWith("Image") || line == "Button [Haben Sie Interesse?]");

                run.Input("tap <<");
                string[] middle = run.Section("Informatikkaufleute");
                // A middle item has both paging buttons enabled and shows only the pictures it
                // has.
                Assert.Equal(new[] { "Button [<<]", "Label \"Informatikkaufmann/frau\" 18 Black", "Button [>>]" }, middle.Take(3));
                Assert.Equal(new[] { "Image \"Ausbildungsraum\"" }, middle.Where(line => line.StartsWith("Image")));

                // An item page built directly, with Page 1 and 1 as the constructor's second
                // argument, has both paging buttons disabled.
                var single = new ItemContentPage(new NavItem { Id = 11, Page = 1, Title = "Einzeln" }, 1);
                Assert.False(single.FindByName<Button>("btnPrevious").IsEnabled);
                Assert.False(single.FindByName<Button>("btnNext").IsEnabled);
            }
        }

        [Fact]
        public void PinchZoom_StopsAt14And30()
        {
            using (var run = new PhoneRun())
            {
                // Three steps down from the starting size stop at 14. Both the shared value and
                // the rendered label must show the bound.
                run.Input("tap Impressum", "pinch in", "pinch in", "pinch in");
                Assert.Equal(14, NavContentElements.ContentTextFontSize);
                Assert.Equal(14, run.FontSize("Beispielträger"));

                // Twenty steps up from 14 would reach 34 but stop at 30.
                run.Input(Enumerable.Repeat("pinch out", 20).ToArray());
                Assert.Equal(30, NavContentElements.ContentTextFontSize);
                Assert.Equal(30, run.FontSize("Beispielträger"));
            }
        }

        /// <summary>
        /// Each case gives a site index, an operator index and the expected address. Index 2 on
        /// either side falls outside the known values and gives the same fallback address.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "https://www.bvg.de/de/verbindungen/verbindungssuche?Z=S%2BU+Musterstr.+%28Berlin%29")]
        [InlineData(0, 1, "https://mobile.bahn.de/bin/mobil/query.exe/dox?Z=Musterstr.+%28S%2BU%29%2C+Berlin")]
        [InlineData(1, 0, "https://www.bvg.de/de/verbindungen/verbindungssuche?Z=Beispielweg%2FProbestr.+%28Berlin%29")]
        [InlineData(1, 1, "https://mobile.bahn.de/bin/mobil/query.exe/dox?Z=Beispielweg%2FProbestr.%2C+Berlin")]
        [InlineData(2, 0, "https://Entweder_Ort_Und-Oder_Verkehrsmittelbetreiber_Nicht_Gefunden_Bitte_Entwickler_Kontaktieren.de")]
        [InlineData(0, 2, "https://Entweder_Ort_Und-Oder_Verkehrsmittelbetreiber_Nicht_Gefunden_Bitte_Entwickler_Kontaktieren.de")]
        public void PublicTransport_GivesTheRouteOfTheSiteAtTheOperator(int location, int publicTransport, string url)
        {
            // The site is static state set before the route is asked for, so this call must come
            // first.
            PublicTransport.setLocation(location);
            Assert.Equal(url, PublicTransport.getRouteURL(publicTransport));
        }

        [Fact]
        public void ContactPage_RouteButtonWaitsForAMode()
        {
            using (var run = new PhoneRun())
            {
                // Tapping a disabled button changes nothing, and the harness prints that nothing
                // took the input.
                run.Input("menu", "tap Kontakt", "tap Bitte Navigationsmodus wählen");
                Assert.Contains("Button [Bitte Navigationsmodus wählen] disabled", run.Screen);
                Assert.Contains("Nothing on the screen takes this: tap Bitte Navigationsmodus wählen", run.Printed);

                // Choosing "Keine Navigation" counts as a mode, so the route button opens the map
                // with mode None.
                run.Input("tap Keine Navigation", "tap nach Beispielweg");
                Assert.Contains("Map.OpenAsync 52.5052583,13.448586 \"Beispiel Ausbildungszentrum - Beispielweg 12\" None", run.Printed);
            }
        }

        [Fact]
        public void RoutePage_GoWaitsForASiteAndAModeAndFollowsTheSite()
        {
            using (var run = new PhoneRun())
            {
                run.Input("menu", "tap Ihr Weg zu uns!", "tap Navigation zu Fuß");
                // A mode alone is not enough: the go button stays disabled, with a caption asking
                // for a site.
                Assert.Contains("Button [Bitte Standort wählen] disabled", run.Screen);

                // Pressing go after each site choice opens the map for the site chosen at that
                // moment, with the mode picked earlier kept.
                run.Input("tap Kladow", "tap Los!", "tap Warschauer", "tap Los!");
                Assert.Equal(new[]
                {
                    "Map.OpenAsync 52.453166,13.119374 \"Muster-Ausbildungszentrum - Beispielweg 2\" Walking",
                    "Map.OpenAsync 52.5052583,13.448586 \"Muster-Ausbildungszentrum - Beispielweg 1\" Walking"
                }, run.Printed.Split('\n').Where(line => line.StartsWith("Map.")));
            }
        }

        [Fact]
        public void Theme_DarkAtStartAndLightWhileRunning_ColourTextAndDisabledPrompts()
        {
            using (var run = new PhoneRun(dark: true))
            {
                Assert.Equal("DarkTheme", Application.Current.Resources.MergedWith.Name);
                run.Input("menu", "tap Kontakt");
                // In the dark theme, text labels render white.
                Assert.Contains("Label \"Beispiel Ausbildungszentrum\\nBeispielweg 12\\n12345 Musterstadt\" 16 White", run.Screen);
                // The button colour is read from the live detail page, not from the rendered text.
                Assert.Equal(Color.White, PhoneRun.DetailPage.FindByName<Button>("btnWarschauer").TextColor);

                // Switching the theme to light while the app runs must recolour text on a page
                // that is opened again.
                run.Input("theme light");
                Assert.Equal("LightTheme", Application.Current.Resources.MergedWith.Name);
                run.Input("menu", "tap Kontakt");
                Assert.Contains("Label \"Beispiel Ausbildungszentrum\\nBeispielweg 12\\n12345 Musterstadt\" 16 Black", run.Screen);
                Assert.Equal(Color.Black, PhoneRun.DetailPage.FindByName<Button>("btnWarschauer").TextColor);
            }
        }
    }
}
