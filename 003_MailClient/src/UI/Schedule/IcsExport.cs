using System.Text;
using MailClient.Schedule;
using MailClient.UI.Forms;

namespace MailClient.UI.Schedule;

/// <summary>
/// Writes events and tasks into one iCalendar file, as the work of a <see cref="formProgress"/>
/// dialog. A file for sending (attached to a message) carries the items as they are published.
/// </summary>
public class IcsExport<T> where T : IScheduleObject
{
	private readonly IReadOnlyList<T> items;

	private readonly string path;

	private readonly bool forSending;

	public IcsExport(IEnumerable<T> items, string path, bool forSending)
	{
		this.items = items.ToList();
		this.path = path;
		this.forSending = forSending;
	}

	/// <summary>The work: puts the components of every item into one calendar and writes it.</summary>
	public formProgress.DoWorkHandler ImportDataWorker => (owner, worker, args, cancellationToken) =>
	{
		var calendar = new MailClient.VObject.Calendar();
		var timeZones = new HashSet<string>();
		for (int i = 0; i < items.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var item = items[i];
			worker.ReportProgress(i * 100 / Math.Max(1, items.Count), item.Summary);
			var itemCalendar = item.GetCalendar(CalendarScope.All, ScheduleConvertOptions.None);
			foreach (var component in itemCalendar.Components)
			{
				// A time zone used by several items is written once.
				if (component.Name == "VTIMEZONE" && !timeZones.Add(component.Compose()))
					continue;
				calendar.Components.Add(component);
			}
		}
		if (forSending)
			calendar.Method = MailClient.VObject.CalendarProperties.Method.Publish;

		using var writer = new StreamWriter(path, false, new UTF8Encoding(false));
		calendar.WriteTo(writer);
		worker.ReportProgress(100);
	};
}
