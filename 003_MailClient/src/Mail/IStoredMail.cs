namespace MailClient.Mail;

/// <summary>A message kept in the store, known there by its GUID.</summary>
public interface IStoredMail : IMail
{
	Guid Guid { get; }
}
