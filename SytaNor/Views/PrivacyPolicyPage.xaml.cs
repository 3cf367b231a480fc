/*
 * Shows a page whose bindings read the given NavItem, and lets a pinch gesture enlarge or shrink
 * every listed label one point at a time. A shared static counter in NavContentElements tracks the
 * size step by step, moving between 14 and 30 in step with the labels. When the page disappears,
 * that shared counter goes back to its default, but labels already on this page keep their
 * adjusted sizes.
 */
namespace SytaNor.Views {
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyPage : Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// InitializeComponent runs before the BindingContext is set, so the named XAML elements
        /// exist before the bindings read the content.
        /// </summary>
        public PrivacyPolicyPage(SytaNor.Models.NavItem content) {
            if (content == null) {
                throw new System.ArgumentNullException();
            }
            this.InitializeComponent();
            this.BindingContext = content;
        }
        
        /// <summary>
        /// Only the shared counter is reset here; nothing on this page touches the label sizes
        /// again until the next pinch.
        /// </summary>
        protected override void OnDisappearing() {
            SytaNor.Models.NavContentElements.ContentTextFontSize = SytaNor.Models.NavContentElements.ContentTextFontSizeDefault;
        }
        
        /// <summary>
        /// Each Running update shifts sizes by exactly one point, whatever the pinch scale, so one
        /// long pinch can step many times. The static counter is the only bound: from 29, one
        /// spreading update reaches 30 and later ones are ignored.
        /// </summary>
        private void PinchGestureRecognizer_PinchUpdated(object sender, Xamarin.Forms.PinchGestureUpdatedEventArgs e) {
            if (e.Status == Xamarin.Forms.GestureStatus.Running) {
                // A scale of exactly 1 counts as spreading and still grows the text.
                if (e.Scale >= 1) {
                    if (SytaNor.Models.NavContentElements.ContentTextFontSize < 30) {
                        SytaNor.Models.NavContentElements.ContentTextFontSize = SytaNor.Models.NavContentElements.ContentTextFontSize + 1;
                        // Every label moves by the same point as the counter, so sizes set in XAML
                        // keep their differences from one another, and the counter never differs
                        // from its starting value by more than the labels have moved.
                        this.pageTitle.FontSize = this.pageTitle.FontSize + 1;
                        this.titleText.FontSize = this.titleText.FontSize + 1;
                        this.contentText.FontSize = this.contentText.FontSize + 1;
                        this.titleText2.FontSize = this.titleText2.FontSize + 1;
                        this.contentText2.FontSize = this.contentText2.FontSize + 1;
                        this.titleText3.FontSize = this.titleText3.FontSize + 1;
                        this.contentText3.FontSize = this.contentText3.FontSize + 1;
                        this.titleText4.FontSize = this.titleText4.FontSize + 1;
                        this.contentText4.FontSize = this.contentText4.FontSize + 1;
                        this.contentText5.FontSize = this.contentText5.FontSize + 1;
                        this.contentText6.FontSize = this.contentText6.FontSize + 1;
                        this.titleText7.FontSize = this.titleText7.FontSize + 1;
                        this.contentText7.FontSize = this.contentText7.FontSize + 1;
                        this.titleText8.FontSize = this.titleText8.FontSize + 1;
                        this.contentText8.FontSize = this.contentText8.FontSize + 1;
                        this.titleText9.FontSize = this.titleText9.FontSize + 1;
                        this.contentText9.FontSize = this.contentText9.FontSize + 1;
                        this.titleText10.FontSize = this.titleText10.FontSize + 1;
                        this.contentText10.FontSize = this.contentText10.FontSize + 1;
                    }
                }
                else {
                    // Within this branch the scale is already below 1. From 15, one shrinking
                    // update reaches 14 and further pinching in does nothing.
                    if (e.Scale < 1 && SytaNor.Models.NavContentElements.ContentTextFontSize > 14) {
                        SytaNor.Models.NavContentElements.ContentTextFontSize = SytaNor.Models.NavContentElements.ContentTextFontSize - 1;
                        this.pageTitle.FontSize = this.pageTitle.FontSize - 1;
                        this.titleText.FontSize = this.titleText.FontSize - 1;
                        this.contentText.FontSize = this.contentText.FontSize - 1;
                        this.titleText2.FontSize = this.titleText2.FontSize - 1;
                        this.contentText2.FontSize = this.contentText2.FontSize - 1;
                        this.titleText3.FontSize = this.titleText3.FontSize - 1;
                        this.contentText3.FontSize = this.contentText3.FontSize - 1;
                        this.titleText4.FontSize = this.titleText4.FontSize - 1;
                        this.contentText4.FontSize = this.contentText4.FontSize - 1;
                        this.contentText5.FontSize = this.contentText5.FontSize - 1;
                        this.contentText6.FontSize = this.contentText6.FontSize - 1;
                        this.titleText7.FontSize = this.titleText7.FontSize - 1;
                        this.contentText7.FontSize = this.contentText7.FontSize - 1;
                        this.titleText8.FontSize = this.titleText8.FontSize - 1;
                        this.contentText8.FontSize = this.contentText8.FontSize - 1;
                        this.titleText9.FontSize = this.titleText9.FontSize - 1;
                        this.contentText9.FontSize = this.contentText9.FontSize - 1;
                        this.titleText10.FontSize = this.titleText10.FontSize - 1;
                        this.contentText10.FontSize = this.contentText10.FontSize - 1;
                    }
                }
            }
        }
    }
}
