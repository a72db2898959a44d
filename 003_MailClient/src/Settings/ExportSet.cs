namespace MailClient.Settings;

/// <summary>Which items of a kind (signatures and templates, certificates) a settings export writes.</summary>
public enum ExportSet
{
	/// <summary>None of them.</summary>
	None,

	/// <summary>Those the export picks: its explicit list, or the kinds its Include flags name.</summary>
	Some,

	/// <summary>All of them (an explicit list still limits the set).</summary>
	Yes,

	DontExport = None,

	Export = Some,
}
