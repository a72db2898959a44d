/*
 * Presents a list of SortKey values as a read-only IList<object> holding each key's Keys[0]. Each
 * read goes through to the inner list at the time of the call, so changes there show up at once.
 * Every mutating member throws NotSupportedException.
 */
using MailClient.Storage;
using System.Collections;

namespace MailClient.UI;

/// <summary>
/// Makes <see cref="SortKey"/> list called <see cref="SortKey.Keys"/>[0] and makes it look like objects list.
/// </summary>
class SortKeyToGroupKeyListAdaptor(IList<SortKey> innerList) : IList<object>
{
    public object this[int index] { get => innerList[index].Keys[0]; set => throw new NotSupportedException(); }
    public int Count => innerList.Count;
    public bool IsReadOnly => true;

    public IEnumerator<object> GetEnumerator()
    {
        foreach (SortKey key in innerList)
        {
            yield return key.Keys[0];
        }
    }

    public void Add(object item) => throw new NotSupportedException();
    public void Clear() => throw new NotSupportedException();
    /// <summary>
    /// A linear scan through IndexOf.
    /// </summary>
    public bool Contains(object item) => IndexOf(item) >= 0;

    public void CopyTo(object[] array, int arrayIndex)
    {
        if (array == null) throw new ArgumentNullException();
        if (arrayIndex < 0) throw new ArgumentOutOfRangeException(nameof(arrayIndex));
        // For example, an array of length 5 with arrayIndex 3 and Count 3 needs slots up to 5, so
        // 3 + 3 > 5 throws.
        if (arrayIndex + Count > array.Length) throw new ArgumentException();

        for (int i = 0; i < Count; i++)
        {
            array[arrayIndex + i] = this[i];
        }
    }

    public int IndexOf(object item)
    {
        for (int i = 0; i < Count; i++)
        {
            // The static object.Equals accepts null on either side. The first matching position is
            // returned.
            if (Equals(this[i], item))
                return i;
        }
        return -1;
    }

    public void Insert(int index, object item) => throw new NotSupportedException();
    public bool Remove(object item) => throw new NotSupportedException();
    public void RemoveAt(int index) => throw new NotSupportedException();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
