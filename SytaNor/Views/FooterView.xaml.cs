/*
 * Footer control whose buttons replace the app's root page with a new MainPage, either empty or
 * wrapping a legal notice page, or open the official website after the user confirms a dialog.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using SytaNor.Models;


namespace SytaNor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FooterView : ContentView
	{
        EN msg = new DE();

        public FooterView ()
		{
			InitializeComponent ();
		}

        private void Button_Clicked_StartPage(object sender, EventArgs e)
        {
            // Assigning MainPage swaps the whole root, so the current page and its navigation
            // stack are dropped rather than pushed onto.
            Application.Current.MainPage = new MainPage(null, -1, -1);
        }

        private async void Button_Clicked_MainWebsite(object sender, EventArgs e)
        {
            // DisplayAlert yields true only for the accept button, so cancelling skips the launch.
            bool answer = await Application.Current.MainPage.DisplayAlert(msg.Title_Redirect, msg.Message_Redirect_OfficialWebsite, msg.Answer_Ok, msg.Answer_Cancel);

            if (answer)
            {
                await Launcher.OpenAsync("https://www.ralrinor.example/");
            }
        }

        private void Button_Clicked_Impressum(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MainPage(new LegalNoticePage(), -1, -1);
        }
    }
}
