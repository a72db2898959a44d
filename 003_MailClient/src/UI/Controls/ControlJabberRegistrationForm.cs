using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Protocols.Jabber.Registration;

namespace MailClient.UI.Controls;

/// <summary>
/// The in-band registration form of a Jabber server (XEP-0077), as the account wizard shows it:
/// the server's instructions and one box for each field it asks for. Filled in, it gives back the
/// query to send to the server.
/// </summary>
public class ControlJabberRegistrationForm : UserControl
{
	private const string UsernameField = "username";
	private const string PasswordField = "password";

	private readonly TableLayoutPanelEx tableLayout;
	private readonly Dictionary<string, ControlTextBox> fieldBoxes = new();
	private RegistrationForm? form;

	public ControlJabberRegistrationForm()
	{
		tableLayout = new TableLayoutPanelEx
		{
			Name = nameof(tableLayout),
			Dock = DockStyle.Fill,
			AutoScroll = true,
			ColumnCount = 2
		};
		tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		Controls.Add(tableLayout);
	}

	/// <summary>The standard fields only: user name and password, under the server's instructions.</summary>
	public void CreateStandardLoginControls(string instructions)
	{
		form = null;
		buildControls(instructions, new[] { UsernameField, PasswordField }, _ => null);
	}

	/// <summary>The fields of the server's form, with the values it already holds.</summary>
	public void LoadForm(RegistrationForm registrationForm)
	{
		form = registrationForm;
		buildControls(registrationForm.Instructions, registrationForm.FieldNames, registrationForm.GetValue);
	}

	/// <summary>
	/// Every field must be filled in; the first empty one gets the focus and the user is told.
	/// </summary>
	public bool ValidateForm()
	{
		ControlTextBox? empty = fieldBoxes.Values.FirstOrDefault(b => string.IsNullOrWhiteSpace(b.Text));
		if (empty == null)
		{
			return true;
		}

		MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.InputValidation, MailClient.Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		empty.Focus();
		return false;
	}

	/// <summary>
	/// The jabber:iq:register query with the entered values: the server's form filled in, or the
	/// standard fields.
	/// </summary>
	public XElement FillInResponse()
	{
		RegistrationForm response = new RegistrationForm(form != null
			? new XElement(form.Query)
			: new XElement(RegistrationForm.RegisterNamespace + "query"));

		foreach (KeyValuePair<string, ControlTextBox> field in fieldBoxes)
		{
			response.SetValue(field.Key, field.Value.Text);
		}

		return response.Query;
	}

	private void buildControls(string instructions, IEnumerable<string> fieldNames, System.Func<string, string?> getValue)
	{
		tableLayout.SuspendLayout();
		tableLayout.Controls.Clear();
		tableLayout.RowStyles.Clear();
		fieldBoxes.Clear();

		int row = 0;
		if (!string.IsNullOrEmpty(instructions))
		{
			LabelEx labelInstructions = new() { Name = "labelInstructions", Text = instructions, AutoSize = true, Dock = DockStyle.Fill };
			tableLayout.Controls.Add(labelInstructions, 0, row);
			tableLayout.SetColumnSpan(labelInstructions, 2);
			row++;
		}

		foreach (string name in fieldNames)
		{
			LabelWithColon label = new() { Name = "label_" + name, Text = name, AutoSize = true, Anchor = AnchorStyles.Left };
			ControlTextBox box = new()
			{
				Name = "text_" + name,
				Anchor = AnchorStyles.Left | AnchorStyles.Right,
				Text = getValue(name) ?? string.Empty,
				UseSystemPasswordChar = name == PasswordField
			};
			tableLayout.Controls.Add(label, 0, row);
			tableLayout.Controls.Add(box, 1, row);
			fieldBoxes[name] = box;
			row++;
		}

		tableLayout.RowCount = row;
		tableLayout.ResumeLayout(true);
	}
}
