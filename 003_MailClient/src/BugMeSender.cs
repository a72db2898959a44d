using System.Globalization;
using System.Text;
using System.Xml.Linq;
using BugMe.Report;

namespace MailClient;

/// <summary>
/// Sends crash reports to the product's report service (on the product's site): the report's XML
/// with the envelope's time, ids, address and description added.
/// </summary>
public static class BugMeSender
{
	/// <summary>The address reports are posted to.</summary>
	private static string ReportUrl => BrandingUtils.WebSite + "bugme/report";

	/// <exception cref="HttpRequestException">The service could not be reached or refused the report.</exception>
	public static void SendReport(CrashReport report, ReportEnvelope envelope)
	{
		var document = new XDocument(new XElement("submission",
			new XElement("time", envelope.ReportTime.ToString("o", CultureInfo.InvariantCulture)),
			new XElement("guid", envelope.Guid),
			new XElement("hwguid", envelope.HardwareGuid),
			new XElement("email", envelope.Email),
			new XElement("description", envelope.Description),
			new XElement("product", BrandingUtils.BrandName + " " + BrandingUtils.ShortVersion),
			report.Document.Root == null ? null : new XElement(report.Document.Root)));
		using var client = new HttpClient();
		client.DefaultRequestHeaders.UserAgent.Add(BrandingUtils.UserAgentHeader);
		using var content = new StringContent(document.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "application/xml");
		using HttpResponseMessage response = client.PostAsync(ReportUrl, content).GetAwaiter().GetResult();
		response.EnsureSuccessStatusCode();
	}
}
