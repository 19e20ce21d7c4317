/*
 * Keeps a short most-recent-last history of values per string key, dropping the oldest entries
 * once a key's list reaches the size limit. Blank values, and ComboItems without a Wert or Name,
 * are never added or returned. Adding a value first removes any equal entry, so each value appears
 * once and moves to the end. Every change raises HistorieChanged with the affected key.
 */
using System;
using System.Collections;
using System.Linq;
using static VELVORA.Core.Forms.Controls.BaseComboBox;

namespace VELVORA.Core.Forms.Components;

[Serializable]
public class HistoryManager
{
    private readonly SortedList history = [];
    /// <summary>
    /// Static, so the limit is shared by every instance, while the setter trims only the lists of
    /// the instance it is called on.
    /// </summary>
    [NonSerialized] private static int historySize = 5;

    [field: NonSerialized]
    public event Action<string> HistorieChanged;

    public int HistorySize
    {
        get => historySize;
        set
        {
            // Negative sizes are flipped, so -3 becomes 3 and a list of 5 loses its 2 oldest
            // entries.
            value = Math.Abs(value);
            foreach (var arrayList in history.GetValueList().Cast<ArrayList>())
            {
                // Remove ALL entries that exceed new size:
                var removeCount = arrayList.Count - value;
                if (removeCount > 0)
                    arrayList.RemoveRange(0, removeCount);
            }

            historySize = value;
        }
    }

    public void Add(string klasse, object item)
    {
        if (string.IsNullOrWhiteSpace(klasse)) return;
        if (!ExistsValue(item)) return;

        var arrayList = history[klasse] as ArrayList;
        if (arrayList == null)
        {
            arrayList = new ArrayList(historySize);
            history.Add(klasse, arrayList);
        }

        Remove(klasse, item);
        // Removes from the front until there is room, so with size 5 the list [a,b,c,d,e] plus f
        // becomes [b,c,d,e,f]; with size 0 the list is emptied and holds only the new item.
        while (arrayList.Count > 0 && arrayList.Count >= historySize)
            arrayList.RemoveAt(0);


        arrayList.Add(item);
        HistorieChanged?.Invoke(klasse);
    }

    public void Remove(string klasse, object item)
    {
        if (history[klasse] is not ArrayList arrayList)
            return;

        arrayList.Remove(item);

        for (var i = 0; i < arrayList.Count; i++)
        {
            // Also drops ComboItems whose Wert text matches the item's Wert text, or the item's
            // own text when it has no Wert; i-- keeps the index on the element that slid into
            // place.
            if (arrayList[i] is ComboItem cItem &&
                cItem.Wert?.ToString() == ((item as ComboItem)?.Wert ?? item).ToString())
                arrayList.RemoveAt(i--);
        }

        HistorieChanged?.Invoke(klasse);
    }

    public object GetLast(string klasse)
    {
        var arrayList = history[klasse] as ArrayList;
        return GetLastOf(arrayList);
    }

    private object GetLastOf(ArrayList arrayList)
    {
        if (arrayList == null) return null;
        if (arrayList.Count == 0) return null;

        // Returns the newest entry that still passes ExistsValue, or null if none does.
        return arrayList.Cast<object>().LastOrDefault(ExistsValue);
    }

    private bool ExistsValue(object x)
    {
        if (x == null || string.IsNullOrWhiteSpace(x.ToString()))
            return false;

        if (x is ComboItem cmbItem)
            return !string.IsNullOrWhiteSpace(cmbItem.Wert?.ToString()) &&
                   !string.IsNullOrWhiteSpace(cmbItem.Name);

        return true;
    }

    public object[] GetAll(string klasse)
    {
        var arrayList = history[klasse] as ArrayList;
        // Returns null, not an empty array, for a key that has never been added.
        return arrayList?.Cast<object>().Where(ExistsValue).ToArray();
    }

    public void Clear(string klasse)
    {
        var arrayList = history[klasse] as ArrayList;
        arrayList?.Clear();
        HistorieChanged?.Invoke(klasse);
    }
}
