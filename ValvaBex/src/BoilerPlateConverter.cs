namespace ValvaBex
{
    using System;
    using System.Globalization;
    using Xamarin.Forms;

    /// <summary>
    /// A value converter made of two typed functions: convert for source to target, convertBack
    /// for target to source.
    /// </summary>
    public class BoilerPlateConverter<TSource, TTarget> : IValueConverter
    {
        private readonly Func<TSource, TTarget> convert;
        private readonly Func<TTarget, TSource> convertBack;

        public BoilerPlateConverter(Func<TSource, TTarget> convert, Func<TTarget, TSource> convertBack)
        {
            this.convert = convert;
            this.convertBack = convertBack;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.convert((TSource)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.convertBack == null ? Binding.DoNothing : this.convertBack((TTarget)value);
        }
    }
}
