// Stand-in for Mono.Android and AndroidX AppCompat: only the activities, intents, assets, layouts and
// views that the Android head uses. The stand-in phone in Phone.cs starts the activities, keeps the
// back stack and shows them on its text screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public string Label { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        internal List<View> Views { get; private set; } = new List<View>();

        internal ActivityAttribute Declared =>
            GetType().GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        /// <summary>
        /// Called instead of a restart when the activity declares that it handles UiMode changes.
        /// </summary>
        internal virtual void OnUiModeChanged()
        {
        }

        internal void Create()
        {
            OnCreate(null);
            OnResume();
        }

        public void SetContentView(int layoutResID)
        {
            Views = LayoutInflater.Inflate(GetType().Assembly, layoutResID);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Views.FirstOrDefault(view => view.Id == id) as T;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Content
{
    public class Context
    {
        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>
        /// As on Android, the new activity starts on the main thread, after the caller's code has
        /// returned.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Phone.Looper.Post(() => Phone.Activities.Start(intent.Component, this as Android.App.Activity));
        }
    }

    public class Intent
    {
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal Type Component { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        UiMode = 0x200,
        ScreenSize = 0x400
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The APK's assets: the Assets folder packaged beside the program.
    /// </summary>
    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.Runtime
{
    /// <summary>
    /// Names the Java class that a view stands for, as layouts name it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Android.Views
{
    public class View
    {
        public int Id { get; internal set; }

        internal string IdName { get; set; }
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Builds the views of a packaged Resources/layout file; the app's Resource class gives the
    /// names of layout and view ids.
    /// </summary>
    static class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        internal static List<View> Inflate(Assembly app, int layoutResID)
        {
            string name = ResourceName(app, "Layout", layoutResID)
                ?? throw new InflateException($"Resource ID #0x{layoutResID:x} is no layout");
            var layout = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml"));
            var views = new List<View>();
            foreach (var element in layout.Root.DescendantsAndSelf())
            {
                Type type = typeof(View).Assembly.GetTypes().FirstOrDefault(t =>
                    t.GetCustomAttribute<RegisterAttribute>()?.Name == element.Name.LocalName)
                    ?? throw new InflateException($"{name}.xml: Error inflating class {element.Name.LocalName}");
                var view = (View)Activator.CreateInstance(type);
                string id = (string)element.Attribute(android + "id");
                if (id != null)
                {
                    view.IdName = id.Substring(id.IndexOf('/') + 1);
                    view.Id = (int)ResourceField(app, "Id", field => field.Name == view.IdName).GetValue(null);
                }
                views.Add(view);
            }
            return views;
        }

        static string ResourceName(Assembly app, string kind, int value)
        {
            return ResourceField(app, kind, field => Equals(field.GetValue(null), value))?.Name;
        }

        static FieldInfo ResourceField(Assembly app, string kind, Func<FieldInfo, bool> match)
        {
            Type resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType(kind) != null);
            return resource?.GetNestedType(kind).GetFields().FirstOrDefault(match);
        }
    }
}

namespace Felipecsl.GifImageViewLibrary
{
    [Register("com.felipecsl.gifimageview.library.GifImageView")]
    public class GifImageView : View
    {
        int width, height;
        bool isGif, animating;

        /// <summary>
        /// Reads the GIF's signature and the size of its logical screen; other data leaves the view
        /// empty.
        /// </summary>
        public void SetBytes(byte[] bytes)
        {
            string signature = bytes.Length >= 10 ? System.Text.Encoding.ASCII.GetString(bytes, 0, 6) : "";
            isGif = signature == "GIF87a" || signature == "GIF89a";
            if (isGif)
            {
                width = bytes[6] | bytes[7] << 8;
                height = bytes[8] | bytes[9] << 8;
            }
        }

        public void StartAnimation()
        {
            animating = isGif;
        }

        public override string ToString()
        {
            return animating ? $"GIF {width}x{height}, animating" : "empty";
        }
    }
}
