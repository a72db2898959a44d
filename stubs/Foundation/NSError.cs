// Stand-in for macOS Foundation's NSError: an error with a domain, a code and user info.
namespace Foundation;

public class NSError : NSObject
{
	public NSError(NSString domain, nint code, NSDictionary? userInfo = null)
	{
		Domain = domain.ToString();
		Code = code;
		UserInfo = userInfo ?? new NSDictionary();
	}

	public static NSString LocalizedDescriptionKey { get; } = new NSString("NSLocalizedDescription");

	public static NSError FromDomain(NSString domain, nint code, NSDictionary? userInfo) => new NSError(domain, code, userInfo);

	public string Domain { get; }

	public nint Code { get; }

	public NSDictionary UserInfo { get; }

	public string LocalizedDescription => UserInfo[LocalizedDescriptionKey]?.ToString() ?? $"The operation couldn't be completed. ({Domain} error {Code}.)";

	/// <summary>
	/// Foundation's description also lists the user info when there is any, but this text ends
	/// after the localized description.
	/// </summary>
	public override string ToString() => $"Error Domain={Domain} Code={Code} \"{LocalizedDescription}\"";
}
