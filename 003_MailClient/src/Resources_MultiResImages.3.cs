/*
 * Exposes named bitmap variants as read-only static properties, each of which hands a fixed string
 * key to GetResourceBmp and returns whatever that call yields. No state is held in these getters:
 * every read of a property makes a fresh call, so any caching, sharing or failure handling lives
 * entirely in GetResourceBmp. The key string equals the property name character for character,
 * including case and underscores, and it is the only link between a property and its stored image.
 * Images come in families that share a prefix and differ by a numeric suffix, so callers pick a
 * variant by choosing the property with the suffix they need.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MailClient
{
	internal partial class Resources_MultiResImages
	{
		/// <summary>
		/// Each getter body holds only the call, so reading MoveToInbox_20 twice runs
		/// GetResourceBmp twice with the key "MoveToInbox_20"; whether both reads return the same
		/// Bitmap object is decided by that helper, not here.
		/// </summary>
		internal static Bitmap MoveToInbox_20
		{
			get
			{
				return GetResourceBmp("MoveToInbox_20");
			}
		}

		/// <summary>
		/// The compiler does not check the literal against the property name, so a typo such as
		/// changing "MoveToInbox_24" to "MoveToInbox24" still builds and only shows up when this
		/// getter runs.
		/// </summary>
		internal static Bitmap MoveToInbox_24
		{
			get
			{
				return GetResourceBmp("MoveToInbox_24");
			}
		}

		internal static Bitmap MoveToInbox_32
		{
			get
			{
				return GetResourceBmp("MoveToInbox_32");
			}
		}

		internal static Bitmap MoveToInbox_48
		{
			get
			{
				return GetResourceBmp("MoveToInbox_48");
			}
		}

		internal static Bitmap MoveToInbox_64
		{
			get
			{
				return GetResourceBmp("MoveToInbox_64");
			}
		}

		/// <summary>
		/// Within each seven-member family the 128 variant is declared first, and the rest follow
		/// in ascending order 16, 20, 24, 32, 48, 64. Declaration order carries no meaning in C#,
		/// so reordering these properties changes nothing for callers.
		/// </summary>
		internal static Bitmap OpenFile_128
		{
			get
			{
				return GetResourceBmp("OpenFile_128");
			}
		}

		internal static Bitmap OpenFile_16
		{
			get
			{
				return GetResourceBmp("OpenFile_16");
			}
		}

		internal static Bitmap OpenFile_20
		{
			get
			{
				return GetResourceBmp("OpenFile_20");
			}
		}

		internal static Bitmap OpenFile_24
		{
			get
			{
				return GetResourceBmp("OpenFile_24");
			}
		}

		internal static Bitmap OpenFile_32
		{
			get
			{
				return GetResourceBmp("OpenFile_32");
			}
		}

		internal static Bitmap OpenFile_48
		{
			get
			{
				return GetResourceBmp("OpenFile_48");
			}
		}

		internal static Bitmap OpenFile_64
		{
			get
			{
				return GetResourceBmp("OpenFile_64");
			}
		}

		/// <summary>
		/// The properties are static and get-only, so callers cannot replace an image through this
		/// class. Changing which bitmap Failed_128 yields means changing what is stored under the
		/// key "Failed_128", not editing this code.
		/// </summary>
		internal static Bitmap Failed_128
		{
			get
			{
				return GetResourceBmp("Failed_128");
			}
		}

		internal static Bitmap Failed_16
		{
			get
			{
				return GetResourceBmp("Failed_16");
			}
		}

		internal static Bitmap Failed_20
		{
			get
			{
				return GetResourceBmp("Failed_20");
			}
		}

		internal static Bitmap Failed_24
		{
			get
			{
				return GetResourceBmp("Failed_24");
			}
		}

		internal static Bitmap Failed_32
		{
			get
			{
				return GetResourceBmp("Failed_32");
			}
		}

		internal static Bitmap Failed_48
		{
			get
			{
				return GetResourceBmp("Failed_48");
			}
		}

		internal static Bitmap Failed_64
		{
			get
			{
				return GetResourceBmp("Failed_64");
			}
		}

		/// <summary>
		/// Renaming a property does not rename its key. If Ok_128 were renamed to Confirm_128 but
		/// kept the literal "Ok_128", it would still request the same image, and callers using the
		/// old name would stop compiling.
		/// </summary>
		internal static Bitmap Ok_128
		{
			get
			{
				return GetResourceBmp("Ok_128");
			}
		}

		internal static Bitmap Ok_16
		{
			get
			{
				return GetResourceBmp("Ok_16");
			}
		}

		internal static Bitmap Ok_20
		{
			get
			{
				return GetResourceBmp("Ok_20");
			}
		}

		internal static Bitmap Ok_24
		{
			get
			{
				return GetResourceBmp("Ok_24");
			}
		}

		internal static Bitmap Ok_32
		{
			get
			{
				return GetResourceBmp("Ok_32");
			}
		}

		internal static Bitmap Ok_48
		{
			get
			{
				return GetResourceBmp("Ok_48");
			}
		}

		internal static Bitmap Ok_64
		{
			get
			{
				return GetResourceBmp("Ok_64");
			}
		}

		/// <summary>
		/// The key is a compile-time constant, so GetResourceBmp receives the same string
		/// "Unknown_128" on every read. Results can differ between reads only through that helper's
		/// own behaviour.
		/// </summary>
		internal static Bitmap Unknown_128
		{
			get
			{
				return GetResourceBmp("Unknown_128");
			}
		}

		internal static Bitmap Unknown_16
		{
			get
			{
				return GetResourceBmp("Unknown_16");
			}
		}

		internal static Bitmap Unknown_20
		{
			get
			{
				return GetResourceBmp("Unknown_20");
			}
		}

		internal static Bitmap Unknown_24
		{
			get
			{
				return GetResourceBmp("Unknown_24");
			}
		}

		internal static Bitmap Unknown_32
		{
			get
			{
				return GetResourceBmp("Unknown_32");
			}
		}

		internal static Bitmap Unknown_48
		{
			get
			{
				return GetResourceBmp("Unknown_48");
			}
		}

		internal static Bitmap Unknown_64
		{
			get
			{
				return GetResourceBmp("Unknown_64");
			}
		}

		/// <summary>
		/// The numeric suffix is the only thing that separates Tick_16 from Tick_64. No member here
		/// takes the suffix as a parameter, so a caller that wants a variant by number has to map
		/// that number to a property itself.
		/// </summary>
		internal static Bitmap Tick_128
		{
			get
			{
				return GetResourceBmp("Tick_128");
			}
		}

		internal static Bitmap Tick_16
		{
			get
			{
				return GetResourceBmp("Tick_16");
			}
		}

		internal static Bitmap Tick_20
		{
			get
			{
				return GetResourceBmp("Tick_20");
			}
		}

		internal static Bitmap Tick_24
		{
			get
			{
				return GetResourceBmp("Tick_24");
			}
		}

		internal static Bitmap Tick_32
		{
			get
			{
				return GetResourceBmp("Tick_32");
			}
		}

		internal static Bitmap Tick_48
		{
			get
			{
				return GetResourceBmp("Tick_48");
			}
		}

		internal static Bitmap Tick_64
		{
			get
			{
				return GetResourceBmp("Tick_64");
			}
		}

		/// <summary>
		/// Adding a suffix to the Birthday family takes both a property here and an image stored
		/// under the exact matching key. A property without a stored image builds fine, and what a
		/// read then does depends on how GetResourceBmp treats an unknown key.
		/// </summary>
		internal static Bitmap Birthday_128
		{
			get
			{
				return GetResourceBmp("Birthday_128");
			}
		}

		internal static Bitmap Birthday_16
		{
			get
			{
				return GetResourceBmp("Birthday_16");
			}
		}

		internal static Bitmap Birthday_20
		{
			get
			{
				return GetResourceBmp("Birthday_20");
			}
		}

		internal static Bitmap Birthday_24
		{
			get
			{
				return GetResourceBmp("Birthday_24");
			}
		}

		internal static Bitmap Birthday_32
		{
			get
			{
				return GetResourceBmp("Birthday_32");
			}
		}

		internal static Bitmap Birthday_48
		{
			get
			{
				return GetResourceBmp("Birthday_48");
			}
		}

		internal static Bitmap Birthday_64
		{
			get
			{
				return GetResourceBmp("Birthday_64");
			}
		}

		/// <summary>
		/// Some names contain underscores of their own, like Form_touch, so the suffix is what
		/// follows the last underscore. For example, "Form_touch_48" splits into the family
		/// "Form_touch" and the suffix 48. Code that derives a family from a key must therefore
		/// split at the last underscore, not the first.
		/// </summary>
		internal static Bitmap Form_touch_128
		{
			get
			{
				return GetResourceBmp("Form_touch_128");
			}
		}

		internal static Bitmap Form_touch_16
		{
			get
			{
				return GetResourceBmp("Form_touch_16");
			}
		}

		internal static Bitmap Form_touch_20
		{
			get
			{
				return GetResourceBmp("Form_touch_20");
			}
		}

		internal static Bitmap Form_touch_24
		{
			get
			{
				return GetResourceBmp("Form_touch_24");
			}
		}

		internal static Bitmap Form_touch_32
		{
			get
			{
				return GetResourceBmp("Form_touch_32");
			}
		}

		internal static Bitmap Form_touch_48
		{
			get
			{
				return GetResourceBmp("Form_touch_48");
			}
		}

		internal static Bitmap Form_touch_64
		{
			get
			{
				return GetResourceBmp("Form_touch_64");
			}
		}

		/// <summary>
		/// Spellcheck shares its leading text with the SpellcheckAddItem, SpellcheckIgnore,
		/// SpellcheckIgnoreAll, SpellcheckReplace and SpellcheckReplaceAll families. Each getter
		/// passes its complete key, so "Spellcheck_16" and "SpellcheckIgnore_16" are simply two
		/// different literals, and no prefix match is involved in this code.
		/// </summary>
		internal static Bitmap Spellcheck_128
		{
			get
			{
				return GetResourceBmp("Spellcheck_128");
			}
		}

		internal static Bitmap Spellcheck_16
		{
			get
			{
				return GetResourceBmp("Spellcheck_16");
			}
		}

		internal static Bitmap Spellcheck_20
		{
			get
			{
				return GetResourceBmp("Spellcheck_20");
			}
		}

		internal static Bitmap Spellcheck_24
		{
			get
			{
				return GetResourceBmp("Spellcheck_24");
			}
		}

		internal static Bitmap Spellcheck_32
		{
			get
			{
				return GetResourceBmp("Spellcheck_32");
			}
		}

		internal static Bitmap Spellcheck_48
		{
			get
			{
				return GetResourceBmp("Spellcheck_48");
			}
		}

		internal static Bitmap Spellcheck_64
		{
			get
			{
				return GetResourceBmp("Spellcheck_64");
			}
		}

		/// <summary>
		/// Each of these families has exactly seven getters, with the suffixes 128, 16, 20, 24, 32,
		/// 48 and 64. Keeping that set complete lets a caller switch variants by swapping the
		/// suffix in the property name without hitting a gap.
		/// </summary>
		internal static Bitmap SpellcheckAddItem_128
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_128");
			}
		}

		internal static Bitmap SpellcheckAddItem_16
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_16");
			}
		}

		internal static Bitmap SpellcheckAddItem_20
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_20");
			}
		}

		internal static Bitmap SpellcheckAddItem_24
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_24");
			}
		}

		internal static Bitmap SpellcheckAddItem_32
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_32");
			}
		}

		internal static Bitmap SpellcheckAddItem_48
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_48");
			}
		}

		internal static Bitmap SpellcheckAddItem_64
		{
			get
			{
				return GetResourceBmp("SpellcheckAddItem_64");
			}
		}

		/// <summary>
		/// Every getter repeats the same one-line body. A behaviour change such as caching or a
		/// fallback therefore reaches every property with a single edit in GetResourceBmp, rather
		/// than hundreds of edits in the individual getters.
		/// </summary>
		internal static Bitmap SpellcheckIgnore_128
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_128");
			}
		}

		internal static Bitmap SpellcheckIgnore_16
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_16");
			}
		}

		internal static Bitmap SpellcheckIgnore_20
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_20");
			}
		}

		internal static Bitmap SpellcheckIgnore_24
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_24");
			}
		}

		internal static Bitmap SpellcheckIgnore_32
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_32");
			}
		}

		internal static Bitmap SpellcheckIgnore_48
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_48");
			}
		}

		internal static Bitmap SpellcheckIgnore_64
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnore_64");
			}
		}

		/// <summary>
		/// SpellcheckIgnoreAll and SpellcheckIgnore differ only by "All" in the key. Dropping those
		/// three letters from a literal here would request the key that another property already
		/// uses, rather than producing a build error.
		/// </summary>
		internal static Bitmap SpellcheckIgnoreAll_128
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_128");
			}
		}

		internal static Bitmap SpellcheckIgnoreAll_16
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_16");
			}
		}

		internal static Bitmap SpellcheckIgnoreAll_20
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_20");
			}
		}

		internal static Bitmap SpellcheckIgnoreAll_24
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_24");
			}
		}

		internal static Bitmap SpellcheckIgnoreAll_32
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_32");
			}
		}

		internal static Bitmap SpellcheckIgnoreAll_48
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_48");
			}
		}

		internal static Bitmap SpellcheckIgnoreAll_64
		{
			get
			{
				return GetResourceBmp("SpellcheckIgnoreAll_64");
			}
		}

		/// <summary>
		/// SpellcheckReplace_20 and SpellcheckReplaceAll_20 are separate properties with separate
		/// keys. Nothing here ties a family to its All counterpart, so changing the image behind
		/// one leaves the other as it was.
		/// </summary>
		internal static Bitmap SpellcheckReplace_128
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_128");
			}
		}

		internal static Bitmap SpellcheckReplace_16
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_16");
			}
		}

		internal static Bitmap SpellcheckReplace_20
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_20");
			}
		}

		internal static Bitmap SpellcheckReplace_24
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_24");
			}
		}

		internal static Bitmap SpellcheckReplace_32
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_32");
			}
		}

		internal static Bitmap SpellcheckReplace_48
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_48");
			}
		}

		internal static Bitmap SpellcheckReplace_64
		{
			get
			{
				return GetResourceBmp("SpellcheckReplace_64");
			}
		}

		/// <summary>
		/// Each Bitmap goes straight to the caller, with no copy or wrapper made in the getter.
		/// Whether a caller may dispose or alter it depends on whether GetResourceBmp hands out a
		/// shared object.
		/// </summary>
		internal static Bitmap SpellcheckReplaceAll_128
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_128");
			}
		}

		internal static Bitmap SpellcheckReplaceAll_16
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_16");
			}
		}

		internal static Bitmap SpellcheckReplaceAll_20
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_20");
			}
		}

		internal static Bitmap SpellcheckReplaceAll_24
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_24");
			}
		}

		internal static Bitmap SpellcheckReplaceAll_32
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_32");
			}
		}

		internal static Bitmap SpellcheckReplaceAll_48
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_48");
			}
		}

		internal static Bitmap SpellcheckReplaceAll_64
		{
			get
			{
				return GetResourceBmp("SpellcheckReplaceAll_64");
			}
		}

		/// <summary>
		/// The MessageFormat family is declared out of the usual order: 16, 32, 128, then 20, 24,
		/// 48, 64. Properties resolve by name, so this ordering has no effect, and all seven
		/// suffixes are still present.
		/// </summary>
		internal static Bitmap MessageFormat_16
		{
			get
			{
				return GetResourceBmp("MessageFormat_16");
			}
		}

		internal static Bitmap MessageFormat_32
		{
			get
			{
				return GetResourceBmp("MessageFormat_32");
			}
		}

		/// <summary>
		/// MessageFormat_128 sits between the 32 and 20 variants only in source position; a read
		/// still passes the single key "MessageFormat_128".
		/// </summary>
		internal static Bitmap MessageFormat_128
		{
			get
			{
				return GetResourceBmp("MessageFormat_128");
			}
		}

		internal static Bitmap MessageFormat_20
		{
			get
			{
				return GetResourceBmp("MessageFormat_20");
			}
		}

		internal static Bitmap MessageFormat_24
		{
			get
			{
				return GetResourceBmp("MessageFormat_24");
			}
		}

		internal static Bitmap MessageFormat_48
		{
			get
			{
				return GetResourceBmp("MessageFormat_48");
			}
		}

		internal static Bitmap MessageFormat_64
		{
			get
			{
				return GetResourceBmp("MessageFormat_64");
			}
		}

		/// <summary>
		/// A getter with no arguments takes no input from the caller. Any exception raised while
		/// reading Style_128 therefore comes from GetResourceBmp handling the key.
		/// </summary>
		internal static Bitmap Style_128
		{
			get
			{
				return GetResourceBmp("Style_128");
			}
		}

		internal static Bitmap Style_16
		{
			get
			{
				return GetResourceBmp("Style_16");
			}
		}

		internal static Bitmap Style_20
		{
			get
			{
				return GetResourceBmp("Style_20");
			}
		}

		internal static Bitmap Style_24
		{
			get
			{
				return GetResourceBmp("Style_24");
			}
		}

		internal static Bitmap Style_32
		{
			get
			{
				return GetResourceBmp("Style_32");
			}
		}

		internal static Bitmap Style_48
		{
			get
			{
				return GetResourceBmp("Style_48");
			}
		}

		internal static Bitmap Style_64
		{
			get
			{
				return GetResourceBmp("Style_64");
			}
		}

		/// <summary>
		/// A property read looks like a field read but does work every time. Code that draws
		/// Password_16 inside a loop makes one GetResourceBmp call per iteration unless it keeps
		/// the result in a local.
		/// </summary>
		internal static Bitmap Password_128
		{
			get
			{
				return GetResourceBmp("Password_128");
			}
		}

		internal static Bitmap Password_16
		{
			get
			{
				return GetResourceBmp("Password_16");
			}
		}

		internal static Bitmap Password_20
		{
			get
			{
				return GetResourceBmp("Password_20");
			}
		}

		internal static Bitmap Password_24
		{
			get
			{
				return GetResourceBmp("Password_24");
			}
		}

		internal static Bitmap Password_32
		{
			get
			{
				return GetResourceBmp("Password_32");
			}
		}

		internal static Bitmap Password_48
		{
			get
			{
				return GetResourceBmp("Password_48");
			}
		}

		internal static Bitmap Password_64
		{
			get
			{
				return GetResourceBmp("Password_64");
			}
		}

		/// <summary>
		/// The List_ families (circle, disc, square, decimal, lowerlatin, lowerroman, upperlatin,
		/// upperroman) share one pattern. Each key is "List_", then the style word, an underscore
		/// and the suffix, as in "List_circle_24".
		/// </summary>
		internal static Bitmap List_circle_128
		{
			get
			{
				return GetResourceBmp("List_circle_128");
			}
		}

		internal static Bitmap List_circle_16
		{
			get
			{
				return GetResourceBmp("List_circle_16");
			}
		}

		internal static Bitmap List_circle_20
		{
			get
			{
				return GetResourceBmp("List_circle_20");
			}
		}

		internal static Bitmap List_circle_24
		{
			get
			{
				return GetResourceBmp("List_circle_24");
			}
		}

		internal static Bitmap List_circle_32
		{
			get
			{
				return GetResourceBmp("List_circle_32");
			}
		}

		internal static Bitmap List_circle_48
		{
			get
			{
				return GetResourceBmp("List_circle_48");
			}
		}

		internal static Bitmap List_circle_64
		{
			get
			{
				return GetResourceBmp("List_circle_64");
			}
		}

		/// <summary>
		/// List_disc and List_circle differ only in the style word in the middle of the key. Code
		/// that builds these keys from a style name and a suffix must insert both underscores to
		/// match, as in "List_disc" + "_" + "32".
		/// </summary>
		internal static Bitmap List_disc_128
		{
			get
			{
				return GetResourceBmp("List_disc_128");
			}
		}

		internal static Bitmap List_disc_16
		{
			get
			{
				return GetResourceBmp("List_disc_16");
			}
		}

		internal static Bitmap List_disc_20
		{
			get
			{
				return GetResourceBmp("List_disc_20");
			}
		}

		internal static Bitmap List_disc_24
		{
			get
			{
				return GetResourceBmp("List_disc_24");
			}
		}

		internal static Bitmap List_disc_32
		{
			get
			{
				return GetResourceBmp("List_disc_32");
			}
		}

		internal static Bitmap List_disc_48
		{
			get
			{
				return GetResourceBmp("List_disc_48");
			}
		}

		internal static Bitmap List_disc_64
		{
			get
			{
				return GetResourceBmp("List_disc_64");
			}
		}

		/// <summary>
		/// The seven List_square getters mirror List_disc apart from the style word. Adding a
		/// suffix to one list family without the others would leave the families with different
		/// variant sets.
		/// </summary>
		internal static Bitmap List_square_128
		{
			get
			{
				return GetResourceBmp("List_square_128");
			}
		}

		internal static Bitmap List_square_16
		{
			get
			{
				return GetResourceBmp("List_square_16");
			}
		}

		internal static Bitmap List_square_20
		{
			get
			{
				return GetResourceBmp("List_square_20");
			}
		}

		internal static Bitmap List_square_24
		{
			get
			{
				return GetResourceBmp("List_square_24");
			}
		}

		internal static Bitmap List_square_32
		{
			get
			{
				return GetResourceBmp("List_square_32");
			}
		}

		internal static Bitmap List_square_48
		{
			get
			{
				return GetResourceBmp("List_square_48");
			}
		}

		internal static Bitmap List_square_64
		{
			get
			{
				return GetResourceBmp("List_square_64");
			}
		}

		/// <summary>
		/// The list style words are lowercase in both the property and the key, unlike the
		/// capitalised MoveToInbox or Spellcheck families. So List_decimal_16 passes
		/// "List_decimal_16", not "List_Decimal_16".
		/// </summary>
		internal static Bitmap List_decimal_128
		{
			get
			{
				return GetResourceBmp("List_decimal_128");
			}
		}

		internal static Bitmap List_decimal_16
		{
			get
			{
				return GetResourceBmp("List_decimal_16");
			}
		}

		internal static Bitmap List_decimal_20
		{
			get
			{
				return GetResourceBmp("List_decimal_20");
			}
		}

		internal static Bitmap List_decimal_24
		{
			get
			{
				return GetResourceBmp("List_decimal_24");
			}
		}

		internal static Bitmap List_decimal_32
		{
			get
			{
				return GetResourceBmp("List_decimal_32");
			}
		}

		internal static Bitmap List_decimal_48
		{
			get
			{
				return GetResourceBmp("List_decimal_48");
			}
		}

		internal static Bitmap List_decimal_64
		{
			get
			{
				return GetResourceBmp("List_decimal_64");
			}
		}

		/// <summary>
		/// lowerlatin is a single lowercase word with no inner underscore. "List_lowerlatin_48"
		/// therefore has exactly two underscores, and the suffix is the text after the second.
		/// </summary>
		internal static Bitmap List_lowerlatin_128
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_128");
			}
		}

		internal static Bitmap List_lowerlatin_16
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_16");
			}
		}

		internal static Bitmap List_lowerlatin_20
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_20");
			}
		}

		internal static Bitmap List_lowerlatin_24
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_24");
			}
		}

		internal static Bitmap List_lowerlatin_32
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_32");
			}
		}

		internal static Bitmap List_lowerlatin_48
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_48");
			}
		}

		internal static Bitmap List_lowerlatin_64
		{
			get
			{
				return GetResourceBmp("List_lowerlatin_64");
			}
		}

		internal static Bitmap List_lowerroman_128
		{
			get
			{
				return GetResourceBmp("List_lowerroman_128");
			}
		}

		internal static Bitmap List_lowerroman_16
		{
			get
			{
				return GetResourceBmp("List_lowerroman_16");
			}
		}

		internal static Bitmap List_lowerroman_20
		{
			get
			{
				return GetResourceBmp("List_lowerroman_20");
			}
		}

		internal static Bitmap List_lowerroman_24
		{
			get
			{
				return GetResourceBmp("List_lowerroman_24");
			}
		}

		internal static Bitmap List_lowerroman_32
		{
			get
			{
				return GetResourceBmp("List_lowerroman_32");
			}
		}

		internal static Bitmap List_lowerroman_48
		{
			get
			{
				return GetResourceBmp("List_lowerroman_48");
			}
		}

		internal static Bitmap List_lowerroman_64
		{
			get
			{
				return GetResourceBmp("List_lowerroman_64");
			}
		}

		/// <summary>
		/// The upper families keep the same all-lowercase spelling as the lower ones, and only the
		/// leading word changes. List_upperlatin_20 passes "List_upperlatin_20", with no capital
		/// inside the style word.
		/// </summary>
		internal static Bitmap List_upperlatin_128
		{
			get
			{
				return GetResourceBmp("List_upperlatin_128");
			}
		}

		internal static Bitmap List_upperlatin_16
		{
			get
			{
				return GetResourceBmp("List_upperlatin_16");
			}
		}

		internal static Bitmap List_upperlatin_20
		{
			get
			{
				return GetResourceBmp("List_upperlatin_20");
			}
		}

		internal static Bitmap List_upperlatin_24
		{
			get
			{
				return GetResourceBmp("List_upperlatin_24");
			}
		}

		internal static Bitmap List_upperlatin_32
		{
			get
			{
				return GetResourceBmp("List_upperlatin_32");
			}
		}

		internal static Bitmap List_upperlatin_48
		{
			get
			{
				return GetResourceBmp("List_upperlatin_48");
			}
		}

		internal static Bitmap List_upperlatin_64
		{
			get
			{
				return GetResourceBmp("List_upperlatin_64");
			}
		}

		/// <summary>
		/// Like every getter here, List_upperroman_64 does no validation and falls back to no
		/// nearby suffix. Asking for 64 requests exactly "List_upperroman_64".
		/// </summary>
		internal static Bitmap List_upperroman_128
		{
			get
			{
				return GetResourceBmp("List_upperroman_128");
			}
		}

		internal static Bitmap List_upperroman_16
		{
			get
			{
				return GetResourceBmp("List_upperroman_16");
			}
		}

		internal static Bitmap List_upperroman_20
		{
			get
			{
				return GetResourceBmp("List_upperroman_20");
			}
		}

		internal static Bitmap List_upperroman_24
		{
			get
			{
				return GetResourceBmp("List_upperroman_24");
			}
		}

		internal static Bitmap List_upperroman_32
		{
			get
			{
				return GetResourceBmp("List_upperroman_32");
			}
		}

		internal static Bitmap List_upperroman_48
		{
			get
			{
				return GetResourceBmp("List_upperroman_48");
			}
		}

		internal static Bitmap List_upperroman_64
		{
			get
			{
				return GetResourceBmp("List_upperroman_64");
			}
		}

		/// <summary>
		/// Left_to_right has two inner underscores, so "Left_to_right_32" has three in total.
		/// Splitting at the last one yields the family "Left_to_right" and the suffix 32.
		/// </summary>
		internal static Bitmap Left_to_right_128
		{
			get
			{
				return GetResourceBmp("Left_to_right_128");
			}
		}

		internal static Bitmap Left_to_right_16
		{
			get
			{
				return GetResourceBmp("Left_to_right_16");
			}
		}

		internal static Bitmap Left_to_right_20
		{
			get
			{
				return GetResourceBmp("Left_to_right_20");
			}
		}

		internal static Bitmap Left_to_right_24
		{
			get
			{
				return GetResourceBmp("Left_to_right_24");
			}
		}

		internal static Bitmap Left_to_right_32
		{
			get
			{
				return GetResourceBmp("Left_to_right_32");
			}
		}

		internal static Bitmap Left_to_right_48
		{
			get
			{
				return GetResourceBmp("Left_to_right_48");
			}
		}

		internal static Bitmap Left_to_right_64
		{
			get
			{
				return GetResourceBmp("Left_to_right_64");
			}
		}

		/// <summary>
		/// Right_to_left repeats the Left_to_right suffix set. The two families share nothing
		/// beyond the call to GetResourceBmp, so each set of images is requested independently.
		/// </summary>
		internal static Bitmap Right_to_left_128
		{
			get
			{
				return GetResourceBmp("Right_to_left_128");
			}
		}

		internal static Bitmap Right_to_left_16
		{
			get
			{
				return GetResourceBmp("Right_to_left_16");
			}
		}

		internal static Bitmap Right_to_left_20
		{
			get
			{
				return GetResourceBmp("Right_to_left_20");
			}
		}

		internal static Bitmap Right_to_left_24
		{
			get
			{
				return GetResourceBmp("Right_to_left_24");
			}
		}

		internal static Bitmap Right_to_left_32
		{
			get
			{
				return GetResourceBmp("Right_to_left_32");
			}
		}

		internal static Bitmap Right_to_left_48
		{
			get
			{
				return GetResourceBmp("Right_to_left_48");
			}
		}

		internal static Bitmap Right_to_left_64
		{
			get
			{
				return GetResourceBmp("Right_to_left_64");
			}
		}

		/// <summary>
		/// The folder families start with a lowercase letter in both property and key. Under a
		/// case-sensitive lookup, "Folder_128" would be a different key, so the casing here has to
		/// match the stored name.
		/// </summary>
		internal static Bitmap folder_128
		{
			get
			{
				return GetResourceBmp("folder_128");
			}
		}

		internal static Bitmap folder_16
		{
			get
			{
				return GetResourceBmp("folder_16");
			}
		}

		internal static Bitmap folder_20
		{
			get
			{
				return GetResourceBmp("folder_20");
			}
		}

		internal static Bitmap folder_24
		{
			get
			{
				return GetResourceBmp("folder_24");
			}
		}

		internal static Bitmap folder_32
		{
			get
			{
				return GetResourceBmp("folder_32");
			}
		}

		internal static Bitmap folder_48
		{
			get
			{
				return GetResourceBmp("folder_48");
			}
		}

		internal static Bitmap folder_64
		{
			get
			{
				return GetResourceBmp("folder_64");
			}
		}

		/// <summary>
		/// Each folder subfamily (draft, inbox, junk, outbox, unread) adds its word after
		/// "folder_". So "folder_draft_16" and "folder_16" are unrelated keys, even though one
		/// begins with the other's family prefix.
		/// </summary>
		internal static Bitmap folder_draft_128
		{
			get
			{
				return GetResourceBmp("folder_draft_128");
			}
		}

		internal static Bitmap folder_draft_16
		{
			get
			{
				return GetResourceBmp("folder_draft_16");
			}
		}

		internal static Bitmap folder_draft_20
		{
			get
			{
				return GetResourceBmp("folder_draft_20");
			}
		}

		internal static Bitmap folder_draft_24
		{
			get
			{
				return GetResourceBmp("folder_draft_24");
			}
		}

		internal static Bitmap folder_draft_32
		{
			get
			{
				return GetResourceBmp("folder_draft_32");
			}
		}

		internal static Bitmap folder_draft_48
		{
			get
			{
				return GetResourceBmp("folder_draft_48");
			}
		}

		internal static Bitmap folder_draft_64
		{
			get
			{
				return GetResourceBmp("folder_draft_64");
			}
		}

		/// <summary>
		/// The folder_inbox keys and the MoveToInbox keys differ in both wording and casing.
		/// Nothing in this code links them, so changing the images behind one set leaves the other
		/// unchanged.
		/// </summary>
		internal static Bitmap folder_inbox_128
		{
			get
			{
				return GetResourceBmp("folder_inbox_128");
			}
		}

		internal static Bitmap folder_inbox_16
		{
			get
			{
				return GetResourceBmp("folder_inbox_16");
			}
		}

		internal static Bitmap folder_inbox_20
		{
			get
			{
				return GetResourceBmp("folder_inbox_20");
			}
		}

		internal static Bitmap folder_inbox_24
		{
			get
			{
				return GetResourceBmp("folder_inbox_24");
			}
		}

		internal static Bitmap folder_inbox_32
		{
			get
			{
				return GetResourceBmp("folder_inbox_32");
			}
		}

		internal static Bitmap folder_inbox_48
		{
			get
			{
				return GetResourceBmp("folder_inbox_48");
			}
		}

		internal static Bitmap folder_inbox_64
		{
			get
			{
				return GetResourceBmp("folder_inbox_64");
			}
		}

		/// <summary>
		/// These static properties need no instance, so code anywhere in the same assembly can read
		/// Resources_MultiResImages.folder_junk_24 directly. The internal modifiers keep them out
		/// of other assemblies.
		/// </summary>
		internal static Bitmap folder_junk_128
		{
			get
			{
				return GetResourceBmp("folder_junk_128");
			}
		}

		internal static Bitmap folder_junk_16
		{
			get
			{
				return GetResourceBmp("folder_junk_16");
			}
		}

		internal static Bitmap folder_junk_20
		{
			get
			{
				return GetResourceBmp("folder_junk_20");
			}
		}

		internal static Bitmap folder_junk_24
		{
			get
			{
				return GetResourceBmp("folder_junk_24");
			}
		}

		internal static Bitmap folder_junk_32
		{
			get
			{
				return GetResourceBmp("folder_junk_32");
			}
		}

		internal static Bitmap folder_junk_48
		{
			get
			{
				return GetResourceBmp("folder_junk_48");
			}
		}

		internal static Bitmap folder_junk_64
		{
			get
			{
				return GetResourceBmp("folder_junk_64");
			}
		}

		/// <summary>
		/// These getters take no lock and hold no state of their own. What concurrent reads of
		/// folder_outbox_32 from several threads do is therefore set entirely by GetResourceBmp.
		/// </summary>
		internal static Bitmap folder_outbox_128
		{
			get
			{
				return GetResourceBmp("folder_outbox_128");
			}
		}

		internal static Bitmap folder_outbox_16
		{
			get
			{
				return GetResourceBmp("folder_outbox_16");
			}
		}

		internal static Bitmap folder_outbox_20
		{
			get
			{
				return GetResourceBmp("folder_outbox_20");
			}
		}

		internal static Bitmap folder_outbox_24
		{
			get
			{
				return GetResourceBmp("folder_outbox_24");
			}
		}

		internal static Bitmap folder_outbox_32
		{
			get
			{
				return GetResourceBmp("folder_outbox_32");
			}
		}

		internal static Bitmap folder_outbox_48
		{
			get
			{
				return GetResourceBmp("folder_outbox_48");
			}
		}

		internal static Bitmap folder_outbox_64
		{
			get
			{
				return GetResourceBmp("folder_outbox_64");
			}
		}

		internal static Bitmap folder_unread_128
		{
			get
			{
				return GetResourceBmp("folder_unread_128");
			}
		}

		internal static Bitmap folder_unread_16
		{
			get
			{
				return GetResourceBmp("folder_unread_16");
			}
		}

		internal static Bitmap folder_unread_20
		{
			get
			{
				return GetResourceBmp("folder_unread_20");
			}
		}

		internal static Bitmap folder_unread_24
		{
			get
			{
				return GetResourceBmp("folder_unread_24");
			}
		}

		internal static Bitmap folder_unread_32
		{
			get
			{
				return GetResourceBmp("folder_unread_32");
			}
		}

		internal static Bitmap folder_unread_48
		{
			get
			{
				return GetResourceBmp("folder_unread_48");
			}
		}

		internal static Bitmap folder_unread_64
		{
			get
			{
				return GetResourceBmp("folder_unread_64");
			}
		}

		/// <summary>
		/// The Attachment_small family is declared here with only two getters, suffixes 128 and 16.
		/// Like the others, each passes its exact property name as the key.
		/// </summary>
		internal static Bitmap Attachment_small_128
		{
			get
			{
				return GetResourceBmp("Attachment_small_128");
			}
		}

		/// <summary>
		/// Any variant added after this getter must keep the same rule, with the literal matching
		/// the property name exactly, since the string is all that selects the image.
		/// </summary>
		internal static Bitmap Attachment_small_16
		{
			get
			{
				return GetResourceBmp("Attachment_small_16");
			}
		}
	}
}
