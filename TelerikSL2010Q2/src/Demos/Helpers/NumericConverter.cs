/*
 * Turns a BigClass row into a true/false flag that the conditional selectors compare against their
 * rule values. Any other input yields null.
 */
using System;
using System.Windows.Data;

namespace TelerikSL2010Q2.Demos.Helpers
{
    public class NumericConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BigClass ourItem = value as BigClass;
            if (ourItem != null)
            {
                // A bigint of 504 gives true, and 500 gives false.
                return ourItem.bigint > 500;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
