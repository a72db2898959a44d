namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// The sample rows of the data grid preview.
/// </summary>
public static class DataGridItemsProvider
{
	/// <summary>
	/// A sample row: a flag, a name and a detail.
	/// </summary>
	public class DataItem
	{
		public DataItem(bool flag, string name, string detail)
		{
			Flag = flag;
			Name = name;
			Detail = detail;
		}

		public bool Flag { get; set; }

		public string Name { get; set; }

		public string Detail { get; set; }
	}

	/// <summary>
	/// Sample rows, some of them flagged.
	/// </summary>
	public static List<DataItem> GetData()
	{
		return new List<DataItem>
		{
			new DataItem(true, "Quarterly report", "Finance"),
			new DataItem(false, "Team meeting notes", "Management"),
			new DataItem(true, "Project plan", "Development"),
			new DataItem(false, "Holiday schedule", "Human resources"),
			new DataItem(false, "Product launch", "Marketing"),
			new DataItem(true, "Budget review", "Finance"),
			new DataItem(false, "Release notes", "Development"),
		};
	}
}
