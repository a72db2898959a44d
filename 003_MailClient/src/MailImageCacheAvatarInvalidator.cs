using System.Windows.Forms;
using MailClient.Accounts;

namespace MailClient;

/// <summary>
/// Follows the avatar settings: turns the avatar manager's web lookup on or off and has the open
/// windows draw the avatars of their messages again.
/// </summary>
public class MailImageCacheAvatarInvalidator : IDisposable
{
	private readonly AccountManager accountManager;
	private bool disposed;

	public MailImageCacheAvatarInvalidator(AccountManager accountManager)
	{
		this.accountManager = accountManager;
	}

	public void OnUseAvatarLookupSettingChanged(bool useAvatarLookup)
	{
		if (disposed)
			return;
		Program.AvatarManager.AvatarLookupEnabled = useAvatarLookup;
		Invalidate();
	}

	public void OnShowMonogramAvatarsSettingChanged(bool showMonogramAvatars)
	{
		if (disposed)
			return;
		Invalidate();
	}

	private static void Invalidate()
	{
		foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			form.Invalidate(true);
	}

	public void Dispose()
	{
		disposed = true;
	}
}
