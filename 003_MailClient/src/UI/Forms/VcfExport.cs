using System.Text;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Forms;

/// <summary>
/// Writes contacts as vCards (version 3.0) into one file, as the work of a
/// <see cref="formProgress"/> dialog.
/// </summary>
public class VcfExport
{
	private readonly IReadOnlyList<MailClient.Contact.IContact> contacts;

	private readonly string path;

	public VcfExport(IEnumerable<MailClient.Contact.IContact> contacts, string path)
	{
		this.contacts = contacts.ToList();
		this.path = path;
	}

	/// <summary>The work: writes the file, reporting the contact being written.</summary>
	public formProgress.DoWorkHandler ImportDataWorker => (owner, worker, args, cancellationToken) =>
	{
		using var writer = new StreamWriter(path, false, new UTF8Encoding(false));
		for (int i = 0; i < contacts.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var contact = contacts[i];
			worker.ReportProgress(i * 100 / Math.Max(1, contacts.Count), contact.Caption);
			contact.GetCard(new Version(3, 0)).WriteTo(writer);
		}
		worker.ReportProgress(100);
	};
}
