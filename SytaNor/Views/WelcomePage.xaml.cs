/*
 * Shows a text page whose body label collapses to a fixed length with a trailing " [...]" marker
 * and expands again on tap, while pinching grows or shrinks the title, body and caption fonts. The
 * constructor stores the label's full text once, and each tap reruns the same toggle against it.
 * Pinch steps also move the shared NavContentElements.ContentTextFontSize, which is reset when the
 * page leaves view.
 */
using SytaNor.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
        /// <summary>
        /// Body text as first set on the label; the only source used to restore the expanded text.
        /// </summary>
        private string fullText;

        /// <summary>
        /// Characters kept when collapsed; texts of this length or shorter get no toggle.
        /// </summary>
        private int shortenTextAt = 101;

        public WelcomePage()
        {
            InitializeComponent();
     
            fullText = lblContent.Text;
            CheckAccordionString();         
        }

        protected override void OnDisappearing()
        {
            // Restores the shared size so the next page starts unzoomed; this page's labels keep
            // their current sizes.
            NavContentElements.ContentTextFontSize = NavContentElements.ContentTextFontSizeDefault;
        }

        private void CheckAccordionString()
        {
            if (fullText.Length > shortenTextAt)
            {
                if (lblContent.Text.Length > shortenTextAt || lblContent.Text.Length < fullText.Length)   
                {
                    // Cuts to the limit and appends the marker, so a 150-character text becomes
                    // 101 characters plus " [...]".
                    lblContent.Text = lblContent.Text.Substring(0, shortenTextAt).Insert(shortenTextAt, " [...]");
                }                    

                // The caption alone holds the state: a match means the text was expanded, so it
                // stays cut.
                if (lblReadMore.Text == "Weniger Anzeigen...")
                {
                    lblReadMore.Text = "Mehr Anzeigen...";
                    return;
                }
                else
                {
                    lblContent.Text = fullText;
                    lblReadMore.Text = "Weniger Anzeigen...";
                    return;
                }               
            }
            else
            {
                lblReadMore.IsVisible = false;
            }
        }

        private void PinchGestureRecognizer_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Only Running updates count: Started and Completed carry a scale of 1, which would
            // count as a zoom in. Each Running update changes the size by one point.
            if (e.Status != GestureStatus.Running)
            {
                return;
            }
            // The shared size bounds the zoom to 14 through 30, so the labels stop changing at
            // either end.
            if (e.Scale >= 1)
            {
                if (NavContentElements.ContentTextFontSize < 30)
                {
                    NavContentElements.ContentTextFontSize += 1;
                    lblTitle.FontSize += 1;
                    lblContent.FontSize += 1;
                    lblReadMore.FontSize += 1;
                }
                   

            }
            else
            {
                if (e.Scale < 1 && NavContentElements.ContentTextFontSize > 14)
                {
                    NavContentElements.ContentTextFontSize -= 1;
                    lblTitle.FontSize -= 1;
                    lblContent.FontSize -= 1;
                    lblReadMore.FontSize -= 1;
                }

            }         
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            CheckAccordionString();
        }
    }
}
