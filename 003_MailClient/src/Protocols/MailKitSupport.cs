using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Forms;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace MailClient.Protocols;

/// <summary>What the MailKit accounts share: connecting, and turning messages to and from stored items.</summary>
internal static class MailKitSupport
{
	public static SecureSocketOptions ToSocketOptions(TlsType ssl) => ssl == TlsType.SSL2 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable;

	/// <summary>Connects and signs in (when credentials are given), checking the server's certificate with the program's policy.</summary>
	public static void ConnectAndAuthenticate(MailService client, IInteractionController interactionController, string host, int port, TlsType ssl, System.Net.NetworkCredential? credentials, CancellationToken cancellationToken)
	{
		client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
			interactionController.ValidateCertificate(host, certificate, chain, errors, CancellationToken.None);
		client.Connect(host, port, ToSocketOptions(ssl), cancellationToken);
		if (credentials != null)
			client.Authenticate(credentials, cancellationToken);
	}

	/// <summary>A protocol logger writing to the account's protocol log when logging is on.</summary>
	public static IProtocolLogger CreateLogger(IInteractionController interactionController, IAccountConfiguration configuration)
	{
		TextWriter? writer = configuration.EnableLog ? interactionController.GetProtocolLog(configuration) : null;
		return (Imap.ImapAccount.LoggerFactory ?? new Imap.LoggerFactory()).Create(writer);
	}

	/// <summary>Stores a fetched message into a folder under its server id.</summary>
	public static MailItem Store(Folder folder, MimeMessage message, string uniqueId, bool seen, bool flagged)
	{
		byte[] raw;
		using (var stream = new MemoryStream())
		{
			message.WriteTo(stream);
			raw = stream.ToArray();
		}
		var item = new MailItem(new MailParser(raw))
		{
			UniqueId = uniqueId,
			ReceivedDate = message.Date == DateTimeOffset.MinValue ? DateTime.Now : message.Date.LocalDateTime,
			Size = raw.Length,
		};
		var flags = MailFlags.None;
		if (seen)
			flags |= MailFlags.Seen;
		if (flagged)
			flags |= MailFlags.Flagged;
		item.Flags = flags;
		folder.MailItems.Add(item);
		return item;
	}

	/// <summary>The message of a stored item, as MimeKit reads it.</summary>
	public static MimeMessage ToMimeMessage(MailItem item)
	{
		var mail = item.Mail ?? throw new InvalidOperationException("The message has no content.");
		using var stream = new MemoryStream();
		using (var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false), 4096, true) { NewLine = "\r\n" })
		{
			foreach (var header in mail.Headers)
			{
				if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || header.Key.Equals("MIME-Version", StringComparison.OrdinalIgnoreCase))
					continue;
				writer.WriteLine(header.Key + ": " + header.Value);
			}
			writer.WriteLine("MIME-Version: 1.0");
		}
		MimeConverter.ToEntity(mail.MimeStructure).WriteTo(stream);
		stream.Position = 0;
		return MimeMessage.Load(stream);
	}
}
