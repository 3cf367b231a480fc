/*
 * Holds a row of four navigation-mode icons and marks one as selected. Each click handler passes a
 * fixed index from 0 to 3 to one helper, which gives the chosen icon the "navigationIconSet" style
 * and the other three the "navigationIcons" style. The styles themselves are the only record of
 * the selection.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationIconsView : ContentView
    {
        public NavigationIconsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every call restyles all four icons, so the previous selection is cleared without being
        /// tracked. An index outside 0–3 leaves all four unselected.
        /// </summary>
        private void ChangeNavigationSelected(int index)
        {
            navIconNone.Style = (Style)Application.Current.Resources[index == 0 ? "navigationIconSet" : "navigationIcons"];
            navIconWalking.Style = (Style)Application.Current.Resources[index == 1 ? "navigationIconSet" : "navigationIcons"];
            navIconBicycle.Style = (Style)Application.Current.Resources[index == 2 ? "navigationIconSet" : "navigationIcons"];
            navIconCarPT.Style = (Style)Application.Current.Resources[index == 3 ? "navigationIconSet" : "navigationIcons"];
        }

        private void ImageButton_Navigation_None_Clicked(object sender, EventArgs e)
        {
            ChangeNavigationSelected(0);
        }

        private void ImageButton_Navigation_Walking_Clicked(object sender, EventArgs e)
        {
            ChangeNavigationSelected(1);
        }

        private void ImageButton_Navigation_Bicycle_Clicked(object sender, EventArgs e)
        {
            ChangeNavigationSelected(2);
        }

        /// <summary>
        /// Car and public transport share one icon, at index 3.
        /// </summary>
        private void ImageButton_Navigation_Car_Or_Public_Transportation_Clicked(object sender, EventArgs e)
        {
            ChangeNavigationSelected(3);
        }
    }
}
