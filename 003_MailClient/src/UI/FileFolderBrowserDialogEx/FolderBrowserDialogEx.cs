using System.Windows.Forms;
using MailClient.Common.UI;

namespace MailClient.UI.FileFolderBrowserDialogEx;

/// <summary>
/// The dialog for choosing a folder: the system folder browser, opened at SelectedPath and owned by
/// the active form when no owner is given.
/// </summary>
public class FolderBrowserDialogEx : IDisposable
{
	private readonly FolderBrowserDialog dialog = new FolderBrowserDialog { ShowNewFolderButton = true };

	public string Description
	{
		get => dialog.Description;
		set => dialog.Description = value;
	}

	public string SelectedPath
	{
		get => dialog.SelectedPath;
		set => dialog.SelectedPath = value ?? string.Empty;
	}

	public DialogResult ShowDialog()
	{
		return ShowDialog(MailClient.Common.UI.MessageBox.GetDefaultOwner());
	}

	public DialogResult ShowDialog(IWin32Window owner)
	{
		if (!string.IsNullOrEmpty(dialog.SelectedPath) && !Directory.Exists(dialog.SelectedPath))
		{
			dialog.SelectedPath = string.Empty;
		}
		return owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
	}

	public void Dispose()
	{
		dialog.Dispose();
	}
}
