// Stand-in for the BugMe crash-report library (outside code that these machines lack).
namespace BugMe.Report;

public class XmlReportWriter
{
}
