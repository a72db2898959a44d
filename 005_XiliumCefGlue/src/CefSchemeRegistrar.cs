using System.Collections.Generic;

namespace Xilium.CefGlue;

/// <summary>
/// Collects the custom schemes an application declares, with their options.
/// </summary>
public sealed class CefSchemeRegistrar
{
	private readonly Dictionary<string, CefSchemeOptions> schemes = new Dictionary<string, CefSchemeOptions>();

	internal CefSchemeRegistrar()
	{
	}

	internal IReadOnlyDictionary<string, CefSchemeOptions> Schemes => schemes;

	/// <summary>
	/// Returns false when the scheme was already declared; names are kept lower case.
	/// </summary>
	public bool AddCustomScheme(string schemeName, CefSchemeOptions options)
	{
		if (string.IsNullOrEmpty(schemeName))
			return false;
		var name = schemeName.ToLowerInvariant();
		if (schemes.ContainsKey(name))
			return false;
		schemes[name] = options;
		return true;
	}
}
