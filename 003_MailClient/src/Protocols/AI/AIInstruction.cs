namespace MailClient.Protocols.AI;

/// <summary>
/// What the writing assistant is asked to do with the selected text; the compose window keeps it in
/// the Tag of each AI button and menu item. <see cref="None"/> (the plain AI button) asks for no preset
/// instruction, like <see cref="Custom"/>: the user writes the instruction.
/// </summary>
public enum AIInstruction
{
	None,
	Custom,
	Shorten,
	Lengthen,
	Proofread,
	Rephrase,
	RewriteInMyVoice,
	Translate,
}
