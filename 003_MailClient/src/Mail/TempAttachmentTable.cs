namespace MailClient.Mail;

/// <summary>Which attachments of the messages being written are opened from temporary files.</summary>
public static class TempAttachmentTable
{
	private static readonly Dictionary<Attachment, TempAttachmentData> table = new();

	public static void Add(Attachment attachment, TempAttachmentData data)
	{
		lock (table)
			table[attachment] = data;
	}

	public static bool Contains(Attachment attachment)
	{
		lock (table)
			return table.ContainsKey(attachment);
	}

	/// <exception cref="KeyNotFoundException">The attachment has no temporary file.</exception>
	public static TempAttachmentData Get(Attachment attachment)
	{
		lock (table)
			return table[attachment];
	}

	public static bool TryGetValue(Attachment attachment, out TempAttachmentData data)
	{
		lock (table)
			return table.TryGetValue(attachment, out data);
	}

	public static bool Remove(Attachment attachment)
	{
		lock (table)
			return table.Remove(attachment);
	}
}
