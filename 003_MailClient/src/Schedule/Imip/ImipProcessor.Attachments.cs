using MailClient.Mail;
using MailClient.VObject;
using MailClient.VObject.Properties;

namespace MailClient.Schedule.Imip;

using ScheduleComponent = MailClient.VObject.CalendarComponents.ScheduleComponent;

public static partial class ImipProcessor
{
	/// <summary>
	/// Puts into the calendar the content of the attachments its items refer to in the mail (ATTACH:cid:...), as
	/// inline binary values (with the part's media type and file name), so that the items no longer depend on the
	/// mail they came in. References to parts the mail does not have stay as they are.
	/// </summary>
	private static void InlineReferencedAttachments(MailClient.VObject.Calendar calendar, IMail mail)
	{
		MailView? view = null;
		foreach (var component in ((Component)calendar).Components.OfType<ScheduleComponent>())
		{
			var properties = component.Properties;
			for (int i = 0; i < properties.Count; i++)
			{
				var property = properties[i];
				if (property.Name != "ATTACH")
					continue;
				string value = property.RawValue.Trim();
				if (!value.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
					continue;

				view ??= new MailView(mail);
				var part = view.GetMimePartByContentId(value.Substring(4));
				if (part == null)
					continue;

				byte[] content;
				using (var stream = part.ContentStream)
				using (var buffer = new MemoryStream())
				{
					stream.CopyTo(buffer);
					content = buffer.ToArray();
				}

				var parameters = new List<Parameter>
				{
					new Parameter("FMTTYPE", part.ContentType.MediaType),
					new Parameter("ENCODING", "BASE64"),
					new Parameter("VALUE", "BINARY"),
				};
				string? fileName = part.ContentDisposition?.FileName;
				if (!string.IsNullOrEmpty(fileName))
					parameters.Add(new Parameter("X-FILENAME", fileName!));
				properties[i] = new TextProperty("ATTACH", parameters, Convert.ToBase64String(content));
			}
		}
	}
}
