/*
 * Turns each licensing and release call into either a POST of string fields to a relative API path
 * or a GET of an absolute address, both through the RestApiClient. The JSON answer is read through
 * two helpers: ReadString yields a field only when the answer is an object and that field is a
 * JSON string, and ReadResult maps such a string to an enum member by its exact name. The adapter
 * holds no state beyond the client, so its calls may come in any order.
 */
using System.Text.Json;
using MailClient.Licensing;

namespace MailClient.Remote;

/// <summary>The remote calls of the program, made through the product's web API.</summary>
/// <remarks>
/// Every answer comes from the service: a call that fails throws RemoteCallException, and an answer without a
/// result the program knows reads as the service's internal error, never as success.
/// </remarks>
public class RemoteCallsAdapter : IRemoteCalls
{
	private readonly RestApiClient client;

	public RemoteCallsAdapter(RestApiClient client)
	{
		this.client = client;
	}

	public (RetrieveLicenseResult Result, RetrieveLicenseXmlData? Data) RetrieveLicenseXml(string productName, string guid, string hwGuid, string clientTag)
	{
		var answer = client.Post("license/retrieve", new Dictionary<string, string?>
		{
			["productName"] = productName,
			["guid"] = guid,
			["hwGuid"] = hwGuid,
			["clientTag"] = clientTag,
		});
		// The result is checked first, so a failed retrieval returns null data without looking for
		// the licence; for example {"result":"Success"} with no "encryptedLicenseXml" string ends
		// as InternalError below.
		var result = ReadResult(answer, RetrieveLicenseResult.InternalError);
		if (result != RetrieveLicenseResult.Success)
			return (result, null);

		// Success without the licence itself is not a success.
		var licenseXml = ReadString(answer, "encryptedLicenseXml");
		if (string.IsNullOrEmpty(licenseXml))
			return (RetrieveLicenseResult.InternalError, null);
		return (result, new RetrieveLicenseXmlData(licenseXml!));
	}

	public (LicenseActivationResult Result, string? Message) ActivateLicenseFromApplication(string guid, string hwGuid, string activationKey, string productName, string version)
	{
		var answer = client.Post("license/activate", new Dictionary<string, string?>
		{
			["guid"] = guid,
			["hwGuid"] = hwGuid,
			["activationKey"] = activationKey,
			["productName"] = productName,
			["version"] = version,
		});
		// The message is read whatever the result, and is null when the field is absent or not a
		// string.
		return (ReadResult(answer, LicenseActivationResult.InternalError), ReadString(answer, "message"));
	}

	public LicenseDeactivationResult DeactivateLicense(string productName, string guid, string hwGuid)
	{
		var answer = client.Post("license/deactivate", new Dictionary<string, string?>
		{
			["productName"] = productName,
			["guid"] = guid,
			["hwGuid"] = hwGuid,
		});
		return ReadResult(answer, LicenseDeactivationResult.InternalError);
	}

	public bool ActivateFreeTrial(string productName, string guid, string hwGuid, string version)
	{
		var answer = client.Post("license/trial", new Dictionary<string, string?>
		{
			["productName"] = productName,
			["guid"] = guid,
			["hwGuid"] = hwGuid,
			["version"] = version,
		});
		// Only a JSON true counts: the string "true", the number 1 or a missing field all give
		// false.
		return answer.ValueKind == JsonValueKind.Object
			&& answer.TryGetProperty("success", out var success)
			&& success.ValueKind == JsonValueKind.True;
	}

	public void ReportUsage(string url)
	{
		client.GetText(url);
	}

	public Tuple<bool, string> GetHeadReleaseVersionUrl(string productName, string guid, string hwGuid, string version)
	{
		var answer = client.Post("release/head", new Dictionary<string, string?>
		{
			["productName"] = productName,
			["guid"] = guid,
			["hwGuid"] = hwGuid,
			["version"] = version,
		});
		// The address is returned even when no newer release is reported, as an empty string when
		// absent, so callers never get null.
		var url = ReadString(answer, "url") ?? string.Empty;
		// Both conditions are needed: {"newer":true} without a "url" string gives (false, "").
		var newer = answer.ValueKind == JsonValueKind.Object
			&& answer.TryGetProperty("newer", out var value)
			&& value.ValueKind == JsonValueKind.True
			&& url.Length > 0;
		return Tuple.Create(newer, url);
	}

	public string GetUpdates(string url)
	{
		return client.GetText(url);
	}

	/// <summary>The "result" field of the answer as the enum's member of that name; anything else is the fallback.</summary>
	private static T ReadResult<T>(JsonElement answer, T fallback) where T : struct, Enum
	{
		var text = ReadString(answer, "result");
		// TryParse also accepts numeric text such as "7", so IsDefined turns numbers that name no
		// member into the fallback; matching is case-sensitive, so "success" falls back too.
		return text != null && Enum.TryParse<T>(text, false, out var result) && Enum.IsDefined(typeof(T), result) ? result : fallback;
	}

	private static string? ReadString(JsonElement answer, string name)
	{
		// An answer that is an array, null or any other non-object yields null for every field.
		return answer.ValueKind == JsonValueKind.Object && answer.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
			? value.GetString()
			: null;
	}
}
