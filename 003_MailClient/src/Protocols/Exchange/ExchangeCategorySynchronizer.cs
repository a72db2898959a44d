namespace MailClient.Protocols.Exchange;

/// <summary>
/// Keeps the categories of an Exchange mailbox in step with the local ones. Exchange stores a
/// category's colour as one of its 25 presets (preset0 ... preset24), so a local category colour
/// has to be one of these.
/// </summary>
public class ExchangeCategorySynchronizer
{
	/// <summary>
	/// The colours of Exchange's category presets as RGB values (0xRRGGBB, the form local categories
	/// keep their colour in), in preset order (preset0 first).
	/// </summary>
	public static IReadOnlyList<int> AvailableColors { get; } = new[]
	{
		0xE7A1A2, // preset0, red
		0xF9BA89, // preset1, orange
		0xF7DD8F, // preset2, brown
		0xFCFA90, // preset3, yellow
		0x78D168, // preset4, green
		0x9FDCC9, // preset5, teal
		0xC6D2B0, // preset6, olive
		0x9DB7E8, // preset7, blue
		0xB5A1E2, // preset8, purple
		0xDAAEC2, // preset9, cranberry
		0xDAD9DC, // preset10, steel
		0x6B7994, // preset11, dark steel
		0xBFBFBF, // preset12, gray
		0x6F6F6F, // preset13, dark gray
		0x4F4F4F, // preset14, black
		0xC11A25, // preset15, dark red
		0xE2620D, // preset16, dark orange
		0xC79930, // preset17, dark brown
		0xB9B300, // preset18, dark yellow
		0x368F2B, // preset19, dark green
		0x329B7A, // preset20, dark teal
		0x778B45, // preset21, dark olive
		0x2858A5, // preset22, dark blue
		0x5C3FA3, // preset23, dark purple
		0x93446B, // preset24, dark cranberry
	};
}
