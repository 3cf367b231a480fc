using Android.App;
using Android.Content.PM;
using Android.OS;

namespace SytaNor.Droid
{
    /// <summary>
    /// DayNight lets the page background follow the phone's mode, and handling UiMode changes here
    /// hands a change of mode to the App instead of restarting the activity.
    /// </summary>
    [Activity(Label = "SytaNor", Theme = "@style/Theme.AppCompat.DayNight.NoActionBar",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
