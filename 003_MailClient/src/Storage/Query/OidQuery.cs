/*
 * Matches items whose own Oid property is a ulong in the set; Oids of other types never match.
 */
namespace MailClient.Storage.Query;

/// <summary>
/// Items with some oids.
/// </summary>
public class OidQuery : QueryCondition
{
	public OidQuery(params ulong[] oids)
	{
		Oids = new HashSet<ulong>(oids);
	}

	public ISet<ulong> Oids { get; }

	public override bool Matches(object item) => GetFieldValue(item, "Oid") is ulong oid && Oids.Contains(oid);
}
