/*
 * Drives the app end to end through PhoneRun. Each test starts the main activity on the phone
 * harness and types commands such as "menu", "tap …", "answer …", "pinch in" or "theme dark"
 * through Input. It then checks the rendered text in Screen, the lines under one heading from
 * Section, or the calls to the phone's other apps collected in Printed. The expected strings are
 * the literal rendering of each control, so a label carries its text, font size and colour, and a
 * button carries its bracketed caption and a disabled mark. Some tests also read static state
 * directly, such as the merged theme of Application.Current or the shared content font size.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SytaNor.Droid;
using SytaNor.Models;
using Xamarin.Forms;
using Xunit;

namespace SytaNor.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, each from the start of the app.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Splash_PlaysTheGifThenOpensTheMainScreenAfterTwoSeconds()
        {
            // With start false, PhoneRun does not start MainActivity itself, so the entry point
            // invoked below is what brings up the app.
            using (var run = new PhoneRun(start: false))
            {
                // Standard input holds only a quit command, so a console read by the entry point
                // ends the run instead of blocking the test.
                Console.SetIn(new StringReader("quit\n"));
                // The watch starts before the entry point runs, so the elapsed time covers the
                // splash delay as well as the main screen.
                var watch = Stopwatch.StartNew();
                // Passing null for both the target and the arguments matches a static entry point
                // that takes no parameters.
                typeof(MainActivity).Assembly.EntryPoint.Invoke(null, null);

                string printed = run.Printed;
                int splash = printed.IndexOf("GifImageView splashGif: GIF 1x1, animating");
                // IndexOf gives -1 when the text is missing, so this fails if the splash line is
                // absent, comes after the welcome heading, or the welcome heading never appears.
                Assert.True(splash >= 0 && splash < printed.IndexOf("== Willkommen =="));
                Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(2));
            }
        }

        [Fact]
        public void Start_AppliesThePhonesModeShowsTheVersionAndTheWelcomePage()
        {
            using (var run = new PhoneRun())
            {
                // PhoneRun defaults to dark false, so the app starts with the light theme merged
                // into the application resources.
                Assert.Equal("LightTheme", Application.Current.Resources.MergedWith.Name);
                Assert.StartsWith("[light mode, light page background]", run.Screen);
                Assert.Contains("== Willkommen ==", run.Screen);

                // The version label lives in the flyout, so the menu must be open before it
                // appears on the screen.
                run.Input("menu");
                Assert.Contains("Label \"Version: 1.0\"", run.Screen);

                // Switching the phone's mode while the app runs must swap the merged theme and the
                // screen banner without a restart.
                run.Input("theme dark");
                Assert.Equal("DarkTheme", Application.Current.Resources.MergedWith.Name);
                Assert.StartsWith("[dark mode, dark page background]", run.Screen);
            }
        }

        [Fact]
        public void FlyoutMenu_ListsItsEntriesOpensACategoryAndRemembersIt()
        {
            using (var run = new PhoneRun())
            {
                run.Input("menu");
                // All three categories start closed, so only their drop_down_closed headers appear
                // between Home and the plain entries. The header image comes first, and the
                // version label and contact button come after the entries.
                Assert.Equal(new[]
                {
                    "Image",
                    "- Image nav_home.png | Label \"Home\" 16 Default",
                    "- Image drop_down_closed.png | Label \"Unsere IT-Berufe\" 16 Default",
                    "- Image drop_down_closed.png | Label \"Unsere Projekte\" 16 Default",
                    "- Image drop_down_closed.png | Label \"Unsere Dienstleistungen\" 16 Default",
                    "- Image nav_geolocation.png | Label \"Ihr Weg zu uns!\" 16 Default",
                    "- Image nav_team.png | Label \"Das Projektteam\" 16 Default",
                    "- Image nav_privacypolicy.png | Label \"Datenschutz\" 16 Default",
                    "Label \"Version: 1.0\" 14 Default",
                    "Button [Kontakt]"
                }, run.Section("Menü"));

                run.Input("tap Unsere Projekte");
                string[] opened =
                {
                    "- Image drop_down_opened.png | Label \"Unsere Projekte\" 16 Default",
                    "- Image nav_project.png | Label \"Diese App\" 16 Default",
                    "- Image nav_project.png | Label \"Webseiten\" 16 Default",
                    "- Image drop_down_closed.png | Label \"Unsere Dienstleistungen\" 16 Default"
                };
                // Skip(3) passes the image, Home and "Unsere IT-Berufe". Take(4) then covers the
                // opened header, its two items and the next category, which proves the items are
                // inserted directly after their own header.
                Assert.Equal(opened, run.Section("Menü").Skip(3).Take(4));

                // Restart quits, which saves the app properties, and starts again in the same data
                // folder, so the open category must come back from what was saved.
                run.Restart();
                run.Input("menu");
                Assert.Equal(opened, run.Section("Menü").Skip(3).Take(4));
            }
        }

        [Fact]
        public void ItemPage_ShowsTheItemPagesThroughItsCategoryAndOffersContactForServices()
        {
            using (var run = new PhoneRun())
            {
                run.Input("menu", "tap Unsere IT-Berufe", "tap E-Commerce");
                // E-Commerce is the first item of its category, so its previous button has no
                // caption and is disabled while the next button reads ">>". Section headings
                // render at 20 in red, body text at 16 in black, and the three footer buttons
                // close the page.
                Assert.Equal(new[]
                {
                    "Image \"Auszubildende am Arbeitsplatz\"",
                    "Button [] disabled",
                    "Label \"Kaufmann/Kauffrau im E-Commerce\" 18 Black",
                    "Button [>>]",
                    "Label \"Kaufleute im E-Commerce verkaufen Waren und Dienstleistungen über Online-Vertriebskanäle.\" 16 Black",
                    "Image \"Arbeitsplatz mit Bildschirm\"",
                    "Label \"Aufgaben\" 20 Red",
                    "Label \"Sie planen Sortimente, gestalten Online-Shops und betreuen Kundinnen und Kunden.\" 16 Black",
                    "Label \"Dauer\" 20 Red",
                    "Label \"Die Ausbildung dauert drei Jahre.\" 16 Black",
                    "Label \"Voraussetzungen\" 20 Red",
                    "Label \"Ein mittlerer Schulabschluss und Freude am Umgang mit Menschen.\" 16 Black",
                    "Label \"Abschluss\" 20 Red",
                    "Label \"Die Ausbildung endet mit der Prüfung vor der Industrie- und Handelskammer.\" 16 Black",
                    "Image \"Ausbildungsraum\"",
                    "Button [Startseite]",
                    "Button [Impressum]",
                    "Button [© 2021 RALRINOR]"
                }, run.Section("E-Commerce"));

                // ">>" moves to the next item of the same category, and "<<" below returns to the
                // page shown before.
                run.Input("tap >>");
                Assert.Contains("Label \"Fachinformatiker/in für Systemintegration\" 18 Black", run.Section("Systemintegration"));
                run.Input("tap <<");
                Assert.Contains("== E-Commerce ==", run.Screen);

                // Items under the services category offer a "Haben Sie Interesse?" button that
                // leads to the contact page.
                run.Input("menu", "tap Unsere Dienstleistungen", "tap IT-Service", "tap Haben Sie Interesse?");
                Assert.Contains("== Kontakt ==", run.Screen);
            }
        }

        [Fact]
        public void WelcomePage_CutsTheTextAndShowsItWholeOrCutOnRequest()
        {
            using (var run = new PhoneRun())
            {
                // In the welcome section, index 2 is the body text label and index 3 is the toggle
                // label below it.
                string cut = run.Section("Willkommen")[2];
                // Worked check: the wrapper text, Label followed by empty quotes, 16 and Black, is
                // 17 characters long. Each escaped character renders with one extra backslash, so
                // those are subtracted too. What remains must equal 101 + 6 = 107, meaning the
                // text is cut to 101 characters followed by " [...]".
                Assert.Equal(101 + " [...]".Length, cut.Length - "Label \"\" 16 Black".Length - cut.Count(c => c == '\\'));
                Assert.EndsWith(" [...]\" 16 Black", cut);
                Assert.Equal("Label \"Mehr Anzeigen...\" 15 Black", run.Section("Willkommen")[3]);

                run.Input("tap Mehr Anzeigen...");
                Assert.EndsWith("ihre Ausbildung erfolgreich abzuschließen.\" 16 Black", run.Section("Willkommen")[2]);
                Assert.Equal("Label \"Weniger Anzeigen...\" 15 Black", run.Section("Willkommen")[3]);

                run.Input("tap Weniger Anzeigen...");
                // Cutting again must give exactly the same string as the first cut, so the cut
                // does not depend on the earlier expand.
                Assert.Equal(cut, run.Section("Willkommen")[2]);
            }
        }

        [Fact]
        public void Footer_OpensTheLegalNoticeTheStartPageAndAfterAskingTheWebsite()
        {
            using (var run = new PhoneRun())
            {
                // The footer buttons are on every page, so the legal notice opens without the
                // menu.
                run.Input("tap Impressum");
                Assert.Contains("== Impressum ==", run.Screen);
                run.Input("tap Startseite");
                Assert.Contains("== Willkommen ==", run.Screen);

                run.Input("tap © 2021 RALRINOR");
                Assert.Contains("== Alert: Weiterleitung ==\nSie werden auf die Offizielle RALRINOR Webseite weitergeleitet.\n[Okay] [Abbrechen]", run.Screen);
                // Cancelling and tapping again must print no launcher call. The website opens only
                // after the Okay answer below.
                run.Input("answer Abbrechen", "tap © 2021 RALRINOR");
                Assert.DoesNotContain("Launcher.OpenAsync", run.Printed);
                run.Input("answer Okay");
                Assert.Contains("Launcher.OpenAsync https://www.ralrinor.example/", run.Printed);
            }
        }

        [Fact]
        public void ContactPage_CallsMailsWritesAndOpensTheRoute()
        {
            using (var run = new PhoneRun())
            {
                // The Whatsapp tap meets the missing-app alert, and "Ja" turns it into an SMS.
                // Each "Navigation …" tap picks a mode before the route button is pressed. For
                // public transport, the final "DB" answer picks the rail operator.
                run.Input("menu", "tap Kontakt", "tap Anrufen", "tap Email", "tap Whatsapp", "answer Ja", "tap Telegram",
                    "tap Navigation mit Fahrrad", "tap nach Beispielweg",
                    "tap Navigation mit öffentlichen Verkehrsmittel entweder mit der BVG oder mit der Deutschen Bahn",
                    "tap nach Beispielweg", "answer DB");

                // Keeping only lines that contain "Async " or ".Open " leaves the outgoing calls
                // in the order of the taps. The Whatsapp fallback appears as an SMS with an empty
                // body.
                Assert.Equal(new[]
                {
                    "PhoneDialer.Open +491700000000",
                    "Email.ComposeAsync to=m.muster@ausbildung.example subject=\"Kontaktaufnahme: IT-Berufe\" body=\"Hallo Herr Muster,\\n\\n\"",
                    "Sms.ComposeAsync to=+491700000000 body=\"\"",
                    "Launcher.OpenAsync https://t.me/beispiel_kontakt",
                    "Map.OpenAsync 52.5052583,13.448586 \"Beispiel Ausbildungszentrum - Beispielweg 12\" Bicycling",
                    "Launcher.OpenAsync https://mobile.bahn.de/bin/mobil/query.exe/dox?Z=Musterstr.+%28S%2BU%29%2C+Berlin"
                }, run.Printed.Split('\n').Where(line => line.Contains("Async ") || line.Contains(".Open ")));
            }
        }

        [Fact]
        public void RoutePage_ShowsTheApprenticeshipsOfASiteAndOpensItsRoute()
        {
            using (var run = new PhoneRun())
            {
                run.Input("menu", "tap Ihr Weg zu uns!", "tap Kladow");
                // After a site is chosen, the page lists the apprenticeships offered there, joined
                // by escaped line breaks.
                Assert.Contains("Label \"Folgende Berufe werden angeboten: \\n- IT-Systemelektroniker/in\\n- Fachinformatiker/in für Systemintegration\\n- Fachinformatiker/in Anwendungsentwicklung\\n- Informatikkaufmann/frau\" 16 Black", run.Screen);

                // "Los!" is the route button of this page. It is pressed once for the car mode and
                // once for public transport, and the second press asks for an operator.
                run.Input("tap Navigation mit Auto", "tap Los!",
                    "tap Navigation mit öffentlichen Verkehrsmittel entweder mit der BVG oder mit der Deutschen Bahn", "tap Los!", "answer BVG");
                Assert.Contains("Map.OpenAsync 52.453166,13.119374 \"Muster-Ausbildungszentrum - Beispielweg 2\" Driving", run.Printed);
                Assert.Contains("Launcher.OpenAsync https://www.bvg.de/de/verbindungen/verbindungssuche?Z=Beispielweg%2FProbestr.+%28Berlin%29", run.Printed);
            }
        }

        [Fact]
        public void TeamPrivacyPolicyAndLegalNoticePages_ShowTheirTexts()
        {
            using (var run = new PhoneRun())
            {
                run.Input("menu", "tap Das Projektteam");
                // The team text starts with a line break, which renders escaped at the front of
                // the label.
                Assert.Contains("Label \"\\nAusbildung und Projektleitung:\\nHerr Jonas Muster\" 16 Black", run.Section("Das Projektteam"));
                run.Input("menu", "tap Datenschutz");
                Assert.Contains("Label \"Diese App sammelt keinerlei personenbezogene Daten!\" 16 Black", run.Section("Datenschutz"));
                // The legal notice is reached from the footer of the privacy page, with no menu in
                // between.
                run.Input("tap Impressum");
                Assert.Contains("Label \"Umsatzsteuer-Identifikationsnummer: DE000000000\" 16 Black", run.Section("Impressum"));
            }
        }

        /// <summary>
        /// Each case gives the page heading, the start of a text label on that page, and the
        /// commands that reach it. The welcome case needs no commands because it is the start page.
        /// </summary>
        [Theory]
        [InlineData("Willkommen", "Im Oktober")]
        [InlineData("Kontakt", "Bei Fragen", "menu", "tap Kontakt")]
        [InlineData("E-Commerce", "Kaufleute im", "menu", "tap Unsere IT-Berufe", "tap E-Commerce")]
        [InlineData("Ihr Weg zu uns!", "Bitte wählen", "menu", "tap Ihr Weg zu uns!")]
        [InlineData("Das Projektteam", "Mitwirkende", "menu", "tap Das Projektteam")]
        [InlineData("Datenschutz", "Diese App", "menu", "tap Datenschutz")]
        [InlineData("Impressum", "Beispielträger", "tap Impressum")]
        public void PinchZoom_GrowsAndShrinksTheTextAPointAStepAndLeavingResetsTheSize(string page, string label, params string[] way)
        {
            using (var run = new PhoneRun())
            {
                // An empty list of commands leaves Screen as it was at start.
                run.Input(way);
                // The starting size is read from the first label whose text begins with the given
                // prefix, so every check is relative to it.
                double size = run.FontSize(label);

                run.Input("pinch out");
                Assert.Equal(size + 1, run.FontSize(label));
                // One step up and then two down leaves a net change of one point below the start.
                run.Input("pinch in", "pinch in");
                Assert.Equal(size - 1, run.FontSize(label));
                // The shared static size moves in step with the page and ends one below its
                // default.
                Assert.Equal(NavContentElements.ContentTextFontSizeDefault - 1, NavContentElements.ContentTextFontSize);

                // Leaving means going to another page. From the legal notice that is the start
                // page, because tapping the legal notice there would not leave.
                run.Input(page == "Impressum" ? "tap Startseite" : "tap Impressum");
                // Leaving the page puts the shared size back to its default.
                Assert.Equal(NavContentElements.ContentTextFontSizeDefault, NavContentElements.ContentTextFontSize);
            }
        }

        [Fact]
        public void NavigationIconsView_HighlightsTheTappedIconAndClearsTheOthers()
        {
            // The view is built inside a PhoneRun so that Application.Current and its style
            // resources exist.
            using (new PhoneRun())
            {
                var view = new Views.NavigationIconsView();
                // The view's content is a StackLayout whose children must all be ImageButtons, or
                // Cast throws.
                var icons = ((StackLayout)view.Content).Children.Cast<ImageButton>().ToList();

                ((IButtonController)icons[1]).SendClicked();
                ((IButtonController)icons[3]).SendClicked();

                var set = (Style)Application.Current.Resources["navigationIconSet"];
                // After clicks on the second and then the fourth icon, only the fourth carries the
                // set style, so the later click cleared the earlier highlight.
                Assert.Equal(new[] { false, false, false, true }, icons.Select(icon => icon.Style == set));
            }
        }

        [Fact]
        public void MissingApp_ShowsTheGermanAlertAndNoSendsNothing()
        {
            using (var run = new PhoneRun())
            {
                // When Whatsapp is not on the phone, the tap shows an alert in German that offers
                // an SMS instead.
                run.Input("menu", "tap Kontakt", "tap Whatsapp");
                Assert.Contains("== Alert: Keine App gefunden ==\nWhatsapp konnte nicht gefunden werden. Stattdessen SMS schreiben?\n[Ja] [Nein]", run.Screen);

                // "Nein" closes the alert and composes nothing.
                run.Input("answer Nein");
                Assert.DoesNotContain("== Alert", run.Screen);
                Assert.DoesNotContain("Sms.ComposeAsync", run.Printed);
            }
        }
    }
}
