/*
 * Code-behind for a contact page whose buttons hand off to WhatsApp (falling back to SMS after a
 * yes/no prompt), email, the phone dialer and Telegram, mostly with an alert when no app handles
 * the request. Five navigation icons all funnel into ChangeNavigationSelected, which stores either
 * MapLaunchOptions or a website flag in fields that the route button reads later. A pinch gesture
 * scales several labels in step with a shared static font size, which is reset when the page
 * disappears.
 */
namespace SytaNor.Views {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactPage : ContentPage {
		
		/// <summary>
		/// Rebuilt from the same fixed coordinates on every map launch.
		/// </summary>
		private Xamarin.Essentials.Location location;
		
		/// <summary>
		/// Stays null until a mode from 0 to 3 is chosen; mode 4, and mode 3 on platforms other
		/// than Android, iOS and UWP, leave the previous value in place.
		/// </summary>
		private Xamarin.Essentials.MapLaunchOptions options;
		
		/// <summary>
		/// When true, the route button opens a public transport website instead of the map app.
		/// </summary>
		private bool websiteSelected;
		
		/// <summary>
		/// All alert titles, messages and button captions are read from this instance.
		/// </summary>
		private SytaNor.Models.EN msg = new SytaNor.Models.DE();
		
		/// <summary>
		/// Passed as the destination name shown by the map app.
		/// </summary>
		private string locationName = "Beispiel Ausbildungszentrum - Beispielweg 12";
		
		/// <summary>
		/// The help text mirrors mode 3, which is Driving on Android and Transit on iOS and UWP;
		/// other platforms get no help text.
		/// </summary>
		public ContactPage() {
			this.InitializeComponent();
			AutomationProperties.SetName(navIconCarPT, "Anklickbares Navigationsicon");
			if (Xamarin.Forms.Device.RuntimePlatform.Equals("Android")) {
				AutomationProperties.SetHelpText(navIconCarPT, "Navigation mit Auto");
			}
			else {
				if (Xamarin.Forms.Device.RuntimePlatform.Equals("iOS") || Xamarin.Forms.Device.RuntimePlatform.Equals("UWP")) {
					AutomationProperties.SetHelpText(navIconCarPT, "Navigation mit den öffentlichen Verkehrsmittel von IPhone");
				}
			}
		}
		
		/// <summary>
		/// Resets only the shared static size so the next page starts at the default; the labels on
		/// this instance keep their enlarged sizes.
		/// </summary>
		protected override void OnDisappearing() {
			SytaNor.Models.NavContentElements.ContentTextFontSize = SytaNor.Models.NavContentElements.ContentTextFontSizeDefault;
		}
		
		/// <summary>
		/// Every Running update moves sizes by one point, bounded by the shared counter within 14
		/// to 30: at 29 one pinch-out update reaches 30 and later ones do nothing. The labels step
		/// from their own XAML sizes, so only the counter is checked against the bounds.
		/// </summary>
		private void PinchGestureRecognizer_PinchUpdated(object sender, Xamarin.Forms.PinchGestureUpdatedEventArgs e) {
			if (e.Status == Xamarin.Forms.GestureStatus.Running) {
				if (e.Scale >= 1) {
					if (SytaNor.Models.NavContentElements.ContentTextFontSize < 30) {
						SytaNor.Models.NavContentElements.ContentTextFontSize = SytaNor.Models.NavContentElements.ContentTextFontSize + 1;
						this.infoTextLabel.FontSize = this.infoTextLabel.FontSize + 1;
						this.address.FontSize = this.address.FontSize + 1;
						this.telNumberLabel.FontSize = this.telNumberLabel.FontSize + 1;
						this.visitLabel.FontSize = this.visitLabel.FontSize + 1;
						this.btnWarschauer.FontSize = this.btnWarschauer.FontSize + 1;
					}
				}
				else {
					if (e.Scale < 1 && SytaNor.Models.NavContentElements.ContentTextFontSize > 14) {
						SytaNor.Models.NavContentElements.ContentTextFontSize = SytaNor.Models.NavContentElements.ContentTextFontSize - 1;
						this.infoTextLabel.FontSize = this.infoTextLabel.FontSize - 1;
						this.address.FontSize = this.address.FontSize - 1;
						this.telNumberLabel.FontSize = this.telNumberLabel.FontSize - 1;
						this.visitLabel.FontSize = this.visitLabel.FontSize - 1;
						this.btnWarschauer.FontSize = this.btnWarschauer.FontSize - 1;
					}
				}
			}
		}
		
		private async void ImageButton_WhatsApp_Clicked(object sender, System.EventArgs e) {
			// Nachricht an Messenger
			try {
				// Send a whatsapp message
				await Xamarin.Essentials.Launcher.OpenAsync("whatsapp://send?phone=+491700000000");
			}
			catch {
				// DisplayAlert returns true for the Yes button, so SMS is offered only on consent.
				if (await DisplayAlert(msg.Title_NoAppFound, msg.Message_NotFoundWhatsApp_AlternateSMS, msg.Answer_Yes, msg.Answer_No)) {
					// Nachricht an SMS
					try {
						// Send an sms message
						await Xamarin.Essentials.Sms.ComposeAsync(new Xamarin.Essentials.SmsMessage("", "+491700000000"));
					}
					catch { // Fehlerbehandlung wenn SMS App fehlt
						// Reached only when the SMS composer also fails, after the WhatsApp launch
						// already failed.
						await DisplayAlert(msg.Title_NoAppFound, msg.Message_NotFoundSmsApp, msg.Answer_Ok);
					}
				}
			}
		}
		
		private async void ImageButton_Email_Clicked(object sender, System.EventArgs e) {
			// Nachricht an Email
			List<string> email = new List<string>();
			// The single recipient is put in a list because EmailMessage.To takes a list.
			email.Add("m.muster@ausbildung.example");
			try {
				// Send an email message
				await Xamarin.Essentials.Email.ComposeAsync(new Xamarin.Essentials.EmailMessage
				{
					Subject = "Kontaktaufnahme: IT-Berufe",
					Body = "Hallo Herr Muster,\n\n",
					To = email
				});
			}
			catch { // Fehlerbehandlung wenn Email App fehlt
				await DisplayAlert(msg.Title_NoAppFound, msg.Message_NotFoundEmailApp, msg.Answer_Ok);
			}
		}
		
		private async void ImageButton_Call_Clicked(object sender, System.EventArgs e) {
			// Rufe das Telefon-Programm mit der Nummer auf
			try {
				// Open is synchronous, so a missing dialer throws straight into the catch below.
				Xamarin.Essentials.PhoneDialer.Open("+491700000000");
			}
			catch {
				await DisplayAlert(msg.Title_NoAppFound, msg.Message_NotFoundPhoneApp, "Ok");
			}
		}
		
		private async void ImageButton_Telegram_Clicked(object sender, System.EventArgs e) {
			// Öffne die Telegramseite des Ansprechpartners
			await Xamarin.Essentials.Launcher.OpenAsync("https://t.me/beispiel_kontakt"); 
		}
		
		private async void Button_Navigation_Warschauer_Clicked(object sender, System.EventArgs e) {
			// Öffne die Karten-App oder die Website, je nachdem was gewählt ist
			try {
				// The flag and options set by ChangeNavigationSelected decide which branch runs.
				if (!websiteSelected) {
					location = new Xamarin.Essentials.Location(52.50525830, 13.448586);
					await Xamarin.Essentials.Map.OpenAsync(location, options);
				}
				else {
					// Called before either route URL is fetched, so both choices below use the
					// same location.
					SytaNor.Models.PublicTransport.setLocation(0);
					// The accept button (BVG) returns true and takes URL index 0; the cancel
					// button (DB) takes index 1.
					if (await DisplayAlert(msg.Title_Redirect, msg.Message_Redirect_Choice_BvgDb, msg.Answer_BVG, msg.Answer_DB)) {
						await Xamarin.Essentials.Launcher.OpenAsync(SytaNor.Models.PublicTransport.getRouteURL(0));
					}
					else {
						await Xamarin.Essentials.Launcher.OpenAsync(SytaNor.Models.PublicTransport.getRouteURL(1));
					}
				}
			}
			catch {
				// Checks the same flag again so the alert names the app that actually failed, maps
				// or browser.
				if (!websiteSelected) {
					await DisplayAlert(msg.Title_NoAppFound, msg.Message_NotFoundMapsApp, msg.Answer_Ok);
				}
				else {
					await DisplayAlert(msg.Title_NoAppFound, msg.Message_NotFoundBrowserApp, msg.Answer_Ok);
				}
			}
		}
		
		/// <summary>
		/// Index 0 to 4 maps to none, walking, bicycle, car or transit, and website; any other
		/// index matches no case but still resets all icons to the unselected style and enables the
		/// button.
		/// </summary>
		private void ChangeNavigationSelected(int index) {
			switch (index) {
				case 0:
					websiteSelected = false;
					options = new Xamarin.Essentials.MapLaunchOptions{
						Name = locationName,
						NavigationMode = Xamarin.Essentials.NavigationMode.None
					};
					break;

				case 1:
					websiteSelected = false;
					options = new Xamarin.Essentials.MapLaunchOptions
					{
						Name = locationName,
						NavigationMode = Xamarin.Essentials.NavigationMode.Walking
					};
					break;

				case 2:
					websiteSelected = false;
					options = new Xamarin.Essentials.MapLaunchOptions
					{
						Name = locationName,
						NavigationMode = Xamarin.Essentials.NavigationMode.Bicycling
					};
					break;

				case 3:
					websiteSelected = false;
					// Android gets Driving, iOS and UWP get Transit, matching the help text set in
					// the constructor.
					if (Xamarin.Forms.Device.RuntimePlatform.Equals("Android")) {
						options = new Xamarin.Essentials.MapLaunchOptions
						{
							Name = locationName,
							NavigationMode = Xamarin.Essentials.NavigationMode.Driving
						};
					}
					else {
						if (Xamarin.Forms.Device.RuntimePlatform.Equals("iOS") || Xamarin.Forms.Device.RuntimePlatform.Equals("UWP")) {
							options = new Xamarin.Essentials.MapLaunchOptions
							{
								Name = locationName,
								NavigationMode = Xamarin.Essentials.NavigationMode.Transit
							};
						}
					}

					break;
				case 4:
					// Options are left untouched here, so switching back to a map mode rebuilds
					// them.
					websiteSelected = true;
					break;
			}

			// Setzt die Anzeige für den aktiven Navigationsmodus
			navIconNone.Style = (Xamarin.Forms.Style)Application.Current.Resources[index == 0 ? "navigationIconSet" : "navigationIcons"];
			// Exactly one icon receives the selected style, compared against the same index as the
			// switch.
			navIconWalking.Style = (Xamarin.Forms.Style)Application.Current.Resources[index == 1 ? "navigationIconSet" : "navigationIcons"];
			navIconBicycle.Style = (Xamarin.Forms.Style)Application.Current.Resources[index == 2 ? "navigationIconSet" : "navigationIcons"];
			navIconCarPT.Style = (Xamarin.Forms.Style)Application.Current.Resources[index == 3 ? "navigationIconSet" : "navigationIcons"];
			navIconBvgDb.Style = (Xamarin.Forms.Style)Application.Current.Resources[index == 4 ? "navigationIconSet" : "navigationIcons"];
			// The route button is enabled and relabelled once any mode has been chosen.
			btnWarschauer.IsEnabled = true;
			btnWarschauer.Text = "nach Beispielweg";
		}
		
		private void ImageButton_Navigation_None_Clicked(object sender, System.EventArgs e) {
			ChangeNavigationSelected(0);
		}
		
		private void ImageButton_Navigation_Walking_Clicked(object sender, System.EventArgs e) {
			ChangeNavigationSelected(1);
		}
		
		private void ImageButton_Navigation_Bicycle_Clicked(object sender, System.EventArgs e) {
			ChangeNavigationSelected(2);
		}
		
		private void ImageButton_Navigation_Car_Or_Public_Transportation_Clicked(object sender, System.EventArgs e) {
			ChangeNavigationSelected(3);
		}
		
		private void ImageButton_Navigation_BvgDb_Clicked(object sender, System.EventArgs e) {
			ChangeNavigationSelected(4);
		}
	}
}
