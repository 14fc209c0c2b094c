using System;
using System.Globalization;
using System.Windows.Data;

namespace SyleVia.Zoom
{
    public class DateToShortDateStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws if value is not a DateTime; the output format follows the current thread
            // culture, not the culture argument.
            return ((DateTime)value).ToShortDateString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime returnDate;
            // Text that cannot be parsed gives no value, so the binding reports a conversion
            // error and leaves the source unchanged.
            if (!DateTime.TryParse((string)value, out returnDate))
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
            return returnDate;
        }
    }
}
