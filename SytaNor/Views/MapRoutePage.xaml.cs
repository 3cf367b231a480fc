/*
 * Lets the user pick one of two training sites and a way of travel, then opens the device's map
 * app with that route or a public-transport operator's website. The location picker, or the two
 * circle buttons that set its index, stores the site's coordinates and place name and lists the
 * trades offered there. The route picker, or the five icon buttons, turns the chosen mode into
 * MapLaunchOptions. Flags shared by these handlers gate the flow, so the route picker and the go
 * button stay disabled until Check_Button sees a location and then a route. Pinching resizes the
 * page's text within a shared size that OnDisappearing puts back to its default.
 */
using SytaNor.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapRoutePage : ContentPage
    {
        /// <summary>
        /// locationChanged and routeChanged become true on the first recognized location or route
        /// and are never set back to false. tryChangeRoute is set only by the route picker's change
        /// handler, so Change_Route does nothing until that handler has run once. websiteSelected
        /// decides whether the go button opens the map app or the operator website.
        /// </summary>
        private bool locationChanged, routeChanged, tryChangeRoute, websiteSelected;
        private string locationName;
        /// <summary>
        /// Coordinates of the chosen site, passed to Map.OpenAsync; null until a known location is
        /// picked.
        /// </summary>
        private Location location;
        /// <summary>
        /// Rebuilt by Change_Route for each map mode, with locationName copied in at that moment.
        /// Choosing "mit BvgDb" leaves the previous value in place, because websiteSelected alone
        /// decides whether it is used.
        /// </summary>
        private MapLaunchOptions options;

        public MapRoutePage(NavItem content)
        {
            InitializeComponent();

            BindingContext = content;

            // Check_Button enables the route picker once a location is set, and the button once a
            // route is set as well.
            pickerRoute.IsEnabled = false;
            locationRouteButton.IsEnabled = false;

            AutomationProperties.SetName(navIconCarPT, "Anklickbares Navigationsicon");

            // Help text is set only on these platforms; on any other RuntimePlatform the icon
            // keeps just its name. Android describes this icon as car navigation, while iOS and
            // UWP describe it as public transport.
            if (Device.RuntimePlatform == "Android")
            {
                AutomationProperties.SetHelpText(navIconCarPT, "Navigation mit Auto");
            }
            else if (Device.RuntimePlatform == "iOS" || Device.RuntimePlatform == "UWP")
            {
                AutomationProperties.SetHelpText(navIconCarPT, "Navigation mit Öffentlichen Verkehrsmittel von IPhone");
            }
            
        }

        protected override void OnDisappearing()
        {
            // Only the shared size is reset here, so the zoom level set by pinching on this page
            // does not persist after the page is left.
            NavContentElements.ContentTextFontSize = NavContentElements.ContentTextFontSizeDefault;
        }

        /// <summary>
        /// Auswahl eines Standortes
        /// </summary>
        private async void Location_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The text is replaced rather than appended before the case adds the list of trades,
            // so switching sites does not pile up lists. For an unknown item only this header
            // remains, and the earlier location, name and flags stay as they were.
            labelApprenticeShips.Text = "Folgende Berufe werden angeboten: \n";

            // Matches on the item's display text, so renaming a picker item needs the case label
            // changed too.
            switch (pickerLocation.Items[pickerLocation.SelectedIndex])
            {
                case "Warschauer Straße":
                    // Tells PublicTransport which site is active; index 0 is also the picker index
                    // set by the Warschauer circle button.
                    PublicTransport.setLocation(0);
                    location = new Location(52.5052583, 13.448586);
                    locationName = "Muster-Ausbildungszentrum - Beispielweg 1";
                    locationChanged = true;
                    labelApprenticeShips.Text += "- Kaufmann/Kauffrau im E-Commerce\n- Fachinformatiker/in für Systemintegration\n- Fachinformatiker/in Anwendungsentwicklung\n- Informatikkaufmann/frau";
                    break;
                case "Kladow":
                    PublicTransport.setLocation(1);
                    location = new Location(52.453166, 13.119374);
                    locationName = "Muster-Ausbildungszentrum - Beispielweg 2";
                    locationChanged = true;
                    labelApprenticeShips.Text += "- IT-Systemelektroniker/in\n- Fachinformatiker/in für Systemintegration\n- Fachinformatiker/in Anwendungsentwicklung\n- Informatikkaufmann/frau";
                    break;
                default:
                    await DisplayAlert("Fehler", "Der Ort konnte nicht ausgewählt werden.", "Ok");
                    break;
            }

            // Change_Route runs again here because options hold locationName from when they were
            // built. For example, choosing Warschauer and walking, then switching to Kladow,
            // rebuilds the options with the Kladow name; without this call they would keep the old
            // one.
            Change_Route();
            Check_Button();
            CheckHighlightedButtonBackground(pickerLocation.SelectedIndex);
        }

        /// <summary>
        /// Auswahl durch das Drücken des Kreises: Warschauer Straße
        /// </summary>
        private void Button_Select_Location_Warschauer(object sender, EventArgs e)
        {
            // Setting the index raises the picker's SelectedIndexChanged when the value changes;
            // the highlight is also applied directly here.
            pickerLocation.SelectedIndex = 0;
            CheckHighlightedButtonBackground(pickerLocation.SelectedIndex);
        }

        /// <summary>
        /// Auswahl durch das Drücken des Kreises: Kladow
        /// </summary>
        private void Button_Select_Location_Kladow(object sender, EventArgs e)
        {
            pickerLocation.SelectedIndex = 1;
            CheckHighlightedButtonBackground(pickerLocation.SelectedIndex);
        }

        /// <summary>
        /// Auswahl der Route
        /// </summary>
        private void Route_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Change_Route ignores calls until both this flag and locationChanged are set.
            tryChangeRoute = true;
            Change_Route();
            Check_Button();
        }

        /// <summary>
        /// Ändern der Routenart
        /// </summary>
        private async void Change_Route()
        {
            // Both conditions guard the lookup. Without a location, the name would still be null.
            // Without a route event, the route picker may have no selection yet (index -1).
            if (locationChanged && tryChangeRoute)
            {
                // Like the location picker, this switch matches on display text.
                switch (pickerRoute.Items[pickerRoute.SelectedIndex])
                {
                    case "Keine":
                        websiteSelected = false;
                        options = new MapLaunchOptions
                        {
                            Name = locationName,
                            NavigationMode = NavigationMode.None,
                        };
                        routeChanged = true;
                        break;
                    case "zu Fuß":
                        websiteSelected = false;
                        options = new MapLaunchOptions
                        {
                            Name = locationName,
                            NavigationMode = NavigationMode.Walking,
                        };
                        routeChanged = true;
                        break;
                    case "mit Fahrrad":
                        websiteSelected = false;
                        options = new MapLaunchOptions
                        {
                            Name = locationName,
                            NavigationMode = NavigationMode.Bicycling,
                        };
                        routeChanged = true;
                        break;
                    case "mit Auto":
                        websiteSelected = false;
                        options = new MapLaunchOptions
                        {
                            Name = locationName,
                            NavigationMode = NavigationMode.Driving,
                        };
                        routeChanged = true;
                        break;
                    case "mit Öffentlichen Verkehrsmittel":
                        websiteSelected = false;
                        options = new MapLaunchOptions
                        {
                            Name = locationName,
                            NavigationMode = NavigationMode.Transit,
                        };
                        routeChanged = true;
                        break;
                    case "mit BvgDb":
                        // No options are built: the go button opens an operator website, so
                        // location and options go unused on this path.
                        websiteSelected = true;
                        routeChanged = true;
                        break;
                    default:
                        // For an unknown item, routeChanged and websiteSelected keep their
                        // previous values.
                        await DisplayAlert("Fehler", "Modus konnte nicht ausgewählt werden.", "Ok");
                        break;
                }
            }
        }

        /// <summary>
        /// Überprüfen und Anzeigen des Buttons.
        /// </summary>
        private void Check_Button()
        {
            // Neither flag is ever cleared, so once the button and the route picker are enabled
            // they stay enabled.
            if (locationChanged && routeChanged)
            {
                locationRouteButton.Text = "Los!";
                locationRouteButton.IsEnabled = true;
            }
            else if (locationChanged)
            {
                // Only the caption changes here; the button stays disabled until a route is also
                // chosen.
                locationRouteButton.Text = "Bitte Navigation wählen";
                pickerRoute.IsEnabled = true;
            }
        }

        /// <summary>
        /// Öffnet die Karten-App oder die Webseite des Verkehrsbetreibers
        /// </summary>
        private async void Button_Clicked_Location_Route(object sender, EventArgs e)
        {
            try
            {
                if (!websiteSelected)
                {
                    // Opens the map app at the stored coordinates with the navigation mode and
                    // name from options.
                    await Map.OpenAsync(location, options);
                }
                else
                {
                    // The two-button DisplayAlert returns true for the accept button "BVG" and
                    // false for "DB".
                    bool bvgSelected = await DisplayAlert(
                        "Weiterleitung",
                        "Sie werden auf die Webseite der offiziellen Betreiber der Öffentlichen Verkehrsmittel weitergeleitet. Welchen Betreiber möchten Sie auswählen?",
                        "BVG",
                        "DB");
                    if (bvgSelected)
                    {
                        // Operator index 0 stands for BVG and 1 for DB, matching the two dialog
                        // buttons.
                        await Launcher.OpenAsync(PublicTransport.getRouteURL(0));
                    }
                    else
                    {
                        await Launcher.OpenAsync(PublicTransport.getRouteURL(1));
                    }

                }
            }
            catch
            {
                // Any exception from either open call lands here, and the message depends only on
                // which path was taken.
                if (!websiteSelected)
                {
                    await DisplayAlert("Keine App", "Es ist keine App zum Öffnen von Maps auf Ihrem Gerät gefunden.", "Ok");
                }
                else
                {
                    await DisplayAlert("Keine App", "Es ist keine App zum Öffnen von Webseiten auf Ihrem Gerät gefunden.", "Ok");
                }
            }
        }

        private void PinchGestureRecognizer_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Only Running updates count: Started and Completed carry a scale of 1, which would
            // count as a zoom in. Each Running update moves every size by one step. The shared
            // content size stays between 14 and 30. For example, from 16, fourteen spreading
            // updates reach 30, and further ones are ignored.
            if (e.Status != GestureStatus.Running)
            {
                return;
            }
            if (e.Scale >= 1)
            {
                if (NavContentElements.ContentTextFontSize < 30)
                {
                    // The shared size and all six controls move together by one per update, so the
                    // differences between their sizes stay fixed while zooming.
                    NavContentElements.ContentTextFontSize++;
                    labelLocation.FontSize++;
                    pickerLocation.FontSize++;
                    labelRoute.FontSize++;
                    pickerRoute.FontSize++;
                    labelApprenticeShips.FontSize++;
                    locationRouteButton.FontSize++;
                }
            }
            else if (e.Scale < 1)
            {
                if (NavContentElements.ContentTextFontSize > 14)
                {
                    NavContentElements.ContentTextFontSize--;
                    labelLocation.FontSize--;
                    pickerLocation.FontSize--;
                    labelRoute.FontSize--;
                    pickerRoute.FontSize--;
                    labelApprenticeShips.FontSize--;
                    locationRouteButton.FontSize--;
                }
            }
        }

        /// <summary>
        /// Gives the circle button for index 0 or 1 the "btnLocationSet" style and resets the other
        /// to "btnLocation". Any other index, such as -1 for no selection, leaves both styles
        /// unchanged.
        /// </summary>
        private void CheckHighlightedButtonBackground(int index)
        {
            switch (index)
            {
                case 0:
                    btnWarschauer.Style = (Style)Application.Current.Resources["btnLocationSet"];
                    btnKladow.Style = (Style)Application.Current.Resources["btnLocation"];
                    break;
                case 1:
                    btnKladow.Style = (Style)Application.Current.Resources["btnLocationSet"];
                    btnWarschauer.Style = (Style)Application.Current.Resources["btnLocation"];
                    break;
            }
        }

        /// <summary>
        /// Recomputes options and the button state after an icon button has set the route index. It
        /// then gives the matching icon the "navigationIconSet" style and the other four
        /// "navigationIcons". Icons 0 to 4 are none, walking, bicycle, car or public transport, and
        /// BvgDb, so the route picker's items must sit in that same order for the highlight to
        /// match the mode Change_Route picks by text.
        /// </summary>
        private void CheckSelectedRoute(int index)
        {
            Change_Route();
            Check_Button();

            switch (index)
            {
                case 0:
                    navIconNone.Style = (Style)Application.Current.Resources["navigationIconSet"];
                    navIconWalking.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBicycle.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconCarPT.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBvgDb.Style = (Style)Application.Current.Resources["navigationIcons"];
                    break;
                case 1:
                    navIconNone.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconWalking.Style = (Style)Application.Current.Resources["navigationIconSet"];
                    navIconBicycle.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconCarPT.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBvgDb.Style = (Style)Application.Current.Resources["navigationIcons"];
                    break;
                case 2:
                    navIconNone.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconWalking.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBicycle.Style = (Style)Application.Current.Resources["navigationIconSet"];
                    navIconCarPT.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBvgDb.Style = (Style)Application.Current.Resources["navigationIcons"];
                    break;
                case 3:
                    navIconNone.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconWalking.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBicycle.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconCarPT.Style = (Style)Application.Current.Resources["navigationIconSet"];
                    navIconBvgDb.Style = (Style)Application.Current.Resources["navigationIcons"];
                    break;
                case 4:
                    navIconNone.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconWalking.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBicycle.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconCarPT.Style = (Style)Application.Current.Resources["navigationIcons"];
                    navIconBvgDb.Style = (Style)Application.Current.Resources["navigationIconSet"];
                    break;
            }
        }

        /// <summary>
        /// Each icon handler sets the route picker's index, then passes that same index to
        /// CheckSelectedRoute for the option rebuild and the highlight.
        /// </summary>
        private void ImageButton_Navigation_None_Clicked(object sender, EventArgs e)
        {
            pickerRoute.SelectedIndex = 0;
            CheckSelectedRoute(pickerRoute.SelectedIndex);
        }

        private void ImageButton_Navigation_Walking_Clicked(object sender, EventArgs e)
        {
            pickerRoute.SelectedIndex = 1;
            CheckSelectedRoute(pickerRoute.SelectedIndex);
        }

        private void ImageButton_Navigation_Bicycle_Clicked(object sender, EventArgs e)
        {
            pickerRoute.SelectedIndex = 2;
            CheckSelectedRoute(pickerRoute.SelectedIndex);
        }

        private void ImageButton_Navigation_Car_Or_Public_Transportation_Clicked(object sender, EventArgs e)
        {
            pickerRoute.SelectedIndex = 3;
            CheckSelectedRoute(pickerRoute.SelectedIndex);
        }

        private void ImageButton_Navigation_BvgDb_Clicked(object sender, EventArgs e)
        {
            pickerRoute.SelectedIndex = 4;
            CheckSelectedRoute(pickerRoute.SelectedIndex);
        }

    }
}
