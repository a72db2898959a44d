using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// Shows the signature of a mail: the certificates that came with it.
/// </summary>
public class FormSignatureInfo : System.Windows.Forms.Form
{
	public FormSignatureInfo(ISignatureInfo signature)
	{
		Text = "Signature";
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new System.Drawing.Size(420, 200);
		var list = new ListBox { Dock = DockStyle.Fill };
		foreach (var certificate in signature.NewCertificates)
			list.Items.Add(certificate.Subject);
		if (list.Items.Count == 0)
			list.Items.Add("The signature brought no new certificate.");
		Controls.Add(list);
	}
}
