using System.Text;
using System.Windows.Forms;
using MailClient.Attachments;

namespace MailClient.UI.DataObjects;

/// <summary>
/// Drag-and-drop and clipboard data for attachments of items other than mails (events, tasks,
/// contacts, notes, chats): the attachments themselves for this program, virtual files for
/// other programs and their names as text.
/// </summary>
public class AttachmentDataObject : BaseDataObject
{
	private const string AttachmentItemsFormat = "AttachmentItems";

	private AttachmentDataObject(IEnumerable<IAttachment> items)
	{
		var list = items.ToList();
		var descriptors = GetFileDescriptors(list);
		if (descriptors.Count > 0)
			SetData(descriptors.ToArray<IFileDescriptor>());

		SetData(AttachmentItemsFormat, list);

		var text = new StringBuilder();
		foreach (var item in list)
			text.AppendLine(item.Filename);
		SetText(text.ToString());
	}

	public static AttachmentDataObject Create(IEnumerable<IAttachment> items)
	{
		return new AttachmentDataObject(items);
	}

	/// <summary>
	/// True when the data carries attachments from this program.
	/// </summary>
	public static bool IsAttachmentDataObject(IDataObject dataObject)
	{
		return dataObject != null && dataObject.GetDataPresent(AttachmentItemsFormat);
	}

	/// <summary>
	/// The attachments the data carries.
	/// </summary>
	public static IEnumerable<IAttachment> GetAttachments(IDataObject dataObject)
	{
		if (dataObject?.GetData(AttachmentItemsFormat) is List<IAttachment> data)
			return data;
		return Enumerable.Empty<IAttachment>();
	}

	/// <summary>
	/// Virtual files with the names and contents of the attachments.
	/// </summary>
	public static List<FileDescriptor> GetFileDescriptors(IEnumerable<IAttachment> items)
	{
		var list = new List<FileDescriptor>();
		foreach (var item in items)
		{
			var attachment = item;
			list.Add(new FileDescriptor
			{
				Name = attachment.Filename ?? string.Empty,
				Length = attachment.Size > 0 ? attachment.Size : null,
				GetStream = () => attachment.ContentStream,
			});
		}
		return list;
	}
}
