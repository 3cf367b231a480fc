/*
 * Prepares the app at launch: loads its XAML, starts version tracking, applies a light or dark
 * resource theme to match the system's requested theme, and re-applies it whenever that theme
 * changes, before showing the main page. An unspecified system theme is treated as light.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;


namespace SytaNor
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            VersionTracking.Track();

            if (AppInfo.RequestedTheme == AppTheme.Light || AppInfo.RequestedTheme == AppTheme.Unspecified)
            {
                // Both the top-level and merged dictionaries are emptied before switching, so
                // resources from the previous theme are not left behind.
                Xamarin.Forms.Application.Current.Resources.Clear();
                Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Clear();
                SytaNor.Models.ThemeManager.ChangeTheme("LightTheme");
            }
            else if (AppInfo.RequestedTheme == AppTheme.Dark)
            {
                Xamarin.Forms.Application.Current.Resources.Clear();
                Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Clear();
                SytaNor.Models.ThemeManager.ChangeTheme("DarkTheme");
            }

            // The handler repeats the startup check, so changing the system theme while the app
            // runs swaps resources without a restart.
            Xamarin.Forms.Application.Current.RequestedThemeChanged += (s, a) =>
            {
                if (AppInfo.RequestedTheme == AppTheme.Light || AppInfo.RequestedTheme == AppTheme.Unspecified)
                {
                    Xamarin.Forms.Application.Current.Resources.Clear();
                    Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Clear();
                    SytaNor.Models.ThemeManager.ChangeTheme("LightTheme");
                }
                else if (AppInfo.RequestedTheme == AppTheme.Dark)
                {
                    Xamarin.Forms.Application.Current.Resources.Clear();
                    Xamarin.Forms.Application.Current.Resources.MergedDictionaries.Clear();
                    SytaNor.Models.ThemeManager.ChangeTheme("DarkTheme");
                }
            };

            // Set last, after the theme resources are in place.
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
