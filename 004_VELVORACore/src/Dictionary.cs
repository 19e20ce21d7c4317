using System.Collections.Generic;

/// <summary>
/// Lookups on dictionaries that the framework lacks.
/// </summary>
public static class Dictionary
{
    /// <summary>
    /// The key of the first entry that holds the value (a reverse lookup); false when no entry holds it.
    /// </summary>
    public static bool TryGetKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value, out TKey key)
    {
        foreach (var entry in dictionary)
        {
            if (EqualityComparer<TValue>.Default.Equals(entry.Value, value))
            {
                key = entry.Key;
                return true;
            }
        }
        key = default;
        return false;
    }
}
