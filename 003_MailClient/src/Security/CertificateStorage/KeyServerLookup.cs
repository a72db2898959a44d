using System.Net;
using MailClient.UI;

namespace MailClient.Security.CertificateStorage;

/// <summary>
/// Looking up and uploading public keys on a key server through its HKP interface
/// (/pks/lookup and /pks/add).
/// </summary>
public static class KeyServerLookup
{
	/// <summary>The public keys the server has for the address (none when it has none).</summary>
	public static async Task<List<LookupCertificate>> SearchAsync(HttpClient client, Uri server, string emailAddress, CancellationToken cancellationToken)
	{
		var uri = new Uri(server, "pks/lookup?op=get&options=mr&search=" + Uri.EscapeDataString(emailAddress));
		using HttpResponseMessage response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
		if (response.StatusCode == HttpStatusCode.NotFound)
			return new List<LookupCertificate>();
		response.EnsureSuccessStatusCode();
		using Stream stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
		return Certificate.ManyFromPGP(stream).Select(c => new LookupCertificate(c, server.Host)).ToList();
	}

	/// <summary>Uploads the armored public key of the certificate; whether the server took it.</summary>
	public static async Task<bool> UploadAsync(HttpClient client, Uri server, Certificate certificate, CancellationToken cancellationToken)
	{
		Stream? data = certificate.PgpData;
		if (data == null)
			return false;
		string armored;
		using (var reader = new StreamReader(data))
			armored = await reader.ReadToEndAsync().ConfigureAwait(false);
		using var content = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("keytext", armored) });
		using HttpResponseMessage response = await client.PostAsync(new Uri(server, "pks/add"), content, cancellationToken).ConfigureAwait(false);
		return response.IsSuccessStatusCode;
	}
}
