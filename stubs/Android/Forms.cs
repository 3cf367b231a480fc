// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init gives Forms the phone's platform services
// and keeps Application.Properties in the app's data folder; FormsAppCompatActivity hands the
// application to the text screen of Screen.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Only the platform services and two dependencies are set up here, while the real
        /// Forms.Init on Android also takes in the activity as context and registers the renderers.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle)
        {
            Device.PlatformServices = new PhonePlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesFile>();
        }
    }

    class PhonePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != Phone.Looper.MainThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => Phone.Settings.DarkMode ? OSAppTheme.Dark : OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            Phone.Looper.Post(action);
        }

        /// <summary>
        /// Sizes in points of Android's type scale; Default is the size of body text.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Large:
                    return 18;
                case NamedSize.Body:
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Title:
                    return 20;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public System.Reflection.Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// Always gives a zero size, whereas the Android platform measures the native view against
        /// the two constraints.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(Size.Zero);
        }

        // The text screen draws no animations, loads and caches nothing from the network, runs no
        // Forms timers and opens no URIs through Forms; the app asks for none of these.
        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public Ticker CreateTicker() => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so the device styles that the Android platform supplies, such as
        /// Device.Styles.TitleStyle, are not defined here.
        /// </summary>
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// Keeps Application.Properties in the app's data folder, so that they survive a restart.
    /// </summary>
    class PropertiesFile : IDeserializer
    {
        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        /// <summary>
        /// Properties go to a plain file in the phone's data folder instead of the isolated storage
        /// that Forms on Android uses, which this stub's GetUserStoreForApplication refuses.
        /// </summary>
        static string FilePath => Path.Combine(Phone.Settings.DataFolder, "properties.xml");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FilePath))
            {
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            }
            using (var stream = File.OpenRead(FilePath))
            {
                return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(FilePath))
            {
                serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
            Phone.Screen.Load(application);
        }

        internal override void OnUiModeChanged()
        {
            Application.Current?.TriggerThemeChanged(new AppThemeChangedEventArgs(Device.PlatformServices.RequestedTheme));
        }
    }
}
