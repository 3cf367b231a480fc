using System;
using System.IO;
using System.Linq;
using SytaNor.Droid;
using Xunit;

// Forms keeps static state (Application.Current, the shared font size): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SytaNor.Tests
{
    /// <summary>
    /// Starts MainActivity on the stand-in phone, with its own empty data folder, and types inputs
    /// at the screen. Printed holds everything printed, the phone's other apps included.
    /// </summary>
    sealed class PhoneRun : IDisposable
    {
        readonly TextWriter console = Console.Out;
        readonly StringWriter printed = new StringWriter();
        readonly string dataHome = Path.Combine(Path.GetTempPath(), "sytanor-" + Guid.NewGuid());

        public PhoneRun(bool dark = false, bool start = true)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Console.SetOut(printed);
            global::Phone.Settings.DarkMode = dark;
            if (start)
            {
                Start();
            }
        }

        public string Printed => printed.ToString();

        public string Screen { get; private set; }

        public string Input(params string[] lines)
        {
            foreach (string line in lines)
            {
                Screen = global::Phone.Screen.Input(line);
            }
            return Screen;
        }

        /// <summary>
        /// Quits the app, which saves its properties, and starts it again.
        /// </summary>
        public void Restart()
        {
            global::Phone.Screen.Quit();
            Start();
        }

        void Start()
        {
            global::Phone.Activities.Start(typeof(MainActivity));
            Screen = global::Phone.Screen.Show();
        }

        /// <summary>
        /// The screen's lines between "== title ==" and the next heading.
        /// </summary>
        public string[] Section(string title)
        {
            return Screen.Split('\n').SkipWhile(line => line != $"== {title} ==").Skip(1)
                .TakeWhile(line => !line.StartsWith("==") && line != "").ToArray();
        }

        /// <summary>
        /// The font size of the first label whose text starts with the given text.
        /// </summary>
        public double FontSize(string labelText)
        {
            string line = Screen.Split('\n').First(l => l.StartsWith($"Label \"{labelText}"));
            return double.Parse(line.Substring(line.LastIndexOf('"') + 1).Trim().Split(' ')[0]);
        }

        /// <summary>
        /// The page that the detail of the flyout shows.
        /// </summary>
        public static Xamarin.Forms.Page DetailPage =>
            ((Xamarin.Forms.NavigationPage)((Xamarin.Forms.MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).Detail).CurrentPage;

        public void Dispose()
        {
            global::Phone.Screen.Quit();
            Console.SetOut(console);
            Directory.Delete(dataHome, true);
        }
    }
}
