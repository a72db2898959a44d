namespace MailClient.Avatar;

public class AvatarManager
{
	protected bool avatarLookupEnabled;

	/// <summary>Whether the user is online: avatars are looked up on the web only then.</summary>
	public bool UserOnline { get; set; }

	/// <summary>Whether avatars are looked up on the web; a change is passed to OnAvatarLookupEnabledChanged.</summary>
	public bool AvatarLookupEnabled
	{
		get => avatarLookupEnabled;
		set
		{
			if (avatarLookupEnabled == value)
				return;
			avatarLookupEnabled = value;
			OnAvatarLookupEnabledChanged(value);
		}
	}

	protected virtual void OnAvatarLookupEnabledChanged(bool enable)
	{
	}
}
