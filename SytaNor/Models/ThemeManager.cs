/*
 * Replaces the app's resources with a style class found by name in the Styles namespace of the
 * assembly that contains MainPage.
 */
using System;
using Xamarin.Forms;

namespace SytaNor.Models
{
    public class ThemeManager
    {
        public static void ChangeTheme(string themeName)
        {
            Application.Current.Resources.Clear();
            Application.Current.Resources.MergedDictionaries.Clear();
            Type type = Type.GetType(typeof(MainPage).Assembly.GetName().Name + ".Styles." + themeName);
            Application.Current.Resources.MergedWith = type;
        }
    }
}
