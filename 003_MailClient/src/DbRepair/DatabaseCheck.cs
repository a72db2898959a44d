using System.Text;
using Microsoft.Data.Sqlite;

namespace MailClient.DbRepair;

/// <summary>
/// Checks the SQLite databases of a profile folder with PRAGMA integrity_check and repairs what it
/// can (REINDEX, then VACUUM), file by file.
/// </summary>
public static class DatabaseCheck
{
	/// <summary>What the check found in one file.</summary>
	public sealed class FileResult
	{
		public FileResult(string path, string? problems, bool repaired)
		{
			Path = path;
			Problems = problems;
			Repaired = repaired;
		}

		public string Path { get; }

		/// <summary>The first problems integrity_check reported; null when there were none.</summary>
		public string? Problems { get; }

		public bool Repaired { get; }

		/// <summary>Whether the file is sound now (it had no problems, or they were repaired).</summary>
		public bool Succeeded => Problems == null || Repaired;
	}

	private static readonly byte[] SqliteHeader = Encoding.ASCII.GetBytes("SQLite format 3\0");

	/// <summary>Checks (and repairs) every SQLite file of the folder; with <paramref name="checkAll"/> its subfolders' too.</summary>
	public static List<FileResult> CheckAndRepair(string location, bool checkAll, CancellationToken cancellationToken = default)
	{
		SQLitePCL.Batteries_V2.Init();
		var results = new List<FileResult>();
		if (!Directory.Exists(location))
			return results;
		foreach (string path in Directory.GetFiles(location, "*", checkAll ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (IsSqliteFile(path))
				results.Add(CheckFile(path));
		}
		return results;
	}

	/// <summary>One line per file, saying what was found.</summary>
	public static string Describe(string location, IEnumerable<FileResult> results)
	{
		var text = new StringBuilder(string.Format(MailClient.Resources.UI.Forms.DatabaseCheckFinished, location)).AppendLine();
		bool any = false;
		foreach (FileResult result in results)
		{
			any = true;
			string name = result.Path.Substring(location.Length).TrimStart(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
			text.AppendLine(result.Problems == null ? string.Format(MailClient.Resources.UI.Forms.DatabaseCheckFileOk, name)
				: result.Repaired ? string.Format(MailClient.Resources.UI.Forms.DatabaseCheckFileRepaired, name, result.Problems)
				: string.Format(MailClient.Resources.UI.Forms.DatabaseCheckFileDamaged, name, result.Problems));
		}
		if (!any)
			text.AppendLine(MailClient.Resources.UI.Forms.DatabaseCheckNoFiles);
		return text.ToString();
	}

	private static bool IsSqliteFile(string path)
	{
		try
		{
			using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			var header = new byte[SqliteHeader.Length];
			return stream.Read(header, 0, header.Length) == header.Length && header.SequenceEqual(SqliteHeader);
		}
		catch (IOException)
		{
			return false;
		}
		catch (UnauthorizedAccessException)
		{
			return false;
		}
	}

	private static FileResult CheckFile(string path)
	{
		string? problems;
		try
		{
			using var connection = Open(path);
			problems = IntegrityCheck(connection);
			if (problems == null)
				return new FileResult(path, null, false);
			Execute(connection, "REINDEX;");
			Execute(connection, "VACUUM;");
			return new FileResult(path, problems, IntegrityCheck(connection) == null);
		}
		catch (SqliteException ex)
		{
			return new FileResult(path, ex.Message, false);
		}
		finally
		{
			SqliteConnection.ClearAllPools();
		}
	}

	private static SqliteConnection Open(string path)
	{
		var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite, Pooling = false }.ToString());
		connection.Open();
		return connection;
	}

	/// <summary>Null when the database is sound, else the first lines integrity_check reported.</summary>
	private static string? IntegrityCheck(SqliteConnection connection)
	{
		var lines = new List<string>();
		using (var command = connection.CreateCommand())
		{
			command.CommandText = "PRAGMA integrity_check;";
			using var reader = command.ExecuteReader();
			while (reader.Read() && lines.Count < 5)
				lines.Add(reader.GetString(0));
		}
		return lines.Count == 1 && lines[0] == "ok" ? null : string.Join("; ", lines);
	}

	private static void Execute(SqliteConnection connection, string sql)
	{
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		command.ExecuteNonQuery();
	}
}
