/*
 * Two one-way WPF binding converters for the device screens. The multi-value converter takes a
 * command name and an error description, and for a device-reported error it reads the numeric code
 * from the description's second line. It returns the translated text for that code with the code
 * appended, and passes any other description through unchanged. The single-value converter maps a
 * boolean to a pack URI for the done or problem image. Both throw from ConvertBack.
 */
using System;
using CyraRel.HartUniversal.Dtm.Commands;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyraRel.HartDevice.Dtm.Gui.Converters
{
    public class ReplaceErrorDescriptionConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or unset description, such as before the binding resolves, gives null so the
            // target shows nothing.
            if (values[1] == null || values[1] == DependencyProperty.UnsetValue)
            {
                return null;
            }

            var globalCommand = values[0] as string;
            var description = values[1] as string;

            // The parse expects at least two lines split on CRLF, with the code as the fourth
            // space-separated word of the second line. For example, a second line "a b c 5" gives
            // code 5.
            if (description.StartsWith("Device reported"))
            {
                var descriptionLines = description.Split(new[] { "\r\n" }, StringSplitOptions.None);

                // The word must parse as a 16-bit integer, or Convert.ToInt16 throws.
                int? code = System.Convert.ToInt16(descriptionLines[1].Split(' ')[3]);

                // For code 5 this returns the translated text followed by "  (Code: 5)".
                return globalCommand.GetTranlatatedTextForResponseCode(code) + $"  (Code: {code})";
            }

            return description;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion Implementation of IMultiValueConverter
    }

    public class DoneProblemImageConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast needs a boxed bool. True selects Done.png and false selects Problem.png.
            if ((bool)value) return "pack://application:,,,/CyraRel.HartDevice.Dtm.Gui;component/Images/Done.png";
            return "pack://application:,,,/CyraRel.HartDevice.Dtm.Gui;component/Images/Problem.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion Implementation of IValueConverter
    }
}
