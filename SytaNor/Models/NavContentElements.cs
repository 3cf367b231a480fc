/*
 * Defines navigation constants and the data model for one content page. NavContentElements fixes
 * how many subsections a page holds, maps page kinds to integer ids and keeps a font size shared
 * by all pages. NavItem sizes its per-subsection arrays from that count and turns image file names
 * into embedded-resource image sources. Only ImageNavUrl notifies bindings when it changes; the
 * other properties are plain storage.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SytaNor.Models
{
    public static class NavContentElements
    {
        public const int Amount = 4; //Amount of displayed Navigation Text Elements.
        public enum NavigationItems //Designated Page Content of each one.
        {
            CategoryApprenticeShips = 0,
            CategoryProjects = 1,
            CategoryServices = 2,
            /// <summary>
            /// Each single-item id is its category id plus categoryItemOffset, for example
            /// CategoryProjects 1 + 10 gives Project 11. The page ids from 20 upward stay clear of
            /// 10 to 12 only while the offset stays at 10.
            /// </summary>
            ApprenticeShip = categoryItemOffset + 0,
            Project = categoryItemOffset + 1,
            Service = categoryItemOffset + 2,
            StartPage = 20,
            NavigationLocation = 21,
            Settings = 22,
            Team = 23,
            PrivacyPolicy = 24
        };
        /// <summary>
        /// Declared as const, so the enum above can use it even though it appears later in the
        /// class.
        /// </summary>
        public const int categoryItemOffset = 10;

        public const int ContentTextFontSizeDefault = 16;
        /// <summary>
        /// Static and writable, so a change made in one place applies to every page until it is set
        /// back to ContentTextFontSizeDefault.
        /// </summary>
        public static int ContentTextFontSize = ContentTextFontSizeDefault; //Content Text of App Pages - Lets user change font-size with slider. 
    }

    public class NavItem : INotifyPropertyChanged
    {
        private string _imageNavUrl;
        public event PropertyChangedEventHandler PropertyChanged;
        public int Id { get; set; }
        public int Page { get; set; }
        public string Title { get; set; }
        public string FullTitle { get; set; }
        public string Intro { get; set; }
        public string ImageNavUrl
        {
            get => _imageNavUrl;
            set
            {
                // Returning early on an equal value keeps bindings from being notified when
                // nothing changed.
                if (_imageNavUrl == value)
                {
                    return;
                }
                _imageNavUrl = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// This array and the other per-subsection arrays, including Image, start with Amount slots
        /// that are all null.
        /// </summary>
        public string[] SubTitle { get; set; } = new string[NavContentElements.Amount];
        public string[] Content { get; set; } = new string[NavContentElements.Amount];
        public string[] ImageUrl { get; set; } = new string[NavContentElements.Amount];
        public string[] ImageDescription { get; set; } = new string[NavContentElements.Amount];
        /// <summary>
        /// Only the description properties start as empty strings. The URL properties start null,
        /// and a null URL makes ImageTop return null.
        /// </summary>
        public string ImageTopUrl { get; set; } public string ImageTopDescription { get; set; } = "";
        public string ImageBottomUrl { get; set; } public string ImageBottomDescription { get; set; } = "";

        /// <summary>
        /// Resolves an embedded resource named under SytaNor.Images, so a file such as top.png
        /// must be embedded as SytaNor.Images.top.png.
        /// </summary>
        public ImageSource ImageTop => ImageTopUrl == null ? null : ImageSource.FromResource($"SytaNor.Images.{ImageTopUrl}");
        /// <summary>
        /// Builds a new ImageSource from the current ImageBottomUrl on every read, or returns null
        /// when no name is set.
        /// </summary>
        public ImageSource ImageBottom => ImageBottomUrl == null ? null : ImageSource.FromResource($"SytaNor.Images.{ImageBottomUrl}");

        public ImageSource[] Image { get; set; } = new ImageSource[NavContentElements.Amount];

        /// <summary>
        /// The event always carries ImageNavUrl as the property name, which matches the only caller
        /// here.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageNavUrl)));
        }

    }
}
