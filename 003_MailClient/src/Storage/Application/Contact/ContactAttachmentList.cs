using System.Collections;
using MailClient.Attachments;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The attachments of a contact as a list of <see cref="IAttachment"/>, read and written straight through to the
/// contact's own attachment list (entries that are not attachments are passed over).
/// </summary>
public class ContactAttachmentList(List<object> inner) : IList<IAttachment>
{
	public IAttachment this[int index]
	{
		get => inner.OfType<IAttachment>().ElementAt(index);
		set => inner[inner.IndexOf(this[index])] = value;
	}

	public int Count => inner.OfType<IAttachment>().Count();

	public bool IsReadOnly => false;

	public void Add(IAttachment item) => inner.Add(item);

	public void Clear() => inner.RemoveAll(o => o is IAttachment);

	public bool Contains(IAttachment item) => inner.Contains(item);

	public void CopyTo(IAttachment[] array, int arrayIndex) => inner.OfType<IAttachment>().ToList().CopyTo(array, arrayIndex);

	public IEnumerator<IAttachment> GetEnumerator() => inner.OfType<IAttachment>().GetEnumerator();

	public int IndexOf(IAttachment item) => inner.OfType<IAttachment>().ToList().IndexOf(item);

	public void Insert(int index, IAttachment item)
	{
		if (index >= Count)
			inner.Add(item);
		else
			inner.Insert(inner.IndexOf(this[index]), item);
	}

	public bool Remove(IAttachment item) => inner.Remove(item);

	public void RemoveAt(int index) => inner.Remove(this[index]);

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
