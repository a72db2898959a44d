using System.Xml.Linq;

namespace MailClient.Protocols.Jabber.Registration;

/// <summary>
/// The form of an in-band registration (XEP-0077): the server's jabber:iq:register query, either
/// with the standard fields (username, password, email...) or with a data form (XEP-0004); filled
/// in, the same element goes back to the server.
/// </summary>
public class RegistrationForm
{
	public static readonly XNamespace RegisterNamespace = "jabber:iq:register";
	public static readonly XNamespace DataNamespace = "jabber:x:data";

	public RegistrationForm(XElement query)
	{
		Query = query ?? throw new ArgumentNullException(nameof(query));
	}

	/// <summary>The jabber:iq:register query element.</summary>
	public XElement Query { get; }

	/// <summary>The data form inside the query, or null for the standard fields.</summary>
	public XElement? DataForm => Query.Element(DataNamespace + "x");

	/// <summary>Whether the form has the standard fields only (no data form).</summary>
	public bool IsStandardRegistrationForm => DataForm == null;

	/// <summary>What the server tells the user about registering.</summary>
	public string Instructions => (DataForm?.Element(DataNamespace + "instructions") ?? Query.Element(RegisterNamespace + "instructions"))?.Value ?? string.Empty;

	/// <summary>The names of the fields to fill in.</summary>
	public IReadOnlyList<string> FieldNames => DataForm != null
		? DataForm.Elements(DataNamespace + "field").Where(f => (string?)f.Attribute("type") != "hidden" && (string?)f.Attribute("type") != "fixed").Select(f => (string?)f.Attribute("var") ?? string.Empty).ToList()
		: Query.Elements().Where(e => e.Name.Namespace == RegisterNamespace && e.Name.LocalName is not "instructions" and not "registered").Select(e => e.Name.LocalName).ToList();

	/// <summary>The value of a field, or null.</summary>
	public string? GetValue(string name)
	{
		if (DataForm != null)
			return DataForm.Elements(DataNamespace + "field").FirstOrDefault(f => (string?)f.Attribute("var") == name)?.Element(DataNamespace + "value")?.Value;
		return Query.Element(RegisterNamespace + name)?.Value;
	}

	public void SetValue(string name, string value)
	{
		if (DataForm != null)
		{
			var field = DataForm.Elements(DataNamespace + "field").FirstOrDefault(f => (string?)f.Attribute("var") == name);
			if (field == null)
				DataForm.Add(field = new XElement(DataNamespace + "field", new XAttribute("var", name)));
			field.Elements(DataNamespace + "value").Remove();
			field.Add(new XElement(DataNamespace + "value", value));
			return;
		}
		Query.SetElementValue(RegisterNamespace + name, value);
	}
}
