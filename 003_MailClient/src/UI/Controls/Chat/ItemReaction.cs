namespace MailClient.UI.Controls.Chat;

/// <summary>
/// A reaction of a user to a chat message: the emoji (its name and short name, or the address of a
/// custom emoji image) and its skin tone.
/// </summary>
public class ItemReaction
{
	public ItemReaction()
	{
	}

	public ItemReaction(string name, string shortName, string userUin, string? customUrl = null, string? skinTone = null)
	{
		Name = name;
		ShortName = shortName;
		UserUin = userUin;
		CustomUrl = customUrl;
		SkinTone = skinTone;
	}

	/// <summary>
	/// The name of the emoji.
	/// </summary>
	public string Name { get; set; } = string.Empty;

	/// <summary>
	/// The short name (":thumbsup:" form) of the emoji.
	/// </summary>
	public string ShortName { get; set; } = string.Empty;

	/// <summary>
	/// The id of the user who reacted.
	/// </summary>
	public string UserUin { get; set; } = string.Empty;

	/// <summary>
	/// The image of a custom emoji, or null for a standard one.
	/// </summary>
	public string? CustomUrl { get; set; }

	/// <summary>
	/// The skin tone of the emoji, or null.
	/// </summary>
	public string? SkinTone { get; set; }
}
