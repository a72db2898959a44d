// Stand-in for the BugMe crash-report library's XmlReportWriter: writes a crash report as indented XML (UTF-8).
using System.Text;
using System.Xml;

namespace BugMe.Report;

public static class XmlReportWriter
{
	/// <summary>
	/// Writes the report to the stream and leaves the stream open.
	/// </summary>
	public static void Write(CrashReport report, Stream stream)
	{
		var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), CloseOutput = false };
		using var writer = XmlWriter.Create(stream, settings);
		report.Document.Save(writer);
	}
}
