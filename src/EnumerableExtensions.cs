using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Parsing and formatting helpers shared by the views and the scanners.
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// The first count items.
    /// </summary>
    public static IEnumerable<T> TakeFirst<T>(this IEnumerable<T> items, int count)
    {
        return items.Take(count);
    }

    /// <summary>
    /// Reads a date and time written by ToDateTimeString; DateTime.MinValue when the text is not one.
    /// </summary>
    public static DateTime ParseDateTime(string text)
    {
        DateTime value;
        return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
    }

    public static string ToDateTimeString(DateTime value)
    {
        return value.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// How many times the character stands in the text.
    /// </summary>
    public static int Count(string text, char character)
    {
        return text.Count(c => c == character);
    }

    /// <summary>
    /// The MD5 of the text's UTF-8 bytes, as lower-case hex.
    /// </summary>
    public static string GetGeneratedMd5OfItem(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }
    }

    public static T ParseEnum<T>(string text) where T : struct
    {
        return (T)Enum.Parse(typeof(T), text, true);
    }
}
