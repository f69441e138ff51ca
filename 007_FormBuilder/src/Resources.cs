using System.Drawing;
using System.Globalization;
using System.Resources;

namespace FormBuilder
{
    /// <summary>
    /// The library's texts and images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static readonly ResourceManager resourceManager = new ResourceManager("FormBuilder.Resources", typeof(Resources).Assembly);

        internal static string date_custom_long_format
        {
            get { return resourceManager.GetString("date_custom_long_format", CultureInfo.CurrentUICulture); }
        }

        internal static Icon loadPicture
        {
            get { return (Icon)resourceManager.GetObject("loadPicture", CultureInfo.CurrentUICulture); }
        }

        internal static string message_error_print
        {
            get { return resourceManager.GetString("message_error_print", CultureInfo.CurrentUICulture); }
        }

        internal static string MessageBox_Error
        {
            get { return resourceManager.GetString("MessageBox_Error", CultureInfo.CurrentUICulture); }
        }
    }
}
