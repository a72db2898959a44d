/*
 * Launches two external programs from their install paths. Each Start method throws
 * InvalidOperationException when its path is null, and otherwise shows any launch failure in an
 * error box owned by the caller's window.
 */
using System;
using System.Diagnostics;
using System.IO;
using Text = MailClient.Resources.UI.Controls_base;
using MailClient.Protocols.CloudStorage;
using MailClient.Common.UI;

namespace MailClient.Utils
{
	static class ZaltaVexIntegration
	{
		/// <summary>
		/// Returns null, so IsFileSyncInstalled is false and StartFileSync throws.
		/// </summary>
		private static string FileSyncInstallPath
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Callers can check this first to avoid the exception from StartFileSync.
		/// </summary>
		public static bool IsFileSyncInstalled => FileSyncInstallPath != null;

		public static void StartFileSync(System.Windows.Forms.IWin32Window owner)
		{
			var path = FileSyncInstallPath;
			if (path == null)
			{
				throw new InvalidOperationException("File sync is not installed");
			}
			// Launch failures are shown to the user rather than thrown; only a null path throws.
			try
			{
				Process.Start(path);
			}
			catch (Exception e)
			{
				Common.UI.MessageBox.Show(owner, e.Message, MailClient.Resources.UI.Controls_base.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		public static void StartTeamChat(System.Windows.Forms.IWin32Window owner)
		{
			var path = TeamChatInstallPath;
			if (path == null)
			{
				throw new InvalidOperationException("Team Chat is not installed");
			}
			try
			{
				Process.Start(path);
			}
			catch (Exception e)
			{
				Common.UI.MessageBox.Show(owner, e.Message, MailClient.Resources.UI.Controls_base.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns null, so IsTeamChatInstalled is false and StartTeamChat throws.
		/// </summary>
		private static string TeamChatInstallPath
		{
			get
			{
				return null;
			}
		}

		public static bool IsTeamChatInstalled => TeamChatInstallPath != null;
	}
}
