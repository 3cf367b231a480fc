// Stand-in for Xamarin.Essentials on the stand-in phone: its light/dark mode, the app's version, and
// the phone's browser, maps, mail, SMS and dialer apps. Each call that hands work to another app
// prints one line saying what the phone was asked to do. The phone has no app for any URI scheme but
// http and https.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public enum AppTheme
    {
        Unspecified,
        Light,
        Dark
    }

    public static class AppInfo
    {
        public static AppTheme RequestedTheme => Phone.Settings.DarkMode ? AppTheme.Dark : AppTheme.Light;
    }

    public static class VersionTracking
    {
        /// <summary>
        /// Nothing to record: the stand-in keeps no version history.
        /// </summary>
        public static void Track()
        {
        }

        public static string CurrentVersion => Phone.Package.VersionName;
    }

    public static class Platform
    {
        /// <summary>
        /// The stand-in's apps need no activity to start from.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            string scheme = new Uri(uri).Scheme;
            if (scheme != Uri.UriSchemeHttp && scheme != Uri.UriSchemeHttps)
            {
                return Task.FromException(new InvalidOperationException($"No app handles {scheme}: URIs."));
            }
            Console.WriteLine($"Launcher.OpenAsync {uri}");
            return Task.CompletedTask;
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    /// <summary>
    /// The values are the package's, which the app is compiled against.
    /// </summary>
    public enum NavigationMode
    {
        None = 0,
        Bicycling = 2,
        Driving,
        Transit,
        Walking
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }

        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Map.OpenAsync {0},{1} \"{2}\" {3}",
                location.Latitude, location.Longitude, options?.Name, options?.NavigationMode ?? NavigationMode.None));
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"Email.ComposeAsync to={string.Join(",", message.To ?? new List<string>())} subject=\"{message.Subject}\" body=\"{message.Body?.Replace("\n", "\\n")}\"");
            return Task.CompletedTask;
        }
    }

    public class SmsMessage
    {
        public SmsMessage(string body, string recipient)
        {
            Body = body;
            Recipient = recipient;
        }

        public string Body { get; set; }

        public string Recipient { get; set; }
    }

    public static class Sms
    {
        public static Task ComposeAsync(SmsMessage message)
        {
            Console.WriteLine($"Sms.ComposeAsync to={message.Recipient} body=\"{message.Body}\"");
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Console.WriteLine($"PhoneDialer.Open {number}");
        }
    }
}
