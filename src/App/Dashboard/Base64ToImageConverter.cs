/*
 * Binding converter that decodes a base64 string into a BitmapImage read from an in-memory stream.
 * Anything that is not a string gives null. Any decoding or image failure is swallowed, so the
 * binding also gets null. ConvertBack is a stub that returns null.
 */
namespace App.Dashboard
{
    public sealed class Base64ToImageConverter : System.Windows.Data.IValueConverter
    {
        public Base64ToImageConverter()
        {
            return;
        }
        public System.Object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string text;
            System.Windows.Media.Imaging.BitmapImage image;
            try
            {
                text = (value as string);
                if (text == null)
                {
                    return null;
                }

                image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                // FromBase64String throws on malformed text such as "abc", and EndInit throws on
                // bytes that are not an image; the empty catch turns either case into a null
                // result.
                image.StreamSource = new System.IO.MemoryStream(System.Convert.FromBase64String(text));
                image.EndInit();
                return image;
            }
            catch (System.Exception)
            {
            }

            return null;
        }
        public System.Object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
