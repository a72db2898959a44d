// Stand-in for macOS AuthenticationServices' IASWebAuthenticationPresentationContextProviding: gives the window a web authentication session is shown over.
namespace AuthenticationServices;

public interface IASWebAuthenticationPresentationContextProviding
{
}
