/*
 * Shows an animated GIF splash screen at launch, then opens MainActivity. OnCreate reads the
 * bundled GIF asset fully into memory through ConvertFileToByteArray, hands the bytes to the GIF
 * view, starts its animation, then arms a one-shot two-second timer whose handler starts
 * MainActivity.
 */
using System.IO;

using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;

using Android.Content;
using Felipecsl.GifImageViewLibrary;

namespace SytaNor.Droid
{
    /// <summary>
    /// As the launcher with NoHistory set, this activity is not kept on the back stack once
    /// MainActivity opens, so Back does not return to the splash.
    /// </summary>
    [Activity(Theme = "@style/Theme.AppCompat.Light.NoActionBar", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        GifImageView gifSplashView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_splash);
            gifSplashView = FindViewById<GifImageView>(Resource.Id.splashGif);
            byte[] GifData;
            using (Stream GifInputStream = this.Assets.Open("bbw_start.gif"))
            {
                GifData = ConvertFileToByteArray(GifInputStream);
            }
            gifSplashView.SetBytes(GifData);
            gifSplashView.StartAnimation();

            // show gif splash animation for 2s
            var timer = new System.Timers.Timer
            {
                Interval = 2000, // in milliseconds
                AutoReset = false // stops it from repeating
            };
            // The Elapsed handler runs on a thread-pool thread, not the UI thread.
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }

        private byte[] ConvertFileToByteArray(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Copies in 16 KB chunks until Read returns 0; a 40 KB asset takes reads of 16, 16
                // and 8 KB.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            StartActivity(new Intent(this, typeof(MainActivity)));
        }
    }
}
