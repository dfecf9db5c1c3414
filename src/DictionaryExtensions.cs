using System.Collections.Generic;

public static class DictionaryExtensions
{
    /// <summary>
    /// The value of key, or def when the dictionary does not hold it.
    /// </summary>
    public static TValue Value<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue def)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : def;
    }
}
