/*
 * A Xamarin.Forms page shows the NavItem it is given through binding. A pinch gesture resizes its
 * four labels one point at a time, kept in step with NavContentElements.ContentTextFontSize, and
 * that value returns to its default when the page disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SytaNor.Models;


namespace SytaNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TeamPage : ContentPage
	{
     
        public TeamPage (NavItem content)
		{
            // A null NavItem is rejected before the page is built or bound.
            if (content == null)
            {
                throw new ArgumentNullException();
            }
    
            InitializeComponent();
            this.BindingContext = content;
        
		}


        protected override void OnDisappearing()
        {
            // Restoring the default here stops this page's pinched size from carrying past it.
            NavContentElements.ContentTextFontSize = NavContentElements.ContentTextFontSizeDefault;
        }

        
        void PinchGestureRecognizer_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Running)
            {
                // Each Running update moves one point: spreading grows text up to 30, pinching
                // shrinks it down to 14; at 30 further spreading changes nothing.
                if (e.Scale >= 1)
                {
                    if (NavContentElements.ContentTextFontSize < 30)
                    {
                        NavContentElements.ContentTextFontSize += 1;
                        labelTitle.FontSize += 1;
                        labelIdeaConcept.FontSize += 1;
                        labelInstructor.FontSize += 1;
                        labelDeveloper.FontSize += 1;
                    }
                }
                else if (NavContentElements.ContentTextFontSize > 14)
                {
                    NavContentElements.ContentTextFontSize -= 1;
                    labelTitle.FontSize -= 1;
                    labelIdeaConcept.FontSize -= 1;
                    labelInstructor.FontSize -= 1;
                    labelDeveloper.FontSize -= 1;
                }
            }
        }
    }
}
