using System.Collections;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// One item given where a list of items is taken.
/// </summary>
public sealed class MailTypeWrapper<T> : IEnumerable<T>
{
	private readonly T item;

	public MailTypeWrapper(T item)
	{
		this.item = item;
	}

	public IEnumerator<T> GetEnumerator()
	{
		yield return item;
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
