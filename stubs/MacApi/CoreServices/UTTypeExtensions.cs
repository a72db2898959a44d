// Stand-in for the MacApi bridge's CoreServices type helpers: which uniform types NSAttributedString reads.
using Foundation;

namespace MacApi.CoreServices;

public static class UTTypeExtensions
{
	/// <summary>
	/// True for the text types the attributed string reader takes (plain text, HTML, RTF).
	/// </summary>
	public static bool IsSupportedByNSAttributedString(this UTType type) => type.ConformsTo(UTType.Text) && !type.ConformsTo(UTType.VCard);
}
