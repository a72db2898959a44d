namespace MailClient.Authentication;

public interface IASWebAuthenticationPresentationContextProviding
{
}
