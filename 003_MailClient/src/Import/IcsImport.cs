/*
 * Parses each listed .ics file and turns every VEVENT with a readable start into an EventItem in
 * the target's calendar folder. CreateEvent builds each event, using Times to give every time in
 * both local and UTC form, and TryParseDuration when DTEND is absent. Cancellation is checked
 * before each file and before each event.
 */
using System.Text.RegularExpressions;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using VEvent = MailClient.VObject.CalendarComponents.Event;
using MailClient.VObject.CalendarProperties;
using MailClient.VObject.Properties;

namespace MailClient.Import;

/// <summary>
/// Imports the events (VEVENT) of iCalendar files (.ics) into the target's calendar folder: their
/// times (UTC, in a named time zone, floating as local, or whole days), recurrence, summary,
/// description, location, address, categories, status and transparency.
/// </summary>
public class IcsImport : Importer
{
	/// <summary>
	/// Every part is optional, so "P" alone matches and gives zero. Weeks, days and a T part of
	/// hours, minutes and seconds share one optional sign.
	/// </summary>
	private static readonly Regex Duration = new Regex(@"^(?<sign>[+-])?P(?:(?<w>\d+)W)?(?:(?<d>\d+)D)?(?:T(?:(?<h>\d+)H)?(?:(?<m>\d+)M)?(?:(?<s>\d+)S)?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

	private readonly IReadOnlyList<string> files;

	public IcsImport(IEnumerable<string> files)
	{
		this.files = files.ToList();
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		// A null folder ends the import before any file is read.
		Folder folder = target.GetTargetFolder(FolderType.Calendar);
		if (folder == null)
			return;

		for (int i = 0; i < files.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			string file = files[i];
			progress.SetStatus(Path.GetFileName(file));

			MailClient.VObject.Calendar calendar;
			using (var reader = new StreamReader(file))
				calendar = new MailClient.VObject.Calendar(reader);

			foreach (var evnt in calendar.Components.OfType<VEvent>())
			{
				cancellationToken.ThrowIfCancellationRequested();
				var composer = CreateEvent(evnt);
				if (composer != null)
					folder.EventItems.Add(new EventItem(composer));
			}
			// Progress counts files, not events, so one large file moves it by a single step.
			progress.SetProgress(i + 1, files.Count);
		}
	}

	/// <summary>The event of a VEVENT; null for one without a start.</summary>
	private static EventComposer? CreateEvent(VEvent evnt)
	{
		var startProperty = evnt.Start;
		if (startProperty == null || !DateTimeProperty.TryParseValue(startProperty.RawValue, startProperty.Parameters, out var start))
			return null;

		var (startLocal, startUtc) = Times(start.Value);
		DateTime endLocal, endUtc;
		var endProperty = evnt.End;
		if (endProperty != null && DateTimeProperty.TryParseValue(endProperty.RawValue, endProperty.Parameters, out var end))
		{
			(endLocal, endUtc) = Times(end.Value);
		}
		else
		{
			// Without DTEND, a date-only start lasts one day and a timed start lasts no time. A
			// DURATION overrides both: PT1H30M from 09:00 ends at 10:30.
			TimeSpan length = start.IsDate ? TimeSpan.FromDays(1) : TimeSpan.Zero;
			var durationProperty = evnt.Properties.Find("DURATION");
			if (durationProperty != null && TryParseDuration(durationProperty.RawValue, out var duration))
				length = duration;
			endLocal = startLocal + length;
			endUtc = startUtc + length;
		}

		RecurrenceRule? recurrence = null;
		var rrule = evnt.Properties.Find("RRULE");
		if (rrule != null)
		{
			// An RRULE that fails with FormatException leaves the event without recurrence rather
			// than dropping the event.
			try
			{
				recurrence = RecurrenceRule.Parse(rrule.RawValue);
			}
			catch (FormatException)
			{
				recurrence = null;
			}
		}

		// Gives the unescaped value of the property, or an empty string when there is none, so the
		// checks below never see null.
		string Text(string name) => evnt.Properties.Find(name) is Property p ? TextProperty.Unescape(p.RawValue) : string.Empty;

		// Anything other than TENTATIVE or CANCELLED, including a missing STATUS, counts as
		// confirmed.
		ScheduleStatus status = Text("STATUS").ToUpperInvariant() switch
		{
			"TENTATIVE" => ScheduleStatus.Tentative,
			"CANCELLED" => ScheduleStatus.Cancelled,
			_ => ScheduleStatus.Confirmed,
		};
		var transparency = Text("TRANSP").Equals("TRANSPARENT", StringComparison.OrdinalIgnoreCase) ? ScheduleTransparency.Transparent : ScheduleTransparency.Opaque;
		// A missing or relative URL leaves url null.
		Uri.TryCreate(Text("URL"), UriKind.Absolute, out Uri? url);
		// Every CATEGORIES property counts, and each is split at commas, so "Work,Home" gives two
		// categories. Empty names are dropped.
		var categories = evnt.Properties.Where(p => p.Name.Equals("CATEGORIES", StringComparison.OrdinalIgnoreCase))
			.SelectMany(p => p.RawValue.Split(','))
			.Select(category => TextProperty.Unescape(category).Trim())
			.Where(category => category.Length > 0)
			.ToList();
		// Without a readable CREATED, the time of the import is used.
		DateTime created = evnt.Properties.Find("CREATED") is Property createdProperty && DateTimeProperty.TryParseValue(createdProperty.RawValue, createdProperty.Parameters, out var createdValue)
			? Times(createdValue.Value).Utc
			: DateTime.UtcNow;

		return new EventComposer(evnt.Uid, recurrence, created,
			startLocal, startUtc, TimeZoneInfo.Local,
			endLocal, endUtc, TimeZoneInfo.Local,
			status, evnt.Summary ?? string.Empty, evnt.Description ?? string.Empty, Text("LOCATION"), url,
			categories, null, string.Empty, null,
			ScheduleClass.None, transparency, new TimeSpan(-1), DateTime.MaxValue,
			DateTime.MinValue, DateTime.MinValue, null, null);
	}

	/// <summary>A parsed time as local (unspecified kind) and UTC: a UTC time is converted, a floating time or date is taken as local.</summary>
	private static (DateTime Local, DateTime Utc) Times(DateTime value)
	{
		// A UTC time is shown in the system zone: 12:00Z at UTC+2 gives 14:00 local and 12:00 UTC.
		if (value.Kind == DateTimeKind.Utc)
			return (DateTime.SpecifyKind(value.ToLocalTime(), DateTimeKind.Unspecified), value);
		return (DateTime.SpecifyKind(value, DateTimeKind.Unspecified), TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), TimeZoneInfo.Local));
	}

	/// <summary>An iCalendar duration (e.g. PT1H30M, P1D, -P1W).</summary>
	private static bool TryParseDuration(string text, out TimeSpan duration)
	{
		duration = TimeSpan.Zero;
		var match = Duration.Match(text.Trim());
		if (!match.Success)
			return false;
		// Missing groups count as zero and weeks fold into days, so -P1W2DT3H gives 9 days 3 hours
		// and is then negated.
		int Number(string group) => match.Groups[group].Success ? int.Parse(match.Groups[group].Value, System.Globalization.CultureInfo.InvariantCulture) : 0;
		duration = new TimeSpan(Number("w") * 7 + Number("d"), Number("h"), Number("m"), Number("s"));
		if (match.Groups["sign"].Value == "-")
			duration = duration.Negate();
		return true;
	}
}
