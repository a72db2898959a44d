namespace MailClient.Security;

/// <summary>How the startup master password changed.</summary>
public enum MasterPasswordChange
{
	UsePasswordProtectedStartupChanged,
	PasswordChanged,
	PasswordRemoved,
}
