// Stand-in for the phone itself: its light/dark mode and the app's data folder, kept across runs
// as a phone keeps them; the main thread's message queue; and the activity manager that starts
// activities and keeps the back stack.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Android.App;

namespace Phone
{
    public static class Package
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        static XElement Manifest =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root;

        public static string Name => (string)Manifest.Attribute("package");

        public static string VersionName => (string)Manifest.Attribute(android + "versionName");
    }

    public static class Settings
    {
        /// <summary>
        /// The app's own folder under the user's data folder; a new phone has none.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), Package.Name);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        static string UiModeFile => Path.Combine(DataFolder, "uimode");

        /// <summary>
        /// The phone's dark mode; a new phone starts light.
        /// </summary>
        public static bool DarkMode
        {
            get => File.Exists(UiModeFile) && File.ReadAllText(UiModeFile) == "dark";
            set => File.WriteAllText(UiModeFile, value ? "dark" : "light");
        }
    }

    public static class Looper
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        internal static Thread MainThread { get; set; }

        public static void Post(Action action)
        {
            queue.Add(action);
        }

        /// <summary>
        /// Runs the posted work on this thread, waiting for more, until done says so.
        /// </summary>
        public static void RunUntil(Func<bool> done)
        {
            MainThread = Thread.CurrentThread;
            while (!done())
            {
                queue.Take()();
            }
        }

        internal static void RunPending()
        {
            while (queue.TryTake(out Action action))
            {
                action();
            }
        }
    }

    public static class Activities
    {
        static readonly List<Activity> backStack = new List<Activity>();

        public static Activity Current => backStack.Count == 0 ? null : backStack[backStack.Count - 1];

        /// <summary>
        /// Creates the activity and runs its OnCreate and OnResume; a caller marked NoHistory is
        /// finished and leaves the back stack. Then the screen shows the new activity.
        /// </summary>
        public static Activity Start(Type type, Activity caller = null)
        {
            Looper.MainThread = Thread.CurrentThread;
            var activity = (Activity)Activator.CreateInstance(type);
            backStack.Add(activity);
            if (caller != null && caller.Declared.NoHistory)
            {
                backStack.Remove(caller);
            }
            activity.Create();
            Screen.Show();
            return activity;
        }

        /// <summary>
        /// A change of mode restarts the shown activity, unless it declares that it handles UiMode
        /// changes itself.
        /// </summary>
        internal static void ChangeUiMode(bool dark)
        {
            Settings.DarkMode = dark;
            Activity activity = Current;
            if (activity.Declared.ConfigurationChanges.HasFlag(Android.Content.PM.ConfigChanges.UiMode))
            {
                activity.OnUiModeChanged();
                return;
            }
            backStack.Remove(activity);
            Start(activity.GetType());
        }

        internal static void Clear()
        {
            backStack.Clear();
        }
    }
}
