// Stand-in for the BugMe crash-report library's XmlReportReader: reads a crash report from its XML.
using System.Xml.Linq;

namespace BugMe.Report;

public static class XmlReportReader
{
	/// <summary>
	/// Reads the whole stream and closes it; throws when it is not XML.
	/// </summary>
	public static CrashReport Read(Stream stream)
	{
		using (stream)
		{
			return new CrashReport(XDocument.Load(stream));
		}
	}
}
