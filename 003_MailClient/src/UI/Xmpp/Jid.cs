using System.Globalization;
using System.Text;

namespace Sharp.Xmpp;

/// <summary>
/// A Jabber (XMPP) address, "local@domain/resource" (RFC 7622): the local part and the resource
/// are optional, the domain is required. Parsing checks the form of each part; an address that
/// does not have it cannot be made (<see cref="ArgumentException"/>), <see cref="IsValid"/> tells
/// beforehand.
/// </summary>
public sealed class Jid : IEquatable<Jid>
{
	private const int MaxPartBytes = 1023;
	private static readonly char[] LocalPartForbidden = { '"', '&', '\'', '/', ':', '<', '>', '@' };

	public Jid(string jid)
	{
		if (!TryParse(jid, out string? local, out string domain, out string? resource, out string? error))
			throw new ArgumentException(error, nameof(jid));
		Node = local;
		Domain = domain;
		Resource = resource;
	}

	public Jid(string? node, string domain, string? resource = null)
		: this(Compose(node, domain, resource))
	{
	}

	/// <summary>The local part (the user), or null for a server address.</summary>
	public string? Node { get; }

	/// <summary>The domain (the server).</summary>
	public string Domain { get; }

	/// <summary>The resource (the connected client), or null.</summary>
	public string? Resource { get; }

	/// <summary>Whether the address has no resource.</summary>
	public bool IsBareJid => Resource == null;

	/// <summary>The address without its resource.</summary>
	public Jid GetBareJid() => IsBareJid ? this : new Jid(Node, Domain);

	/// <summary>Whether the text is a valid Jabber address.</summary>
	public static bool IsValid(string jid) => TryParse(jid, out _, out _, out _, out _);

	public override string ToString() => Compose(Node, Domain, Resource);

	public bool Equals(Jid? other)
		=> other != null
		&& string.Equals(Node, other.Node, StringComparison.OrdinalIgnoreCase)
		&& string.Equals(Domain, other.Domain, StringComparison.OrdinalIgnoreCase)
		&& string.Equals(Resource, other.Resource, StringComparison.Ordinal);

	public override bool Equals(object? obj) => Equals(obj as Jid);

	public override int GetHashCode()
		=> (Node?.ToLowerInvariant().GetHashCode() ?? 0) ^ Domain.ToLowerInvariant().GetHashCode() ^ (Resource?.GetHashCode() ?? 0);

	public static implicit operator Jid(string jid) => new Jid(jid);

	private static string Compose(string? node, string domain, string? resource)
	{
		var text = new StringBuilder();
		if (!string.IsNullOrEmpty(node))
			text.Append(node).Append('@');
		text.Append(domain);
		if (!string.IsNullOrEmpty(resource))
			text.Append('/').Append(resource);
		return text.ToString();
	}

	private static bool TryParse(string? jid, out string? local, out string domain, out string? resource, out string? error)
	{
		local = null;
		domain = string.Empty;
		resource = null;
		error = null;
		if (string.IsNullOrWhiteSpace(jid))
		{
			error = "The address is empty.";
			return false;
		}

		string text = jid!.Trim();
		// The resource is everything after the first slash; the local part ends at the first @
		// before it.
		int slash = text.IndexOf('/');
		string beforeResource = slash >= 0 ? text.Substring(0, slash) : text;
		if (slash >= 0)
		{
			resource = text.Substring(slash + 1);
			if (resource.Length == 0 || Encoding.UTF8.GetByteCount(resource) > MaxPartBytes || resource.Any(char.IsControl))
			{
				error = "The resource of the address is not valid.";
				return false;
			}
		}

		int at = beforeResource.IndexOf('@');
		string domainPart = at >= 0 ? beforeResource.Substring(at + 1) : beforeResource;
		if (at >= 0)
		{
			local = beforeResource.Substring(0, at);
			if (local.Length == 0 || Encoding.UTF8.GetByteCount(local) > MaxPartBytes
				|| local.IndexOfAny(LocalPartForbidden) >= 0 || local.Any(c => char.IsWhiteSpace(c) || char.IsControl(c)))
			{
				error = "The user part of the address is not valid.";
				return false;
			}
		}

		if (!IsValidDomain(domainPart))
		{
			error = "The server part of the address is not valid.";
			return false;
		}
		domain = domainPart.TrimEnd('.');
		return true;
	}

	private static bool IsValidDomain(string domain)
	{
		if (string.IsNullOrEmpty(domain) || Encoding.UTF8.GetByteCount(domain) > MaxPartBytes)
			return false;
		// An IPv6 literal in brackets.
		if (domain.StartsWith("[", StringComparison.Ordinal))
			return domain.EndsWith("]", StringComparison.Ordinal) && System.Net.IPAddress.TryParse(domain.Substring(1, domain.Length - 2), out _);
		string trimmed = domain.TrimEnd('.');
		if (trimmed.Length == 0)
			return false;
		string ascii;
		try
		{
			ascii = new IdnMapping().GetAscii(trimmed);
		}
		catch (ArgumentException)
		{
			return false;
		}
		foreach (string label in ascii.Split('.'))
		{
			if (label.Length == 0 || label.Length > 63 || label.StartsWith("-", StringComparison.Ordinal) || label.EndsWith("-", StringComparison.Ordinal))
				return false;
			if (!label.All(c => char.IsLetterOrDigit(c) || c == '-'))
				return false;
		}
		return true;
	}
}
