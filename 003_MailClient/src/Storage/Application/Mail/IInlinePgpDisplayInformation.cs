namespace MailClient.Storage.Application.Mail;

/// <summary>
/// Display information of a text with inline PGP blocks: each block is replaced by what the given function makes of it.
/// </summary>
public interface IInlinePgpDisplayInformation : IDisplayInformation
{
	Stream GetContentStreamAndPgpBlocks(Func<string, System.Threading.Tasks.Task<string>> replacePgpBlock);
}
