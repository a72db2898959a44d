using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MailClient.Attachments;
using MailClient.Utils;

namespace MailClient.UI.Attachments;

/// <summary>
/// Opening, saving and previewing the attachments of items other than mails (events, tasks,
/// contacts, notes, chat files).
/// </summary>
public static class CommonOperations
{
	/// <summary>Asks whether to open the attachment or save it, and does that.</summary>
	public static void OpenOrSaveAttachment(IWin32Window owner, IAttachmentsItem? item, IAttachment attachment)
	{
		if (attachment == null)
			return;
		var answer = MessageBox.Show(owner,
			$"Do you want to open \"{attachment.Filename}\"? Choose No to save it.",
			attachment.Filename ?? string.Empty, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		if (answer == DialogResult.Yes)
			OpenAttachment(owner, item, attachment);
		else if (answer == DialogResult.No)
			SaveAttachment(owner, item, attachment);
	}

	/// <summary>Opens the attachment in the application the system has for such files.</summary>
	public static void OpenAttachment(IWin32Window owner, IAttachmentsItem? item, IAttachment attachment)
	{
		if (attachment == null)
			return;
		try
		{
			string path = SaveToTemporaryFile(attachment);
			OpenInDefaultApp(path);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidOperationException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Saves the attachment into the file given, or into a file the user chooses when
	/// <paramref name="path"/> is null.
	/// </summary>
	public static void SaveAttachment(IWin32Window owner, IAttachmentsItem? item, IAttachment attachment, string? path = null)
	{
		if (attachment == null)
			return;
		if (path == null)
		{
			using var dialog = new SaveFileDialog
			{
				FileName = SafeFileName(attachment.Filename),
				Filter = "All files (*.*)|*.*",
				OverwritePrompt = true,
			};
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return;
			path = dialog.FileName;
		}
		try
		{
			WriteTo(attachment, path);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Shows attachments quickly: in the system's quick look (macOS) or their application. True when
	/// something was shown.
	/// </summary>
	public static bool PreviewAttachments(IWin32Window owner, List<IAttachment> attachments)
	{
		if (attachments == null || attachments.Count == 0)
			return false;
		try
		{
			var paths = attachments.Select(SaveToTemporaryFile).ToList();

			if (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists("/usr/bin/qlmanage"))
			{
				var start = new ProcessStartInfo("/usr/bin/qlmanage") { UseShellExecute = false, CreateNoWindow = true };
				start.Arguments = "-p " + string.Join(" ", paths.Select(p => "\"" + p.Replace("\"", "\\\"") + "\""));
				Process.Start(start);
				return true;
			}

			foreach (var path in paths)
				OpenInDefaultApp(path);
			return true;
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.ComponentModel.Win32Exception)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}

	/// <summary>Opens the file in the application the system has for it.</summary>
	private static void OpenInDefaultApp(string path)
	{
		if (!AppKit.NSWorkspace.SharedWorkspace.OpenFile(path))
			throw new IOException("No application opens " + Path.GetFileName(path) + ".");
	}

	/// <summary>Saves the attachment in a file of its own in the temporary folder and returns the path.</summary>
	private static string SaveToTemporaryFile(IAttachment attachment)
	{
		string path = TemporaryFilesManager.GetTemporaryFileName(SafeFileName(attachment.Filename));
		WriteTo(attachment, path);
		return path;
	}

	private static void WriteTo(IAttachment attachment, string path)
	{
		using var content = attachment.ContentStream;
		using var file = File.Create(path);
		content.CopyTo(file);
	}

	/// <summary>The name without characters a file name cannot hold; "attachment" when empty.</summary>
	private static string SafeFileName(string? name)
	{
		if (string.IsNullOrWhiteSpace(name))
			return "attachment";
		foreach (char c in Path.GetInvalidFileNameChars())
			name = name!.Replace(c, '_');
		return name!;
	}

	/// <summary>
	/// The detail shown beside an attachment's name in the message view: for a cloud link the
	/// storage that holds it (named as the cloud storage manager's provider, when it knows it),
	/// otherwise the size of the file.
	/// </summary>
	public static string GetAttachmentDetail(MailClient.Mail.Attachment attachment, MailClient.Protocols.CloudStorage.CloudStorageManager.ICloudStorageManager? cloudStorageManager)
	{
		if (attachment is MailClient.Mail.ReceivedCloudAttachment cloudAttachment)
		{
			var providerName = cloudAttachment.SharedLink.Provider;
			var provider = cloudStorageManager?.GetCloudStorageProviders()
				.FirstOrDefault(p => string.Equals(p.ProviderName, providerName, StringComparison.OrdinalIgnoreCase));
			return provider?.ProviderName ?? (string.IsNullOrEmpty(providerName) ? cloudAttachment.SharedLink.Link.Host : providerName);
		}

		return MailClient.UI.BaseTextHelpers.SizeToString(attachment.Size);
	}

	/// <summary>
	/// The attachments of a calendar item as mail attachments (for a reply or forward by mail).
	/// </summary>
	public static List<MailClient.Mail.Attachment> ConvertToMailAttachments<T>(MailClient.Storage.Application.Schedule.ScheduleItem<T> item)
		where T : MailClient.Storage.Application.Schedule.ScheduleItem<T>
	{
		return item.ConvertToMailAttachments().ToList();
	}
}
