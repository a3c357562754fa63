/*
 * Formats a parameter's value text for display with Preferences.ValuePrecision decimals, in the
 * culture the parameter is shown in. The values are the value text, its text type and the culture;
 * text that is not a number is shown as it is.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyraRel.SharedLib.Dtm.Gui.Converter
{
    public class PrecisionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var text = values[0] as string;
            var valueCulture = values[2] as CultureInfo ?? culture;
            double number;
            if (double.TryParse(text, NumberStyles.Float, valueCulture, out number))
            {
                return number.ToString("F" + Preferences.ValuePrecision, valueCulture);
            }
            return text;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
