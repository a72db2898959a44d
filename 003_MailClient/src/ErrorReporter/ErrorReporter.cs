/*
 * Writes an exception report as an indented UTF-8 XML file into the directory given to the
 * constructor. ReportException first traces the exception. With ConsoleOnly it only prints the
 * exception to standard error. Otherwise it writes the file under a lock shared by every instance,
 * stores its path in the static LastReportPath, and also prints the exception for FatalError.
 * WriteException nests inner exceptions as child elements.
 */
using System.Diagnostics;
using System.Text;
using System.Xml;

namespace MailClient.ErrorReporter;

/// <summary>
/// Writes a report of an exception as an XML file into the reports folder of the profile (or of
/// the temporary folder when no profile is known yet), and to the console where asked.
/// </summary>
public class ErrorReporter
{
	/// <summary>
	/// Static, so reports from all instances and threads are written one after another.
	/// </summary>
	private static readonly object fileLock = new object();

	private readonly string reportDirectory;
	/// <summary>
	/// These three are optional; a null or empty one leaves its element out of the report.
	/// </summary>
	private readonly string? applicationGuid;
	private readonly string? hwGuid;
	private readonly string? emailAddress;

	public ErrorReporter(string reportDirectory, string? applicationGuid, string? hwGuid, string? emailAddress)
	{
		this.reportDirectory = reportDirectory;
		this.applicationGuid = applicationGuid;
		this.hwGuid = hwGuid;
		this.emailAddress = emailAddress;
	}

	/// <summary>Path of the last report written, if any.</summary>
	public static string? LastReportPath { get; private set; }

	/// <summary>
	/// Reports the exception. Returns true when a report was written.
	/// </summary>
	public bool ReportException(Exception exception, ReporterMode mode = ReporterMode.Normal)
	{
		// A null exception writes nothing and counts as no report.
		if (exception == null)
			return false;

		string text = exception.ToString();
		Trace.WriteLine("Exception (" + mode + "): " + text);
		// HasFlag is true whenever ConsoleOnly is among the combined flags, so such a report never
		// reaches a file.
		if (mode.HasFlag(ReporterMode.ConsoleOnly))
		{
			Console.Error.WriteLine(text);
			return false;
		}

		try
		{
			string path;
			lock (fileLock)
			{
				Directory.CreateDirectory(reportDirectory);
				// The file is named by the local time to the millisecond.
				path = Path.Combine(reportDirectory, string.Format("Report {0:yyyy-MM-dd_HH-mm-ss-fff}.xml", DateTime.Now));
				var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
				using (var writer = XmlWriter.Create(path, settings))
				{
					writer.WriteStartElement("report");
					writer.WriteAttributeString("mode", mode.ToString());
					writer.WriteAttributeString("time", DateTime.UtcNow.ToString("o"));
					if (!string.IsNullOrEmpty(applicationGuid))
						writer.WriteElementString("guid", applicationGuid);
					if (!string.IsNullOrEmpty(hwGuid))
						writer.WriteElementString("hwguid", hwGuid);
					if (!string.IsNullOrEmpty(emailAddress))
						writer.WriteElementString("email", emailAddress);
					writer.WriteElementString("os", Environment.OSVersion.ToString());
					writer.WriteElementString("clr", Environment.Version.ToString());
					WriteException(writer, exception);
					writer.WriteEndElement();
				}
			}
			// This is set only after the writer is disposed, so it names a finished file.
			LastReportPath = path;
			if (mode.HasFlag(ReporterMode.FatalError))
				Console.Error.WriteLine(text);
			return true;
		}
		catch (IOException)
		{
			// A failed directory or file write gives false instead of throwing; other exception
			// types still propagate.
			return false;
		}
		catch (UnauthorizedAccessException)
		{
			return false;
		}
	}

	private static void WriteException(XmlWriter writer, Exception exception)
	{
		writer.WriteStartElement("exception");
		writer.WriteAttributeString("type", exception.GetType().FullName);
		writer.WriteElementString("message", exception.Message);
		writer.WriteElementString("stacktrace", exception.StackTrace ?? string.Empty);
		// An aggregate's InnerException is only its first inner exception, so all of them are
		// walked here instead.
		if (exception is AggregateException aggregate)
		{
			foreach (var inner in aggregate.InnerExceptions)
				WriteException(writer, inner);
		}
		else if (exception.InnerException != null)
		{
			WriteException(writer, exception.InnerException);
		}
		writer.WriteEndElement();
	}
}
