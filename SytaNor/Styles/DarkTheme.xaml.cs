/*
 * Resource dictionary compiled from XAML and filled with its markup-defined resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaNor.Styles
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class DarkTheme : ResourceDictionary
  {
    /// <summary>
    /// Without InitializeComponent the dictionary stays empty.
    /// </summary>
    public DarkTheme() => this.InitializeComponent();
  }
}
