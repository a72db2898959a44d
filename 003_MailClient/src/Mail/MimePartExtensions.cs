namespace MailClient.Mail;

public static class MimePartExtensions
{
	/// <summary>
	/// Calls <paramref name="visit"/> for every attachment and linked resource of the structure, with
	/// its path (below <paramref name="path"/>), the part, <paramref name="root"/> and whether it is a
	/// linked resource.
	/// </summary>
	public static void TraverseAttachments(this IMimePart mimePart, string root, string path, Action<string, IMimePart, string, bool> visit)
	{
		var view = new MailView(mimePart);
		int index = 0;
		foreach (var attachment in view.Attachments.OfType<MimePartAttachment>())
			visit(path + "/" + index++, attachment.MimePart, root, false);
		foreach (var resource in view.LinkedResources.OfType<MimePartAttachment>())
			visit(path + "/" + index++, resource.MimePart, root, true);
	}
}
