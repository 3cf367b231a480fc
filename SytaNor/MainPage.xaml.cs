using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Xml.Linq;
using SytaNor.Models;
using SytaNor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaNor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        #region variables
        //nav item list
        ObservableCollection<NavItem> _navItems = new ObservableCollection<NavItem>();
        private string categoryClosed = "drop_down_closed.png";
        private string categoryOpened = "drop_down_opened.png";
        //categories
        private string[] categoryXmlNames = { "ApprenticeShips", "Projects", "Services" };
        private string[] categoryTitle = { "Unsere IT-Berufe", "Unsere Projekte", "Unsere Dienstleistungen" };

        private const int categoryAmount = 3;
        private bool[] toggledCategoryItem;

        private int page;
        #endregion

        public MainPage(Page page = null, int itemId = -1, int itemPage = -1)
        {
            InitializeComponent();

            //Versionnr setzen
            labelVersion.Text = "Version: " + VersionTracking.CurrentVersion;
            //Theme anhand der Smartphone einstellungen
            if (AppInfo.RequestedTheme == AppTheme.Light ||
                AppInfo.RequestedTheme == AppTheme.Unspecified)
            {
                // The resources are cleared before the theme is applied, so the light and dark
                // dictionaries never stack on top of each other.
                Application.Current.Resources.Clear();
                Application.Current.Resources.MergedDictionaries.Clear();
                ThemeManager.ChangeTheme("LightTheme");
            }
            else if (AppInfo.RequestedTheme == AppTheme.Dark )
            {
                Application.Current.Resources.Clear();
                Application.Current.Resources.MergedDictionaries.Clear();
                ThemeManager.ChangeTheme("DarkTheme");
            }
            //Nav Items erstellen
            Init_NavItems();

            listView.ItemsSource = _navItems;
            //Startseite laden
            if (page != null)
            {
                // A page passed in by the caller takes priority over itemId and itemPage.
                Detail = new NavigationPage(page);
            }
            else if (itemId >= NavContentElements.categoryItemOffset && itemId < NavContentElements.categoryItemOffset + categoryAmount && itemPage >= 0)
            {
                //set toggle true if needed
                if (!toggledCategoryItem[itemId - NavContentElements.categoryItemOffset])
                {
                    // The category must be open, or its items are not in _navItems and the search
                    // below cannot find them.
                    ToggleCategoryItems(itemId - NavContentElements.categoryItemOffset);
                }

                // id is declared outside the loop so that after the break it still holds the index
                // of the matching item.
                int id = 0;
                int itemIdCount = 0;
                for (; id < _navItems.Count; id++)
                {

                    if (_navItems[id].Id == itemId && _navItems[id].Page == itemPage)
                    {
                        // Counts every item in the same category, which ItemContentPage receives
                        // as its number of readings.
                        for (int j = 0; j < _navItems.Count; j++)
                        {
                            if (_navItems[j].Id == itemId)
                            {
                                itemIdCount++;
                            }
                        }
                        break;
                    }
                }
                //Load Content page after open item from link -> app start, or the start page if the category has no such page
                Detail = new NavigationPage(id < _navItems.Count ? new ItemContentPage(_navItems[id], itemIdCount) : (Page)new WelcomePage());
            }
            else
            {
                Detail = new NavigationPage(new WelcomePage());
            }
        }

        //Nav Items erstellen
        private void Init_NavItems()
        {
            // The toggle states must be restored first, because the category loader reads them to
            // decide which items to add.
            Init_CategoryItems();
            Load_Top_Items();
            //loading the first category because it's already loaded as an open list in the beginning
            Load_Category_Items_Of(0, 0, NavContentElements.categoryItemOffset, categoryXmlNames[0], true);
            Load_Bottom_Items();
        }

        //Item direct on top load method
        private void Load_Top_Items()
        {
            _navItems.Add(new NavItem
            {
                Id = (int)NavContentElements.NavigationItems.StartPage,
                Title = "Home",
                ImageNavUrl = "nav_home.png"
            });
        }

        //Items inside of categories load method
        private void Load_Category_Items_Of(int categoryId, int triggerId, int itemId, string categoryName, bool init = false)
        {
            string categoryImageNav;

            // The arrow image follows the saved open or closed state of this category.
            if (toggledCategoryItem[categoryId])
            {
                categoryImageNav = categoryOpened;
            }
            else
            {
                categoryImageNav = categoryClosed;
            }

            //this part gets loaded the very first time only for the first category
            if (init && categoryId == 0)
            {
                _navItems.Add(new NavItem
                {
                    Id = categoryId,
                    Title = categoryTitle[categoryId],
                    ImageNavUrl = categoryImageNav
                });
            }
            //this part if a category other than first has been toggled or a previous category has been closed but next was opened, we still load navitem title of the following categories
            else if (!toggledCategoryItem[categoryId] || categoryId > triggerId)
            {
                _navItems.Add(new NavItem
                {
                    Id = categoryId,
                    Title = categoryTitle[categoryId],
                    ImageNavUrl = categoryImageNav
                });
            }

            //just load all the other items when toggled (open/write/img etc)
            if (toggledCategoryItem[categoryId])
            {
                //load all the items in p sub-item list view
                XDocument doc;
                using (var stream = typeof(MainPage).GetTypeInfo().Assembly.GetManifestResourceStream("SytaNor.Content." + categoryName + ".xml"))
                {
                    doc = XDocument.Load(stream);
                }
                // The resource is "SytaNor.Content.<categoryName>.xml", and its root element
                // must be named after the category. If the root has another name, no items are
                // added.
                var elements = doc.Elements(categoryName).Elements();

                // Page numbers start at 1 in each category. For example, the third element in
                // Projects.xml gets Id 11 and Page 3.
                page = 0;
                foreach (var item in elements)
                {
                    _navItems.Add(new NavItem
                    {
                        Id = itemId,
                        Page = ++page,
                        Title = (item.Attribute("Title") != null) ? item.Attribute("Title").Value : null,
                        FullTitle = (item.Attribute("FullTitle") != null) ? item.Attribute("FullTitle").Value : null,
                        ImageNavUrl = (item.Element("Picture") != null) ? ((item.Element("Picture").Attribute("Nav") != null) ? item.Element("Picture").Attribute("Nav").Value : null) : null,
                        ImageTopUrl = (item.Element("Picture") != null) ? ((item.Element("Picture").Attribute("Top") != null) ? item.Element("Picture").Attribute("Top").Value : null) : null,
                        ImageBottomUrl = (item.Element("Picture") != null) ? ((item.Element("Picture").Attribute("Bottom") != null) ? item.Element("Picture").Attribute("Bottom").Value : null) : null,
                        ImageTopDescription = (item.Element("Picture") != null) ? ((item.Element("Picture").Attribute("TopDescription") != null) ? item.Element("Picture").Attribute("TopDescription").Value : "") : "",
                        ImageBottomDescription = (item.Element("Picture") != null) ? ((item.Element("Picture").Attribute("BottomDescription") != null) ? item.Element("Picture").Attribute("BottomDescription").Value : "") : "",

                        Intro = (item.Element("Intro") != null) ? item.Element("Intro").Value : null,
                    });

                    // The elements Content1 to Content4 fill slots 0 to 3 of the item's SubTitle,
                    // ImageUrl, Image, ImageDescription and Content. Missing elements leave their
                    // slot untouched.
                    for (int i = 0; i < NavContentElements.Amount; i++)
                    {
                        if (item.Element("Content" + (i + 1)) != null)
                        {
                            if (item.Element("Content" + (i + 1)).Attribute("Title") != null)
                            {
                                // The item just added is always the last one in the list, so these
                                // writes use Count - 1.
                                _navItems[_navItems.Count - 1].SubTitle[i] = item.Element("Content" + (i + 1)).Attribute("Title").Value;
                            }
                            if (item.Element("Content" + (i + 1)).Attribute("Image") != null)
                            {
                                _navItems[_navItems.Count - 1].ImageUrl[i] = item.Element("Content" + (i + 1)).Attribute("Image").Value;
                                _navItems[_navItems.Count - 1].Image[i] = ImageSource.FromResource($"SytaNor.Images.{_navItems[_navItems.Count - 1].ImageUrl[i]}");
                            }
                            if (item.Element("Content" + (i + 1)).Attribute("ImageDescription") != null)
                            {
                                _navItems[_navItems.Count - 1].ImageDescription[i] = item.Element("Content" + (i + 1)).Attribute("ImageDescription").Value;
                            }
                            _navItems[_navItems.Count - 1].Content[i] = item.Element("Content" + (i + 1)).Value;
                        }
                    }
                }
            }

            // Recurses into the next category with the next item Id (10, 11, 12), so a single call
            // fills this category and every one after it.
            if (categoryId < (categoryAmount - 1))
            {
                categoryId++;
                Load_Category_Items_Of(categoryId, triggerId, itemId + 1, categoryXmlNames[categoryId]);
            }
        }

        //Item direct on bottom load method
        private void Load_Bottom_Items()
        {
            _navItems.Add(new NavItem
            {
                Id = (int)NavContentElements.NavigationItems.NavigationLocation,
                Title = "Ihr Weg zu uns!",
                ImageNavUrl = "nav_geolocation.png"
            });

            _navItems.Add(new NavItem
            {
                Id = (int)NavContentElements.NavigationItems.Team,
                Title = "Das Projektteam",
                ImageNavUrl = "nav_team.png"
            });

            _navItems.Add(new NavItem
            {
                Id = (int)NavContentElements.NavigationItems.PrivacyPolicy,
                Title = "Datenschutz",
                ImageNavUrl = "nav_privacypolicy.png"
            });
        }

        //nav item selected, select the option wanted for the new details view
        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below fires this handler again with null, and that call
            // ends here.
            if (e.SelectedItem == null)
                return;

            var item = e.SelectedItem as NavItem;

            //Show categorized pages
            if (item.Id == (int)NavContentElements.NavigationItems.ApprenticeShip ||
                item.Id == (int)NavContentElements.NavigationItems.Project ||
                item.Id == (int)NavContentElements.NavigationItems.Service)
            {
                //getting readings amount
                int itemIdCount = 0;
                for (int i = 0; i < _navItems.Count; i++)
                {
                    if (_navItems[i].Id == item.Id)
                    {
                        itemIdCount++;
                    }
                }
                Detail = new NavigationPage(new ItemContentPage(item, itemIdCount));
            }

            switch (item.Id)
            {
                case (int)NavContentElements.NavigationItems.StartPage:
                    //Startseite
                    Detail = new NavigationPage(new WelcomePage());
                    break;

                case (int)NavContentElements.NavigationItems.NavigationLocation:
                    //Geo-Location-RALRINOR
                    Detail = new NavigationPage(new MapRoutePage(item));
                    break;

                case (int)NavContentElements.NavigationItems.Team:
                    //Team
                    Detail = new NavigationPage(new TeamPage(item));
                    break;
                case (int)NavContentElements.NavigationItems.PrivacyPolicy:
                    //Privacy Policy
                    Detail = new NavigationPage(new PrivacyPolicyPage(item));
                    break;
                default:
                    break;
            }

            // Category headers (Ids 0 to 2) keep the flyout open so the user sees the list expand
            // or collapse. Every other entry closes it.
            if (item.Id >= categoryAmount)
            {
                //close flyout menu after selection
                IsPresented = false;
            }

            //clear selected color
            listView.SelectedItem = null;

            // This is called for every selection, but it only acts on Ids 0 to 2, so selecting a
            // content or bottom item changes no category.
            ToggleCategoryItems(item.Id);
        }

        //Init toggled category item array
        private void Init_CategoryItems()
        {
            //Each category toggle starts as false
            toggledCategoryItem = new bool[categoryAmount];
            //Restore the saved toggle state, or store false if none was saved yet
            for (int i = 0; i < categoryAmount; i++)
            {
                if (Application.Current.Properties.ContainsKey("toggledCategoryItem" + i))
                {
                    // Values saved in Properties are read back as bool. This relies on
                    // SetNavItemCategoryPicture only ever storing bools under these keys.
                    toggledCategoryItem[i] = (bool)Application.Current.Properties["toggledCategoryItem" + i];
                }
                else
                {
                    // A missing key is stored as false, so every category starts closed on first
                    // launch.
                    Application.Current.Properties["toggledCategoryItem" + i] = false;
                }
            }
            Application.Current.SavePropertiesAsync();
        }

        //Toggles the items under a specific parent category item
        private void ToggleCategoryItems(int selectedId)
        {
            //check if category is selected
            if (selectedId >= 0 && selectedId < categoryAmount)
            {
                //open category if closed
                if (!toggledCategoryItem[selectedId])
                {
                    toggledCategoryItem[selectedId] = true;

                    // saveIndex + 1 is the index of the selected header, so the header is kept and
                    // everything after it is removed.
                    int saveIndex = 0;
                    for (int i = 0; i < _navItems.Count; i++)
                    {
                        if (_navItems[i].Id == selectedId)
                        {
                            saveIndex = i - 1;
                            break;
                        }
                    }

                    // Counting down keeps the indexes still to be visited valid while items are
                    // removed.
                    for (int i = _navItems.Count - 1; i > saveIndex + 1; i--)
                    {
                        _navItems.RemoveAt(i);
                    }

                    //Update the list of NavItem's again (with the additional sub lists)
                    Load_Category_Items_Of(selectedId, selectedId, selectedId + NavContentElements.categoryItemOffset, categoryXmlNames[selectedId]);
                    //Updating First and Last Items again
                    Load_Bottom_Items();
                }
                //close category if open
                else if (toggledCategoryItem[selectedId])
                {
                    toggledCategoryItem[selectedId] = false;

                    // Only the category's items (Id + 10) are removed. Its header keeps Id
                    // selectedId and stays, and the later categories and bottom items keep their
                    // positions.
                    RemoveNavItems(selectedId + NavContentElements.categoryItemOffset);
                }
                //switch arrow picture up or down according to open or close
                SetNavItemCategoryPicture(selectedId, toggledCategoryItem[selectedId]);

            }
        }

        //Sets the arrow picture of a category accordingly
        private void SetNavItemCategoryPicture(int itemIndex, bool toggle)
        {
            string img;
            if (toggle)
            {
                img = categoryOpened;
            }
            else
            {
                img = categoryClosed;
            }
            // Only the first entry with this Id is changed. Headers have unique Ids from 0 to 2,
            // so this is the category header.
            for (int i = 0; i < _navItems.Count; i++)
            {
                if (_navItems[i].Id == itemIndex)
                {
                    _navItems[i].ImageNavUrl = img;
                    break;
                }
            }
            //save also when restarting - property dictionary gets saved system side
            Application.Current.Properties["toggledCategoryItem" + itemIndex] = toggle;
        }

        //Removes a category (and all of its childs with it)
        private void RemoveNavItems(int itemIndex)
        {
            // Iterating backwards keeps RemoveAt from skipping the element that moves into the
            // freed index.
            for (int i = _navItems.Count - 1; i >= 0; i--)
            {
                if (_navItems[i].Id == itemIndex)
                {
                    _navItems.RemoveAt(i);
                }
            }
        }

        //Go to contact page
        private void Button_Clicked_Contact(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new ContactPage());
            // Closes the flyout so the contact page is visible straight away.
            IsPresented = false;
        }
    }
}
