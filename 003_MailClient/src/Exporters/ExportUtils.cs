/*
 * Builds a directory chain under destination that mirrors a mail folder's ancestors. Each folder
 * name is sanitised so it can be used as a path segment, and the method returns the deepest path
 * it created.
 */
using System;
using MailClient.Storage.Application;
using System.Collections.Generic;
using System.IO;
using MailClient.Storage;

namespace MailClient.Exporters
{
	public static class ExportUtils
	{
		public static string CreateDirectoryForFolder(Folder folder, string destination)
		{
			if (!Directory.Exists(destination))
			{
				Directory.CreateDirectory(destination);
			}

			char[] invalidChars = Path.GetInvalidFileNameChars();

			var parrentFolders = new List<string>();
			// Folders flagged HideUIVariants get no directory level. Inserting at index 0 while
			// walking upward leaves the list ordered root first.
			while (folder != null)
			{
				if (!folder.Flags.HasFlag(FolderFlags.HideUIVariants))
					parrentFolders.Insert(0, folder.DisplayName);

				folder = folder.ParentFolder;
			}

			string dir = destination;
			foreach (var str in parrentFolders)
			{
				string tmp = str;
				foreach (char c in invalidChars)
				{
					tmp = tmp.Replace(c, '_');
				}
				// Trailing dots are trimmed after whitespace. For example, " Old. " becomes "Old".
				tmp = tmp.Replace(Path.AltDirectorySeparatorChar, '_').Trim().TrimEnd('.');

				dir = Path.Combine(dir, tmp);
				Directory.CreateDirectory(dir);
			}

			return dir;
		}
	}
}
