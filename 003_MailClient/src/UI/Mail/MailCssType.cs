namespace MailClient.UI.Mail;

/// <summary>
/// Where mail CSS is used; <see cref="MailCss"/> picks the CSS for each.
/// </summary>
public enum MailCssType
{
	/// <summary>Composer and internal CSS.</summary>
	All,
	/// <summary>Composer and internal CSS with the theme colours.</summary>
	AllWithColor,
	/// <summary>Composer CSS only.</summary>
	Composer,
	/// <summary>Internal (theme) CSS only.</summary>
	Internal,
	/// <summary>Internal CSS with the theme colours.</summary>
	InternalWithColor,
	/// <summary>Internal CSS reapplied after a theme change.</summary>
	NoDarkModeCSS,
	/// <summary>Composer CSS for converting a document.</summary>
	ForEditor,
	/// <summary>Reading CSS for a body.</summary>
	Body,
	/// <summary>Reading CSS for message content.</summary>
	MailContent,
	/// <summary>Body colours of a message view.</summary>
	MessageBroadcast,
	/// <summary>Body colours of an edited message.</summary>
	MessageForeground,
	/// <summary>Body colours of a web preview.</summary>
	WebPreview,
}
