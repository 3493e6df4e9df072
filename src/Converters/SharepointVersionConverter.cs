using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BelveNex.Plugins.SharePoint.UI.Converters
{
    [ValueConversion(typeof(int), typeof(Visibility))]
    public class SharepointVersionConverter: IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts the Web Service version from webserver to the visibility of the controle for both the Web Service version.
        /// </summary>
        /// <param name="value">web sevice version taken form the server.</param>
        /// <param name="targetType">value conversion type.</param>
        /// <param name="parameter">Extra parameter if needed</param>
        /// <param name="culture">Cultureinfo object is required</param>
        /// <returns>Visibility of controles are returned</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value must be a boxed int; any other type or null throws on the cast.
            var version = (int)value;
            switch ((string)parameter)
            {
                // Shown for any positive version, so both service versions show it while zero or
                // negative hides it.
                case "1and2":
                    if (version > 0)
                    {
                        return Visibility.Visible;
                    }
                    break;
                case "1":
                    if (version == 1)
                    {
                        return Visibility.Visible;
                    }
                    break;
                case "2":
                    if (version == 2)
                    {
                        return Visibility.Visible;
                    }
                    break;
                // An unknown or missing parameter always collapses the control.
                default:
                    return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }
        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Not supported</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
