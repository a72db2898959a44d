// Stand-in for macOS AuthenticationServices' ASWebAuthenticationSessionError: why a web authentication session ended without a callback URL.
namespace AuthenticationServices;

public enum ASWebAuthenticationSessionError : long
{
	CanceledLogin = 1,
	PresentationContextNotProvided = 2,
	PresentationContextInvalid = 3,
}
