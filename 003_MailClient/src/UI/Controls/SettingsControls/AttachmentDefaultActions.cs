namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// What is done with an attachment of a file extension without asking (open it or save it),
/// kept in the settings.
/// </summary>
public static class AttachmentDefaultActions
{
	private const string SettingsKey = "AttachmentDefaultActions";

	public enum AttachmentActionType
	{
		None,
		Open,
		Save,
	}

	/// <summary>
	/// The action chosen for one file extension.
	/// </summary>
	public class AttachmentAction
	{
		public AttachmentAction(string extension, AttachmentActionType action)
		{
			Extension = extension;
			Action = action;
		}

		public string Extension { get; }

		public AttachmentActionType Action { get; set; }
	}

	/// <summary>
	/// The stored actions ("extension=action" pairs separated by ';').
	/// </summary>
	public static List<AttachmentAction> GetAttachmentActions()
	{
		var actions = new List<AttachmentAction>();
		string stored = Program.Settings.GetDynamicKeyStringValue(SettingsKey, string.Empty);
		foreach (string pair in stored.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int separator = pair.LastIndexOf('=');
			if (separator > 0 && Enum.TryParse(pair.Substring(separator + 1), out AttachmentActionType action))
			{
				actions.Add(new AttachmentAction(pair.Substring(0, separator), action));
			}
		}
		return actions;
	}

	public static void SetAttachmentActions(IEnumerable<AttachmentAction> actions)
	{
		Program.Settings.SetDynamicKeyStringValue(SettingsKey, string.Join(";", actions.Select(a => a.Extension + "=" + a.Action)));
	}
}
