// Stand-in for Android's part of the start, on the stand-in phone: it launches the activity marked MainLauncher,
// runs the main thread until the Forms app shows, then hands each typed line to the screen until
// "quit" or the end of input.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

namespace SytaNor.Droid
{
    static class Program
    {
        static void Main()
        {
            Type launcher = typeof(Program).Assembly.GetTypes()
                .First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Phone.Activities.Start(launcher);
            Phone.Looper.RunUntil(() => Phone.Activities.Current is Xamarin.Forms.Platform.Android.FormsAppCompatActivity);

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Phone.Screen.Input(line);
            }
            Phone.Screen.Quit();
        }
    }
}
