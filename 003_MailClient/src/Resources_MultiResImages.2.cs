/*
 * Provides a set of named images as static, read-only Bitmap properties. Each one passes a fixed
 * string key to GetResourceBmp and casts the result to System.Drawing.Bitmap. The properties come
 * in families that share a base name and differ in a numeric suffix drawn from 16, 20, 24, 32, 48,
 * 64 and 128, so a caller picks both the image and its size by picking the property. No property
 * stores anything, and every read makes a fresh GetResourceBmp call. Caching, handling of a
 * missing key and ownership of the returned object are all decided inside GetResourceBmp. No call
 * order is required: any property can be read at any time, in any sequence.
 */
namespace MailClient;

#pragma warning disable 1591

internal partial class Resources_MultiResImages {
	/// <summary>
	/// Static and get-only, so it is read as Resources_MultiResImages.Details_16 without an
	/// instance, and nothing can replace the image through it. The internal modifier keeps it
	/// visible only inside this assembly.
	/// </summary>
	internal static System.Drawing.Bitmap Details_16 {
		get {
			// The explicit cast is a reference conversion. A Bitmap passes through unchanged, and
			// a null result stays null without an exception. Any other object type makes this read
			// throw InvalidCastException. There is no try/catch, so anything GetResourceBmp throws
			// also leaves the getter unchanged.
			return ((System.Drawing.Bitmap) (GetResourceBmp("Details_16")));
		}
	}

	/// <summary>
	/// Nothing is cached here, so each read of Details_20 calls GetResourceBmp again and two reads
	/// in a row make two calls. Whether both reads return the same object is up to GetResourceBmp.
	/// </summary>
	internal static System.Drawing.Bitmap Details_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Details_20")));
		}
	}

	internal static System.Drawing.Bitmap Details_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Details_24")));
		}
	}

	internal static System.Drawing.Bitmap Details_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Details_32")));
		}
	}

	internal static System.Drawing.Bitmap Details_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Details_48")));
		}
	}

	internal static System.Drawing.Bitmap Details_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Details_64")));
		}
	}

	/// <summary>
	/// The literal passed in equals the property name in every getter here. C# forbids two members
	/// with one name in a class, so no two of these getters ask for the same key. The compiler does
	/// not check the literal itself, though: a misspelt key builds without error and fails only
	/// when the property is read.
	/// </summary>
	internal static System.Drawing.Bitmap Zoom_In_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_128")));
		}
	}

	/// <summary>
	/// Within a family, the order matches an ordinal string sort of the suffixes. "128" comes
	/// before "16" because, after the shared '1', '2' sorts before '6'. The rest follows as "16"
	/// &lt; "20" &lt; "24" &lt; "32" &lt; "48" &lt; "64".
	/// </summary>
	internal static System.Drawing.Bitmap Zoom_In_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_16")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_In_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_20")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_In_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_24")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_In_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_32")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_In_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_48")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_In_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_In_64")));
		}
	}

	/// <summary>
	/// To add a size, copy a getter and change the property name and the literal together. Renaming
	/// only the property keeps loading the old key. Changing only the literal leaves a name that no
	/// longer says which image comes back.
	/// </summary>
	internal static System.Drawing.Bitmap Zoom_Out_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_128")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_Out_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_16")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_Out_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_20")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_Out_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_24")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_Out_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_32")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_Out_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_48")));
		}
	}

	internal static System.Drawing.Bitmap Zoom_Out_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Zoom_Out_64")));
		}
	}

	/// <summary>
	/// Declaration order has no effect on behaviour. Each property is independent and shares no
	/// state with its neighbours, so a new entry can go anywhere in the class.
	/// </summary>
	internal static System.Drawing.Bitmap Open_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_128")));
		}
	}

	internal static System.Drawing.Bitmap Open_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_16")));
		}
	}

	internal static System.Drawing.Bitmap Open_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_20")));
		}
	}

	internal static System.Drawing.Bitmap Open_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_24")));
		}
	}

	internal static System.Drawing.Bitmap Open_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_32")));
		}
	}

	internal static System.Drawing.Bitmap Open_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_48")));
		}
	}

	internal static System.Drawing.Bitmap Open_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Open_64")));
		}
	}

	/// <summary>
	/// The property name fixes the size at compile time. To choose a size at run time, use a switch
	/// over these properties or build the same key they use: "Save_" + 32 gives "Save_32", which is
	/// exactly the key Save_32 passes.
	/// </summary>
	internal static System.Drawing.Bitmap Save_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_128")));
		}
	}

	internal static System.Drawing.Bitmap Save_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_16")));
		}
	}

	internal static System.Drawing.Bitmap Save_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_20")));
		}
	}

	internal static System.Drawing.Bitmap Save_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_24")));
		}
	}

	internal static System.Drawing.Bitmap Save_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_32")));
		}
	}

	internal static System.Drawing.Bitmap Save_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_48")));
		}
	}

	internal static System.Drawing.Bitmap Save_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Save_64")));
		}
	}

	/// <summary>
	/// Reading this property inside a loop or a frequently raised handler repeats the
	/// GetResourceBmp call every time. A caller that needs the same image repeatedly can read it
	/// once into a local and reuse that reference.
	/// </summary>
	internal static System.Drawing.Bitmap Translate_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_128")));
		}
	}

	internal static System.Drawing.Bitmap Translate_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_16")));
		}
	}

	internal static System.Drawing.Bitmap Translate_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_20")));
		}
	}

	internal static System.Drawing.Bitmap Translate_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_24")));
		}
	}

	internal static System.Drawing.Bitmap Translate_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_32")));
		}
	}

	internal static System.Drawing.Bitmap Translate_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_48")));
		}
	}

	internal static System.Drawing.Bitmap Translate_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Translate_64")));
		}
	}

	/// <summary>
	/// The key keeps the exact casing of the name: capital "FB", then lowercase "arrow". This
	/// getter only forwards the literal, so whether another casing would also find the image
	/// depends on GetResourceBmp.
	/// </summary>
	internal static System.Drawing.Bitmap FB_arrow_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_128")));
		}
	}

	internal static System.Drawing.Bitmap FB_arrow_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_16")));
		}
	}

	internal static System.Drawing.Bitmap FB_arrow_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_20")));
		}
	}

	internal static System.Drawing.Bitmap FB_arrow_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_24")));
		}
	}

	internal static System.Drawing.Bitmap FB_arrow_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_32")));
		}
	}

	internal static System.Drawing.Bitmap FB_arrow_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_48")));
		}
	}

	internal static System.Drawing.Bitmap FB_arrow_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_arrow_64")));
		}
	}

	/// <summary>
	/// Bitmap implements IDisposable. This getter neither creates nor keeps the object it returns,
	/// so whether a caller may dispose it without affecting later reads depends on GetResourceBmp,
	/// not on this class.
	/// </summary>
	internal static System.Drawing.Bitmap FB_home_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_128")));
		}
	}

	internal static System.Drawing.Bitmap FB_home_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_16")));
		}
	}

	internal static System.Drawing.Bitmap FB_home_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_20")));
		}
	}

	internal static System.Drawing.Bitmap FB_home_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_24")));
		}
	}

	internal static System.Drawing.Bitmap FB_home_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_32")));
		}
	}

	internal static System.Drawing.Bitmap FB_home_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_48")));
		}
	}

	internal static System.Drawing.Bitmap FB_home_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("FB_home_64")));
		}
	}

	/// <summary>
	/// Any object other than a Bitmap fails the cast, including a Metafile, which is also a
	/// System.Drawing.Image. The resource behind "ReplyConv_128" must therefore come back as a
	/// Bitmap for this read to succeed.
	/// </summary>
	internal static System.Drawing.Bitmap ReplyConv_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_128")));
		}
	}

	internal static System.Drawing.Bitmap ReplyConv_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_16")));
		}
	}

	internal static System.Drawing.Bitmap ReplyConv_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_20")));
		}
	}

	internal static System.Drawing.Bitmap ReplyConv_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_24")));
		}
	}

	internal static System.Drawing.Bitmap ReplyConv_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_32")));
		}
	}

	internal static System.Drawing.Bitmap ReplyConv_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_48")));
		}
	}

	internal static System.Drawing.Bitmap ReplyConv_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ReplyConv_64")));
		}
	}

	/// <summary>
	/// These getters keep no fields and change no state in this class, so concurrent reads from
	/// several threads share nothing here. Any threading concern lies in GetResourceBmp.
	/// </summary>
	internal static System.Drawing.Bitmap Dismiss_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_128")));
		}
	}

	internal static System.Drawing.Bitmap Dismiss_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_16")));
		}
	}

	internal static System.Drawing.Bitmap Dismiss_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_20")));
		}
	}

	internal static System.Drawing.Bitmap Dismiss_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_24")));
		}
	}

	internal static System.Drawing.Bitmap Dismiss_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_32")));
		}
	}

	internal static System.Drawing.Bitmap Dismiss_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_48")));
		}
	}

	internal static System.Drawing.Bitmap Dismiss_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Dismiss_64")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_128")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_16")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_20")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_24")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_32")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_48")));
		}
	}

	internal static System.Drawing.Bitmap Snooze_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Snooze_64")));
		}
	}

	/// <summary>
	/// Base names can contain underscores themselves. Anything that splits a key into family and
	/// size must cut at the last underscore: "Receipt_delivery_48" gives "Receipt_delivery" and
	/// "48". Cutting at the first underscore would give "Receipt", which is not a family name.
	/// </summary>
	internal static System.Drawing.Bitmap Receipt_delivery_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_128")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_delivery_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_16")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_delivery_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_20")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_delivery_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_24")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_delivery_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_32")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_delivery_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_48")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_delivery_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_delivery_64")));
		}
	}

	/// <summary>
	/// Receipt_read and Receipt_delivery share the prefix "Receipt_". A prefix match on "Receipt_"
	/// catches both families, so a lookup by family has to compare the whole base name,
	/// "Receipt_read" here.
	/// </summary>
	internal static System.Drawing.Bitmap Receipt_read_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_128")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_read_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_16")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_read_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_20")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_read_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_24")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_read_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_32")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_read_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_48")));
		}
	}

	internal static System.Drawing.Bitmap Receipt_read_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Receipt_read_64")));
		}
	}

	/// <summary>
	/// The literal spells the name with a lowercase 't', "Quicktext". A key written as
	/// "QuickText_16" would be a different string, and whether it finds anything depends on how
	/// GetResourceBmp compares keys.
	/// </summary>
	internal static System.Drawing.Bitmap Quicktext_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_128")));
		}
	}

	internal static System.Drawing.Bitmap Quicktext_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_16")));
		}
	}

	internal static System.Drawing.Bitmap Quicktext_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_20")));
		}
	}

	internal static System.Drawing.Bitmap Quicktext_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_24")));
		}
	}

	internal static System.Drawing.Bitmap Quicktext_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_32")));
		}
	}

	internal static System.Drawing.Bitmap Quicktext_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_48")));
		}
	}

	internal static System.Drawing.Bitmap Quicktext_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Quicktext_64")));
		}
	}

	/// <summary>
	/// The cast lets null through. A caller that draws Completed_16 straight away therefore fails
	/// with a null reference if GetResourceBmp ever returns null. Checking the result belongs to
	/// the caller, since this getter does no checking.
	/// </summary>
	internal static System.Drawing.Bitmap Completed_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_128")));
		}
	}

	internal static System.Drawing.Bitmap Completed_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_16")));
		}
	}

	internal static System.Drawing.Bitmap Completed_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_20")));
		}
	}

	internal static System.Drawing.Bitmap Completed_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_24")));
		}
	}

	internal static System.Drawing.Bitmap Completed_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_32")));
		}
	}

	internal static System.Drawing.Bitmap Completed_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_48")));
		}
	}

	internal static System.Drawing.Bitmap Completed_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Completed_64")));
		}
	}

	/// <summary>
	/// "Inprogress" is a single word, so its keys contain one underscore: cutting "Inprogress_128"
	/// at the last underscore gives "Inprogress" and "128". This is the same result a
	/// first-underscore split would give, unlike the multi-word families.
	/// </summary>
	internal static System.Drawing.Bitmap Inprogress_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_128")));
		}
	}

	internal static System.Drawing.Bitmap Inprogress_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_16")));
		}
	}

	internal static System.Drawing.Bitmap Inprogress_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_20")));
		}
	}

	internal static System.Drawing.Bitmap Inprogress_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_24")));
		}
	}

	internal static System.Drawing.Bitmap Inprogress_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_32")));
		}
	}

	internal static System.Drawing.Bitmap Inprogress_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_48")));
		}
	}

	internal static System.Drawing.Bitmap Inprogress_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Inprogress_64")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_128")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_16")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_20")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_24")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_32")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_48")));
		}
	}

	internal static System.Drawing.Bitmap PlaySound_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("PlaySound_64")));
		}
	}

	/// <summary>
	/// Like every getter here, Popup_128 returns a Bitmap, which derives from System.Drawing.Image.
	/// It can therefore be assigned directly wherever an Image is expected, with no further
	/// conversion.
	/// </summary>
	internal static System.Drawing.Bitmap Popup_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Popup_128")));
		}
	}

	internal static System.Drawing.Bitmap Popup_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Popup_16")));
		}
	}

	internal static System.Drawing.Bitmap Popup_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Popup_20")));
		}
	}

	internal static System.Drawing.Bitmap Popup_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Popup_24")));
		}
	}

	internal static System.Drawing.Bitmap Popup_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Popup_48")));
		}
	}

	internal static System.Drawing.Bitmap Popup_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Popup_64")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_128")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_16")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_20")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_24")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_32")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_48")));
		}
	}

	internal static System.Drawing.Bitmap Tentative_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Tentative_64")));
		}
	}

	/// <summary>
	/// The parentheses around the call and around the cast only group the expression. Removing
	/// them, or writing the getter as "=&gt; (System.Drawing.Bitmap)GetResourceBmp("Repeat_128")",
	/// behaves identically.
	/// </summary>
	internal static System.Drawing.Bitmap Repeat_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_128")));
		}
	}

	internal static System.Drawing.Bitmap Repeat_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_16")));
		}
	}

	internal static System.Drawing.Bitmap Repeat_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_20")));
		}
	}

	internal static System.Drawing.Bitmap Repeat_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_24")));
		}
	}

	internal static System.Drawing.Bitmap Repeat_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_32")));
		}
	}

	internal static System.Drawing.Bitmap Repeat_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_48")));
		}
	}

	internal static System.Drawing.Bitmap Repeat_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Repeat_64")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_128")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_16")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_20")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_24")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_32")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_48")));
		}
	}

	internal static System.Drawing.Bitmap Cross_red_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Cross_red_64")));
		}
	}

	/// <summary>
	/// Building a key from a number gives the same text in any culture for these sizes.
	/// int.ToString adds no group separators, and the values are positive, so "Archive_" + 128 is
	/// always "Archive_128".
	/// </summary>
	internal static System.Drawing.Bitmap Archive_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_128")));
		}
	}

	internal static System.Drawing.Bitmap Archive_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_16")));
		}
	}

	internal static System.Drawing.Bitmap Archive_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_20")));
		}
	}

	internal static System.Drawing.Bitmap Archive_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_24")));
		}
	}

	internal static System.Drawing.Bitmap Archive_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_32")));
		}
	}

	internal static System.Drawing.Bitmap Archive_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_48")));
		}
	}

	internal static System.Drawing.Bitmap Archive_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Archive_64")));
		}
	}

	/// <summary>
	/// CopyToFolder and MoveToFolder share the ending "ToFolder". A search by that ending mixes the
	/// two families, so match on the full base name before the last underscore.
	/// </summary>
	internal static System.Drawing.Bitmap CopyToFolder_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_128")));
		}
	}

	internal static System.Drawing.Bitmap CopyToFolder_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_16")));
		}
	}

	internal static System.Drawing.Bitmap CopyToFolder_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_20")));
		}
	}

	internal static System.Drawing.Bitmap CopyToFolder_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_24")));
		}
	}

	internal static System.Drawing.Bitmap CopyToFolder_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_32")));
		}
	}

	internal static System.Drawing.Bitmap CopyToFolder_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_48")));
		}
	}

	internal static System.Drawing.Bitmap CopyToFolder_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CopyToFolder_64")));
		}
	}

	/// <summary>
	/// CreateEvent and CreateTask share the prefix "Create". As with the other families, only the
	/// whole base name identifies which set of sizes a key belongs to.
	/// </summary>
	internal static System.Drawing.Bitmap CreateEvent_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_128")));
		}
	}

	internal static System.Drawing.Bitmap CreateEvent_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_16")));
		}
	}

	internal static System.Drawing.Bitmap CreateEvent_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_20")));
		}
	}

	internal static System.Drawing.Bitmap CreateEvent_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_24")));
		}
	}

	internal static System.Drawing.Bitmap CreateEvent_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_32")));
		}
	}

	internal static System.Drawing.Bitmap CreateEvent_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_48")));
		}
	}

	internal static System.Drawing.Bitmap CreateEvent_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateEvent_64")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_128")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_16")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_20")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_24")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_32")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_48")));
		}
	}

	internal static System.Drawing.Bitmap CreateTask_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("CreateTask_64")));
		}
	}

	/// <summary>
	/// Here the first-underscore split goes wrong: "Error_outline_24" cut at its first underscore
	/// yields "Error". Cutting at its last underscore yields the correct "Error_outline" and "24".
	/// </summary>
	internal static System.Drawing.Bitmap Error_outline_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_128")));
		}
	}

	internal static System.Drawing.Bitmap Error_outline_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_16")));
		}
	}

	internal static System.Drawing.Bitmap Error_outline_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_20")));
		}
	}

	internal static System.Drawing.Bitmap Error_outline_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_24")));
		}
	}

	internal static System.Drawing.Bitmap Error_outline_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_32")));
		}
	}

	internal static System.Drawing.Bitmap Error_outline_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_48")));
		}
	}

	internal static System.Drawing.Bitmap Error_outline_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Error_outline_64")));
		}
	}

	internal static System.Drawing.Bitmap Junk_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_128")));
		}
	}

	internal static System.Drawing.Bitmap Junk_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_16")));
		}
	}

	internal static System.Drawing.Bitmap Junk_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_20")));
		}
	}

	internal static System.Drawing.Bitmap Junk_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_24")));
		}
	}

	internal static System.Drawing.Bitmap Junk_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_32")));
		}
	}

	internal static System.Drawing.Bitmap Junk_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_48")));
		}
	}

	internal static System.Drawing.Bitmap Junk_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Junk_64")));
		}
	}

	/// <summary>
	/// Because the property is static and read-only, a control can take MessageCount_16 at setup
	/// without holding a reference to this class. Each such read still performs its own
	/// GetResourceBmp call.
	/// </summary>
	internal static System.Drawing.Bitmap MessageCount_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_128")));
		}
	}

	internal static System.Drawing.Bitmap MessageCount_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_16")));
		}
	}

	internal static System.Drawing.Bitmap MessageCount_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_20")));
		}
	}

	internal static System.Drawing.Bitmap MessageCount_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_24")));
		}
	}

	internal static System.Drawing.Bitmap MessageCount_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_32")));
		}
	}

	internal static System.Drawing.Bitmap MessageCount_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_48")));
		}
	}

	internal static System.Drawing.Bitmap MessageCount_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MessageCount_64")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_128")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_16")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_20")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_24")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_32")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_48")));
		}
	}

	internal static System.Drawing.Bitmap MoveToFolder_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToFolder_64")));
		}
	}

	internal static System.Drawing.Bitmap Print_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_128")));
		}
	}

	internal static System.Drawing.Bitmap Print_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_16")));
		}
	}

	internal static System.Drawing.Bitmap Print_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_20")));
		}
	}

	internal static System.Drawing.Bitmap Print_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_24")));
		}
	}

	internal static System.Drawing.Bitmap Print_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_32")));
		}
	}

	internal static System.Drawing.Bitmap Print_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_48")));
		}
	}

	internal static System.Drawing.Bitmap Print_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Print_64")));
		}
	}

	/// <summary>
	/// Read and Unread are separate families with separate keys. A case-insensitive search for
	/// "read" matches both "Read_16" and "Unread_16", so telling them apart needs the full base
	/// name.
	/// </summary>
	internal static System.Drawing.Bitmap Read_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_128")));
		}
	}

	internal static System.Drawing.Bitmap Read_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_16")));
		}
	}

	internal static System.Drawing.Bitmap Read_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_20")));
		}
	}

	internal static System.Drawing.Bitmap Read_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_24")));
		}
	}

	internal static System.Drawing.Bitmap Read_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_32")));
		}
	}

	internal static System.Drawing.Bitmap Read_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_48")));
		}
	}

	internal static System.Drawing.Bitmap Read_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Read_64")));
		}
	}

	internal static System.Drawing.Bitmap Unread_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_128")));
		}
	}

	internal static System.Drawing.Bitmap Unread_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_16")));
		}
	}

	internal static System.Drawing.Bitmap Unread_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_20")));
		}
	}

	internal static System.Drawing.Bitmap Unread_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_24")));
		}
	}

	internal static System.Drawing.Bitmap Unread_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_32")));
		}
	}

	internal static System.Drawing.Bitmap Unread_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_48")));
		}
	}

	internal static System.Drawing.Bitmap Unread_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("Unread_64")));
		}
	}

	/// <summary>
	/// ForwardAsAttachment and ForwardAsOriginal share the prefix "ForwardAs". These are the
	/// longest keys here: "ForwardAsAttachment_128" has 23 characters, 19 for the base name plus 4
	/// for "_128".
	/// </summary>
	internal static System.Drawing.Bitmap ForwardAsAttachment_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_128")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsAttachment_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_16")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsAttachment_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_20")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsAttachment_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_24")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsAttachment_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_32")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsAttachment_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_48")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsAttachment_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsAttachment_64")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_128")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_16")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_20 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_20")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_24 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_24")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_32 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_32")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_48 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_48")));
		}
	}

	internal static System.Drawing.Bitmap ForwardAsOriginal_64 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("ForwardAsOriginal_64")));
		}
	}

	/// <summary>
	/// MoveToInbox and MoveToFolder share the prefix "MoveTo". A family lookup must compare the
	/// complete base name, so a match on "MoveTo" alone returns images from both.
	/// </summary>
	internal static System.Drawing.Bitmap MoveToInbox_128 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToInbox_128")));
		}
	}

	/// <summary>
	/// This property has no setter, like all the others, so an assignment such as MoveToInbox_16 =
	/// image does not compile. The only way to change what it returns is through whatever
	/// GetResourceBmp reads for "MoveToInbox_16".
	/// </summary>
	internal static System.Drawing.Bitmap MoveToInbox_16 {
		get {
			return ((System.Drawing.Bitmap) (GetResourceBmp("MoveToInbox_16")));
		}
	}
}
