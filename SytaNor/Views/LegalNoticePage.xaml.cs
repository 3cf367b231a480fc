/*
 * Code-behind for a page of a title and four heading and body label pairs, whose text a pinch
 * gesture grows or shrinks. Each step moves every label and the shared
 * NavContentElements.ContentTextFontSize counter by one point, so the counter sets the limits for
 * all of them. The counter goes back to its default when the page disappears.
 */
using SytaNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LegalNoticePage : ContentPage
    {
        public LegalNoticePage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            // Only the shared counter is restored here; the labels' own FontSize values are left
            // as they are.
            NavContentElements.ContentTextFontSize = NavContentElements.ContentTextFontSizeDefault;
        }

        private void PinchGestureRecognizer_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Started and Completed updates are ignored, so only in-progress pinches resize text.
            if (e.Status == GestureStatus.Running)
            {
                // Each Running update moves sizes by exactly one point, however large the scale
                // is; a scale of exactly 1 counts as growing.
                if (e.Scale >= 1)
                {
                    // The cap applies to the counter, not to the labels: at 29 one more step
                    // reaches 30, and further spreads change nothing.
                    if (NavContentElements.ContentTextFontSize < 30)
                    {
                        NavContentElements.ContentTextFontSize += 1;
                        pageTitle.FontSize += 1;

                        titleText.FontSize += 1;
                        contentText.FontSize += 1;
                        titleText2.FontSize += 1;
                        contentText2.FontSize += 1;
                        titleText3.FontSize += 1;
                        contentText3.FontSize += 1;
                        titleText4.FontSize += 1;
                        contentText4.FontSize += 1;
                    }
                }
                else
                {

                    if (e.Scale < 1)
                    {
                        // The floor is 14, so the counter stays within 14 to 30 and the labels
                        // move together with it.
                        if (NavContentElements.ContentTextFontSize > 14)
                        {
                            NavContentElements.ContentTextFontSize -= 1;
                            pageTitle.FontSize -= 1;

                            titleText.FontSize -= 1;
                            contentText.FontSize -= 1;
                            titleText2.FontSize -= 1;
                            contentText2.FontSize -= 1;
                            titleText3.FontSize -= 1;
                            contentText3.FontSize -= 1;
                            titleText4.FontSize -= 1;
                            contentText4.FontSize -= 1;
                        }
                    }
                }
            }
        }
    }
}
