using System.Windows.Forms;
using MailClient.UI;

namespace MailClient.DbRepair;

/// <summary>
/// The database repair tool (/dbrepair [/dblocation folder] [/checkall]): checks the profile's SQLite
/// databases with PRAGMA integrity_check, repairs what it can and says what it found.
/// </summary>
public static class Program
{
	/// <summary>Runs the check and shows its result; 0 when every database is sound (now), else 1.</summary>
	public static int MainDbRepair(string[] args)
	{
		var (location, checkAll) = ParseArguments(args);
		string report;
		bool succeeded;
		try
		{
			var results = DatabaseCheck.CheckAndRepair(location, checkAll);
			succeeded = results.All(r => r.Succeeded);
			report = DatabaseCheck.Describe(location, results);
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			succeeded = false;
			report = ex.Message;
		}
		MessageBox.Show(report, Application.ProductName ?? BrandingUtils.BrandName, MessageBoxButtons.OK, succeeded ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
		return succeeded ? 0 : 1;
	}

	/// <summary>The splash screen that checks the databases before the program starts.</summary>
	public static FormCheck CreateFormCheck(string[] args)
	{
		var (location, checkAll) = ParseArguments(args);
		return new FormCheck(location, checkAll);
	}

	private static (string Location, bool CheckAll) ParseArguments(string[] args)
	{
		int index = Array.FindIndex(args, a => a.Equals("/dblocation", StringComparison.OrdinalIgnoreCase));
		string location = index >= 0 && index + 1 < args.Length && !string.IsNullOrEmpty(args[index + 1]) ? args[index + 1] : CommonSettings.DefaultDBLocation;
		bool checkAll = args.Any(a => a != null && a.IndexOf("/checkall", StringComparison.OrdinalIgnoreCase) >= 0);
		return (Path.GetFullPath(location), checkAll);
	}
}
