/*
 * Checks print output and the version-six id map with xUnit. Print views write into in-memory
 * streams, and the body text is searched for expected strings. These tests therefore depend on the
 * printed markup holding summaries, locations and the localized Location heading.
 */
using System.IO;
using MailClient.Import.Version6;
using MailClient.Printing.Event;
using MailClient.Printing.Task;
using MailClient.Schedule.Event;
using MailClient.Schedule.Task;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Task;
using Xunit;

namespace MailClientTests;

public class PrintingTests
{
    /// <summary>
    /// Returns only the body text; the style writer is filled but never read.
    /// </summary>
    private static string Compose(MailClient.Printing.BrowserPrintView<IEvent> view)
    {
        var bodyWriter = new StreamWriter(new MemoryStream());
        var styleWriter = new StreamWriter(new MemoryStream());
        view.ComposePrintMessage(bodyWriter, styleWriter);
        // StreamWriter buffers, so without the flush the stream may still be empty; the rewind
        // then lets the reader start at its first byte.
        bodyWriter.Flush();
        bodyWriter.BaseStream.Position = 0;
        return new StreamReader(bodyWriter.BaseStream).ReadToEnd();
    }

    [Fact]
    public void EventTableHasLocationColumnOnlyWhenAnEventHasALocation()
    {
        var start = new DateTime(2026, 12, 14, 9, 0, 0);
        var withRoom = new EventItem { Summary = "Standup", Location = "Room 1", Start = start, End = start.AddHours(1) };
        var withoutRoom = new EventItem { Summary = "Review", Start = start, End = start.AddHours(1) };

        // The heading must appear once any event has a location, even when another event has none.
        string both = Compose(new EventTableView(new List<IEvent> { withRoom, withoutRoom }));
        Assert.Contains("Standup", both);
        Assert.Contains("Room 1", both);
        Assert.Contains(MailClient.Resources.Printing_base.Location, both);

        string none = Compose(new EventTableView(new List<IEvent> { withoutRoom }));
        Assert.Contains("Review", none);
        Assert.DoesNotContain(MailClient.Resources.Printing_base.Location, none);
    }

    [Fact]
    public void TasksSortByDueDate()
    {
        var late = new TaskItem { Summary = "late", End = new DateTime(2026, 12, 20) };
        var soon = new TaskItem { Summary = "soon", End = new DateTime(2026, 12, 15) };
        var list = new List<ITask> { late, soon };
        // The list passed in is reordered in place, earliest End first.
        TaskSorting.SortByDue(list);
        Assert.Equal(new[] { "soon", "late" }, list.Select(t => t.Summary));
    }
}

public class ImportTests
{
    [Fact]
    public void VersionSixIdMapKeepsFirstPairingAndMakesStableGuids()
    {
        var map = new IdToGuidMap();
        // Pairing id 7 again must not replace the first pairing, and the unknown id 8 must get a
        // parseable GUID that a second call returns unchanged.
        map.AddIdGuidPair(7, "first");
        map.AddIdGuidPair(7, "second");
        Assert.Equal("first", map.GetGuid(7));

        string made = map.GetGuid(8);
        Assert.True(Guid.TryParse(made, out _));
        Assert.Equal(made, map.GetGuid(8));
    }
}
