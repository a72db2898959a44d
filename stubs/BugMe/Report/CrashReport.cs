// Stand-in for the BugMe crash-report library's CrashReport: a crash report, kept as its XML document.
using System.Xml.Linq;

namespace BugMe.Report;

public class CrashReport
{
	public CrashReport(XDocument document)
	{
		Document = document;
	}

	public XDocument Document { get; }
}
