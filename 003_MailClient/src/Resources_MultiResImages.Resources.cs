/*
 * Serves bitmaps stored in the resources embedded under the base name
 * MailClient.Resources_MultiResImages, with one static property per stored image. Each property
 * passes its own name, taken with nameof, to GetResourceBmp. GetResourceBmp asks the lazily
 * created ResourceManager for that object in resourceCulture and casts the result to Bitmap. Every
 * name is an image name followed by an underscore and a number, and each image name comes in four
 * to seven numbered variants, so choosing a variant means choosing a property. Setting Culture
 * redirects every later read from this class; left null, lookups follow the calling thread's
 * CurrentUICulture.
 */
namespace MailClient;

/// <summary>
/// The resource lookup behind the multi-resolution images, and the image properties that the other parts of this class do not declare.
/// </summary>
internal partial class Resources_MultiResImages
{
	/// <summary>
	/// Null until the ResourceManager getter first runs. GetResourceBmp reaches the manager only
	/// through that getter, so the manager always exists by the time an image is read.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Left null, this makes GetObject use the calling thread's CurrentUICulture, so threads with
	/// different UI cultures can be served from different culture resources by the same property.
	/// Assigning Culture pins every image lookup in this class to one culture. The culture fields
	/// of other resource classes are not affected.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		// Creates the manager on first use and returns the stored one afterwards. All images
		// therefore come through a single manager, whose per-culture resource sets are loaded once
		// and then reused.
		get
		{
			// Testing with ReferenceEquals keeps any overloaded equality operator out of the null
			// check.
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The base name and the assembly of Resources_MultiResImages together locate the
				// embedded resources. When neither the requested culture nor the neutral resources
				// can be found, GetObject throws MissingManifestResourceException instead of
				// returning null.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources_MultiResImages", typeof(Resources_MultiResImages).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		// Reports only the value last assigned. Null here does not mean no culture; it means the
		// thread's CurrentUICulture at the time of each lookup.
		get => resourceCulture;
		// Takes effect on the next image read, since no bitmap is kept in this class. A Bitmap
		// obtained before the change is not replaced.
		set => resourceCulture = value;
	}

	/// <summary>
	/// Reads the image stored under the given name.
	/// </summary>
	private static global::System.Drawing.Bitmap GetResourceBmp(string name) => (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, resourceCulture);

	/// <summary>
	/// Reading this property calls GetResourceBmp with the key "AgendaBoth_128", which nameof
	/// produces at compile time. GetObject returns the stored object, or null when no culture holds
	/// that key. The cast then passes null through as a null Bitmap, but throws
	/// InvalidCastException if the stored object is not a Bitmap.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaBoth_128 => GetResourceBmp(nameof(AgendaBoth_128));
	/// <summary>
	/// Because each key comes from nameof, renaming a property also renames the key it looks up.
	/// The resource entry must be renamed with it, or the property starts returning null.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaBoth_16 => GetResourceBmp(nameof(AgendaBoth_16));
	internal static global::System.Drawing.Bitmap AgendaBoth_32 => GetResourceBmp(nameof(AgendaBoth_32));
	internal static global::System.Drawing.Bitmap AgendaBoth_48 => GetResourceBmp(nameof(AgendaBoth_48));
	/// <summary>
	/// Only five AgendaBoth variants appear in this list: 128, 16, 32, 48 and 64. Code that picks a
	/// variant by its number must not assume a 20 or a 24 here.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaBoth_64 => GetResourceBmp(nameof(AgendaBoth_64));
	internal static global::System.Drawing.Bitmap AgendaForward_128 => GetResourceBmp(nameof(AgendaForward_128));
	internal static global::System.Drawing.Bitmap AgendaForward_16 => GetResourceBmp(nameof(AgendaForward_16));
	/// <summary>
	/// Within one image name the variants run 128, 16, 20, 24, 32, 48, 64 because names are ordered
	/// character by character. Comparing "_128" with "_16", the second digit 2 sorts before 6, so
	/// 128 comes first.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaForward_20 => GetResourceBmp(nameof(AgendaForward_20));
	internal static global::System.Drawing.Bitmap AgendaForward_24 => GetResourceBmp(nameof(AgendaForward_24));
	internal static global::System.Drawing.Bitmap AgendaForward_32 => GetResourceBmp(nameof(AgendaForward_32));
	internal static global::System.Drawing.Bitmap AgendaForward_48 => GetResourceBmp(nameof(AgendaForward_48));
	internal static global::System.Drawing.Bitmap AgendaForward_64 => GetResourceBmp(nameof(AgendaForward_64));
	/// <summary>
	/// Each read repeats the manager call and keeps nothing. A caller that needs the same bitmap
	/// several times can hold the returned reference rather than reading the property again.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaMail_128 => GetResourceBmp(nameof(AgendaMail_128));
	internal static global::System.Drawing.Bitmap AgendaMail_16 => GetResourceBmp(nameof(AgendaMail_16));
	internal static global::System.Drawing.Bitmap AgendaMail_20 => GetResourceBmp(nameof(AgendaMail_20));
	internal static global::System.Drawing.Bitmap AgendaMail_24 => GetResourceBmp(nameof(AgendaMail_24));
	internal static global::System.Drawing.Bitmap AgendaMail_32 => GetResourceBmp(nameof(AgendaMail_32));
	internal static global::System.Drawing.Bitmap AgendaMail_48 => GetResourceBmp(nameof(AgendaMail_48));
	internal static global::System.Drawing.Bitmap AgendaMail_64 => GetResourceBmp(nameof(AgendaMail_64));
	/// <summary>
	/// Every variant is its own resource entry, found by its own key. AgendaNoDay_32 is not
	/// produced by scaling AgendaNoDay_64 or any other entry in this code.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaNoDay_128 => GetResourceBmp(nameof(AgendaNoDay_128));
	internal static global::System.Drawing.Bitmap AgendaNoDay_16 => GetResourceBmp(nameof(AgendaNoDay_16));
	internal static global::System.Drawing.Bitmap AgendaNoDay_20 => GetResourceBmp(nameof(AgendaNoDay_20));
	internal static global::System.Drawing.Bitmap AgendaNoDay_24 => GetResourceBmp(nameof(AgendaNoDay_24));
	internal static global::System.Drawing.Bitmap AgendaNoDay_32 => GetResourceBmp(nameof(AgendaNoDay_32));
	internal static global::System.Drawing.Bitmap AgendaNoDay_48 => GetResourceBmp(nameof(AgendaNoDay_48));
	internal static global::System.Drawing.Bitmap AgendaNoDay_64 => GetResourceBmp(nameof(AgendaNoDay_64));
	/// <summary>
	/// The getter takes no parameter and has no state of its own, so the variant is fixed by which
	/// property is read. Choosing a variant at run time means choosing among these properties, for
	/// example with a switch on the number.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaReply_128 => GetResourceBmp(nameof(AgendaReply_128));
	internal static global::System.Drawing.Bitmap AgendaReply_16 => GetResourceBmp(nameof(AgendaReply_16));
	internal static global::System.Drawing.Bitmap AgendaReply_20 => GetResourceBmp(nameof(AgendaReply_20));
	internal static global::System.Drawing.Bitmap AgendaReply_24 => GetResourceBmp(nameof(AgendaReply_24));
	internal static global::System.Drawing.Bitmap AgendaReply_32 => GetResourceBmp(nameof(AgendaReply_32));
	internal static global::System.Drawing.Bitmap AgendaReply_48 => GetResourceBmp(nameof(AgendaReply_48));
	internal static global::System.Drawing.Bitmap AgendaReply_64 => GetResourceBmp(nameof(AgendaReply_64));
	/// <summary>
	/// The key is compared case-sensitively, since the manager's IgnoreCase is never set here. The
	/// stored entry must therefore be spelled AgendaUnread_16 with exactly this casing.
	/// </summary>
	internal static global::System.Drawing.Bitmap AgendaUnread_128 => GetResourceBmp(nameof(AgendaUnread_128));
	internal static global::System.Drawing.Bitmap AgendaUnread_16 => GetResourceBmp(nameof(AgendaUnread_16));
	internal static global::System.Drawing.Bitmap AgendaUnread_20 => GetResourceBmp(nameof(AgendaUnread_20));
	internal static global::System.Drawing.Bitmap AgendaUnread_24 => GetResourceBmp(nameof(AgendaUnread_24));
	internal static global::System.Drawing.Bitmap AgendaUnread_32 => GetResourceBmp(nameof(AgendaUnread_32));
	internal static global::System.Drawing.Bitmap AgendaUnread_48 => GetResourceBmp(nameof(AgendaUnread_48));
	internal static global::System.Drawing.Bitmap AgendaUnread_64 => GetResourceBmp(nameof(AgendaUnread_64));
	/// <summary>
	/// The Agenda_ variants follow every longer Agenda name because the ordering is ordinal. The
	/// underscore (0x5F) sorts after any uppercase letter, so AgendaUnread_64 precedes Agenda_128.
	/// </summary>
	internal static global::System.Drawing.Bitmap Agenda_128 => GetResourceBmp(nameof(Agenda_128));
	internal static global::System.Drawing.Bitmap Agenda_16 => GetResourceBmp(nameof(Agenda_16));
	internal static global::System.Drawing.Bitmap Agenda_20 => GetResourceBmp(nameof(Agenda_20));
	internal static global::System.Drawing.Bitmap Agenda_24 => GetResourceBmp(nameof(Agenda_24));
	internal static global::System.Drawing.Bitmap Agenda_32 => GetResourceBmp(nameof(Agenda_32));
	internal static global::System.Drawing.Bitmap Agenda_48 => GetResourceBmp(nameof(Agenda_48));
	internal static global::System.Drawing.Bitmap Agenda_64 => GetResourceBmp(nameof(Agenda_64));
	/// <summary>
	/// AttachmentHistory_ comes before Attachment_ for the same reason: the uppercase H sorts
	/// before the underscore.
	/// </summary>
	internal static global::System.Drawing.Bitmap AttachmentHistory_128 => GetResourceBmp(nameof(AttachmentHistory_128));
	internal static global::System.Drawing.Bitmap AttachmentHistory_16 => GetResourceBmp(nameof(AttachmentHistory_16));
	internal static global::System.Drawing.Bitmap AttachmentHistory_20 => GetResourceBmp(nameof(AttachmentHistory_20));
	internal static global::System.Drawing.Bitmap AttachmentHistory_24 => GetResourceBmp(nameof(AttachmentHistory_24));
	internal static global::System.Drawing.Bitmap AttachmentHistory_32 => GetResourceBmp(nameof(AttachmentHistory_32));
	internal static global::System.Drawing.Bitmap AttachmentHistory_48 => GetResourceBmp(nameof(AttachmentHistory_48));
	internal static global::System.Drawing.Bitmap AttachmentHistory_64 => GetResourceBmp(nameof(AttachmentHistory_64));
	/// <summary>
	/// Only four Attachment variants appear in this list: 128, 16, 32 and 48. A caller wanting 20,
	/// 24 or 64 has no property of that name to read.
	/// </summary>
	internal static global::System.Drawing.Bitmap Attachment_128 => GetResourceBmp(nameof(Attachment_128));
	internal static global::System.Drawing.Bitmap Attachment_16 => GetResourceBmp(nameof(Attachment_16));
	internal static global::System.Drawing.Bitmap Attachment_32 => GetResourceBmp(nameof(Attachment_32));
	internal static global::System.Drawing.Bitmap Attachment_48 => GetResourceBmp(nameof(Attachment_48));
	/// <summary>
	/// Bold through Day each list all seven variants, from 128 down to 16 and then up to 64 in the
	/// ordering described above.
	/// </summary>
	internal static global::System.Drawing.Bitmap Bold_128 => GetResourceBmp(nameof(Bold_128));
	internal static global::System.Drawing.Bitmap Bold_16 => GetResourceBmp(nameof(Bold_16));
	internal static global::System.Drawing.Bitmap Bold_20 => GetResourceBmp(nameof(Bold_20));
	internal static global::System.Drawing.Bitmap Bold_24 => GetResourceBmp(nameof(Bold_24));
	internal static global::System.Drawing.Bitmap Bold_32 => GetResourceBmp(nameof(Bold_32));
	internal static global::System.Drawing.Bitmap Bold_48 => GetResourceBmp(nameof(Bold_48));
	internal static global::System.Drawing.Bitmap Bold_64 => GetResourceBmp(nameof(Bold_64));
	internal static global::System.Drawing.Bitmap BusinessCard_128 => GetResourceBmp(nameof(BusinessCard_128));
	internal static global::System.Drawing.Bitmap BusinessCard_16 => GetResourceBmp(nameof(BusinessCard_16));
	internal static global::System.Drawing.Bitmap BusinessCard_20 => GetResourceBmp(nameof(BusinessCard_20));
	internal static global::System.Drawing.Bitmap BusinessCard_24 => GetResourceBmp(nameof(BusinessCard_24));
	internal static global::System.Drawing.Bitmap BusinessCard_32 => GetResourceBmp(nameof(BusinessCard_32));
	internal static global::System.Drawing.Bitmap BusinessCard_48 => GetResourceBmp(nameof(BusinessCard_48));
	internal static global::System.Drawing.Bitmap BusinessCard_64 => GetResourceBmp(nameof(BusinessCard_64));
	/// <summary>
	/// The first read for a culture loads that culture's resource set into the manager. Later reads
	/// for the same culture, from any property here, reuse it.
	/// </summary>
	internal static global::System.Drawing.Bitmap CenterAlign_128 => GetResourceBmp(nameof(CenterAlign_128));
	internal static global::System.Drawing.Bitmap CenterAlign_16 => GetResourceBmp(nameof(CenterAlign_16));
	internal static global::System.Drawing.Bitmap CenterAlign_20 => GetResourceBmp(nameof(CenterAlign_20));
	internal static global::System.Drawing.Bitmap CenterAlign_24 => GetResourceBmp(nameof(CenterAlign_24));
	internal static global::System.Drawing.Bitmap CenterAlign_32 => GetResourceBmp(nameof(CenterAlign_32));
	internal static global::System.Drawing.Bitmap CenterAlign_48 => GetResourceBmp(nameof(CenterAlign_48));
	internal static global::System.Drawing.Bitmap CenterAlign_64 => GetResourceBmp(nameof(CenterAlign_64));
	/// <summary>
	/// Reads of different properties share no state other than the manager and resourceCulture.
	/// Reading Clear_16 therefore has no effect on what Clear_64 returns.
	/// </summary>
	internal static global::System.Drawing.Bitmap Clear_128 => GetResourceBmp(nameof(Clear_128));
	internal static global::System.Drawing.Bitmap Clear_16 => GetResourceBmp(nameof(Clear_16));
	internal static global::System.Drawing.Bitmap Clear_20 => GetResourceBmp(nameof(Clear_20));
	internal static global::System.Drawing.Bitmap Clear_24 => GetResourceBmp(nameof(Clear_24));
	internal static global::System.Drawing.Bitmap Clear_32 => GetResourceBmp(nameof(Clear_32));
	internal static global::System.Drawing.Bitmap Clear_48 => GetResourceBmp(nameof(Clear_48));
	internal static global::System.Drawing.Bitmap Clear_64 => GetResourceBmp(nameof(Clear_64));
	internal static global::System.Drawing.Bitmap CommunicationHistory_128 => GetResourceBmp(nameof(CommunicationHistory_128));
	internal static global::System.Drawing.Bitmap CommunicationHistory_16 => GetResourceBmp(nameof(CommunicationHistory_16));
	internal static global::System.Drawing.Bitmap CommunicationHistory_20 => GetResourceBmp(nameof(CommunicationHistory_20));
	internal static global::System.Drawing.Bitmap CommunicationHistory_24 => GetResourceBmp(nameof(CommunicationHistory_24));
	internal static global::System.Drawing.Bitmap CommunicationHistory_32 => GetResourceBmp(nameof(CommunicationHistory_32));
	internal static global::System.Drawing.Bitmap CommunicationHistory_48 => GetResourceBmp(nameof(CommunicationHistory_48));
	internal static global::System.Drawing.Bitmap CommunicationHistory_64 => GetResourceBmp(nameof(CommunicationHistory_64));
	/// <summary>
	/// These Company variants are read from this class's manager. The Company string in
	/// MailClient.Resources.UI_base is a separate entry, held in separate resources.
	/// </summary>
	internal static global::System.Drawing.Bitmap Company_128 => GetResourceBmp(nameof(Company_128));
	internal static global::System.Drawing.Bitmap Company_16 => GetResourceBmp(nameof(Company_16));
	internal static global::System.Drawing.Bitmap Company_20 => GetResourceBmp(nameof(Company_20));
	internal static global::System.Drawing.Bitmap Company_24 => GetResourceBmp(nameof(Company_24));
	internal static global::System.Drawing.Bitmap Company_32 => GetResourceBmp(nameof(Company_32));
	internal static global::System.Drawing.Bitmap Company_48 => GetResourceBmp(nameof(Company_48));
	internal static global::System.Drawing.Bitmap Company_64 => GetResourceBmp(nameof(Company_64));
	/// <summary>
	/// CopyFormat sits before Copy_ because the uppercase F (0x46) sorts before the underscore
	/// (0x5F).
	/// </summary>
	internal static global::System.Drawing.Bitmap CopyFormat_128 => GetResourceBmp(nameof(CopyFormat_128));
	internal static global::System.Drawing.Bitmap CopyFormat_16 => GetResourceBmp(nameof(CopyFormat_16));
	internal static global::System.Drawing.Bitmap CopyFormat_20 => GetResourceBmp(nameof(CopyFormat_20));
	internal static global::System.Drawing.Bitmap CopyFormat_24 => GetResourceBmp(nameof(CopyFormat_24));
	internal static global::System.Drawing.Bitmap CopyFormat_32 => GetResourceBmp(nameof(CopyFormat_32));
	internal static global::System.Drawing.Bitmap CopyFormat_48 => GetResourceBmp(nameof(CopyFormat_48));
	internal static global::System.Drawing.Bitmap CopyFormat_64 => GetResourceBmp(nameof(CopyFormat_64));
	internal static global::System.Drawing.Bitmap Copy_128 => GetResourceBmp(nameof(Copy_128));
	internal static global::System.Drawing.Bitmap Copy_16 => GetResourceBmp(nameof(Copy_16));
	internal static global::System.Drawing.Bitmap Copy_20 => GetResourceBmp(nameof(Copy_20));
	internal static global::System.Drawing.Bitmap Copy_24 => GetResourceBmp(nameof(Copy_24));
	internal static global::System.Drawing.Bitmap Copy_32 => GetResourceBmp(nameof(Copy_32));
	internal static global::System.Drawing.Bitmap Copy_48 => GetResourceBmp(nameof(Copy_48));
	internal static global::System.Drawing.Bitmap Copy_64 => GetResourceBmp(nameof(Copy_64));
	/// <summary>
	/// CustomView precedes Customize because the ordering is ordinal, not case-insensitive:
	/// uppercase V (0x56) sorts before lowercase i (0x69).
	/// </summary>
	internal static global::System.Drawing.Bitmap CustomView_128 => GetResourceBmp(nameof(CustomView_128));
	internal static global::System.Drawing.Bitmap CustomView_16 => GetResourceBmp(nameof(CustomView_16));
	internal static global::System.Drawing.Bitmap CustomView_20 => GetResourceBmp(nameof(CustomView_20));
	internal static global::System.Drawing.Bitmap CustomView_24 => GetResourceBmp(nameof(CustomView_24));
	internal static global::System.Drawing.Bitmap CustomView_32 => GetResourceBmp(nameof(CustomView_32));
	internal static global::System.Drawing.Bitmap CustomView_48 => GetResourceBmp(nameof(CustomView_48));
	internal static global::System.Drawing.Bitmap CustomView_64 => GetResourceBmp(nameof(CustomView_64));
	internal static global::System.Drawing.Bitmap Customize_128 => GetResourceBmp(nameof(Customize_128));
	internal static global::System.Drawing.Bitmap Customize_16 => GetResourceBmp(nameof(Customize_16));
	internal static global::System.Drawing.Bitmap Customize_20 => GetResourceBmp(nameof(Customize_20));
	internal static global::System.Drawing.Bitmap Customize_24 => GetResourceBmp(nameof(Customize_24));
	internal static global::System.Drawing.Bitmap Customize_32 => GetResourceBmp(nameof(Customize_32));
	internal static global::System.Drawing.Bitmap Customize_48 => GetResourceBmp(nameof(Customize_48));
	internal static global::System.Drawing.Bitmap Customize_64 => GetResourceBmp(nameof(Customize_64));
	/// <summary>
	/// A stored object that is not a Bitmap makes the cast in GetResourceBmp throw as soon as the
	/// property is read. The error therefore appears at the caller, not when the manager is
	/// created.
	/// </summary>
	internal static global::System.Drawing.Bitmap Cut_128 => GetResourceBmp(nameof(Cut_128));
	internal static global::System.Drawing.Bitmap Cut_16 => GetResourceBmp(nameof(Cut_16));
	internal static global::System.Drawing.Bitmap Cut_20 => GetResourceBmp(nameof(Cut_20));
	internal static global::System.Drawing.Bitmap Cut_24 => GetResourceBmp(nameof(Cut_24));
	internal static global::System.Drawing.Bitmap Cut_32 => GetResourceBmp(nameof(Cut_32));
	internal static global::System.Drawing.Bitmap Cut_48 => GetResourceBmp(nameof(Cut_48));
	internal static global::System.Drawing.Bitmap Cut_64 => GetResourceBmp(nameof(Cut_64));
	internal static global::System.Drawing.Bitmap Day_128 => GetResourceBmp(nameof(Day_128));
	internal static global::System.Drawing.Bitmap Day_16 => GetResourceBmp(nameof(Day_16));
	internal static global::System.Drawing.Bitmap Day_20 => GetResourceBmp(nameof(Day_20));
	internal static global::System.Drawing.Bitmap Day_24 => GetResourceBmp(nameof(Day_24));
	internal static global::System.Drawing.Bitmap Day_32 => GetResourceBmp(nameof(Day_32));
	internal static global::System.Drawing.Bitmap Day_48 => GetResourceBmp(nameof(Day_48));
	internal static global::System.Drawing.Bitmap Day_64 => GetResourceBmp(nameof(Day_64));
	/// <summary>
	/// This list holds six DistributionList variants, 16 through 64, and no 128 one. So unlike its
	/// neighbours, the group starts at 16.
	/// </summary>
	internal static global::System.Drawing.Bitmap DistributionList_16 => GetResourceBmp(nameof(DistributionList_16));
	internal static global::System.Drawing.Bitmap DistributionList_20 => GetResourceBmp(nameof(DistributionList_20));
	internal static global::System.Drawing.Bitmap DistributionList_24 => GetResourceBmp(nameof(DistributionList_24));
	internal static global::System.Drawing.Bitmap DistributionList_32 => GetResourceBmp(nameof(DistributionList_32));
	internal static global::System.Drawing.Bitmap DistributionList_48 => GetResourceBmp(nameof(DistributionList_48));
	internal static global::System.Drawing.Bitmap DistributionList_64 => GetResourceBmp(nameof(DistributionList_64));
	/// <summary>
	/// A key absent from the requested culture is looked up again in the parent cultures and then
	/// in the neutral resources. A culture may therefore omit images that do not differ from the
	/// neutral ones.
	/// </summary>
	internal static global::System.Drawing.Bitmap Down_128 => GetResourceBmp(nameof(Down_128));
	internal static global::System.Drawing.Bitmap Down_16 => GetResourceBmp(nameof(Down_16));
	internal static global::System.Drawing.Bitmap Down_20 => GetResourceBmp(nameof(Down_20));
	internal static global::System.Drawing.Bitmap Down_24 => GetResourceBmp(nameof(Down_24));
	internal static global::System.Drawing.Bitmap Down_32 => GetResourceBmp(nameof(Down_32));
	internal static global::System.Drawing.Bitmap Down_48 => GetResourceBmp(nameof(Down_48));
	internal static global::System.Drawing.Bitmap Down_64 => GetResourceBmp(nameof(Down_64));
	internal static global::System.Drawing.Bitmap Encrypt_128 => GetResourceBmp(nameof(Encrypt_128));
	internal static global::System.Drawing.Bitmap Encrypt_16 => GetResourceBmp(nameof(Encrypt_16));
	internal static global::System.Drawing.Bitmap Encrypt_20 => GetResourceBmp(nameof(Encrypt_20));
	internal static global::System.Drawing.Bitmap Encrypt_24 => GetResourceBmp(nameof(Encrypt_24));
	internal static global::System.Drawing.Bitmap Encrypt_32 => GetResourceBmp(nameof(Encrypt_32));
	internal static global::System.Drawing.Bitmap Encrypt_48 => GetResourceBmp(nameof(Encrypt_48));
	internal static global::System.Drawing.Bitmap Encrypt_64 => GetResourceBmp(nameof(Encrypt_64));
	/// <summary>
	/// Flag_ variants end at Flag_64, after which the separate Flag_gray group begins.
	/// </summary>
	internal static global::System.Drawing.Bitmap Flag_128 => GetResourceBmp(nameof(Flag_128));
	internal static global::System.Drawing.Bitmap Flag_16 => GetResourceBmp(nameof(Flag_16));
	internal static global::System.Drawing.Bitmap Flag_20 => GetResourceBmp(nameof(Flag_20));
	internal static global::System.Drawing.Bitmap Flag_24 => GetResourceBmp(nameof(Flag_24));
	internal static global::System.Drawing.Bitmap Flag_32 => GetResourceBmp(nameof(Flag_32));
	internal static global::System.Drawing.Bitmap Flag_48 => GetResourceBmp(nameof(Flag_48));
	internal static global::System.Drawing.Bitmap Flag_64 => GetResourceBmp(nameof(Flag_64));
	/// <summary>
	/// Flag_gray is an image name of its own, and the key includes the word gray, so Flag_gray_32
	/// is looked up as "Flag_gray_32". It follows Flag_64 because the digit 6 sorts before
	/// lowercase g.
	/// </summary>
	internal static global::System.Drawing.Bitmap Flag_gray_128 => GetResourceBmp(nameof(Flag_gray_128));
	internal static global::System.Drawing.Bitmap Flag_gray_16 => GetResourceBmp(nameof(Flag_gray_16));
	internal static global::System.Drawing.Bitmap Flag_gray_20 => GetResourceBmp(nameof(Flag_gray_20));
	internal static global::System.Drawing.Bitmap Flag_gray_24 => GetResourceBmp(nameof(Flag_gray_24));
	internal static global::System.Drawing.Bitmap Flag_gray_32 => GetResourceBmp(nameof(Flag_gray_32));
	internal static global::System.Drawing.Bitmap Flag_gray_48 => GetResourceBmp(nameof(Flag_gray_48));
	internal static global::System.Drawing.Bitmap Flag_gray_64 => GetResourceBmp(nameof(Flag_gray_64));
	internal static global::System.Drawing.Bitmap Font_128 => GetResourceBmp(nameof(Font_128));
	internal static global::System.Drawing.Bitmap Font_16 => GetResourceBmp(nameof(Font_16));
	internal static global::System.Drawing.Bitmap Font_20 => GetResourceBmp(nameof(Font_20));
	internal static global::System.Drawing.Bitmap Font_24 => GetResourceBmp(nameof(Font_24));
	internal static global::System.Drawing.Bitmap Font_32 => GetResourceBmp(nameof(Font_32));
	internal static global::System.Drawing.Bitmap Font_48 => GetResourceBmp(nameof(Font_48));
	internal static global::System.Drawing.Bitmap Font_64 => GetResourceBmp(nameof(Font_64));
	/// <summary>
	/// Forward and AgendaForward are unrelated keys. Nothing in this class derives one from the
	/// other or falls back from one to the other.
	/// </summary>
	internal static global::System.Drawing.Bitmap Forward_128 => GetResourceBmp(nameof(Forward_128));
	internal static global::System.Drawing.Bitmap Forward_16 => GetResourceBmp(nameof(Forward_16));
	internal static global::System.Drawing.Bitmap Forward_20 => GetResourceBmp(nameof(Forward_20));
	internal static global::System.Drawing.Bitmap Forward_24 => GetResourceBmp(nameof(Forward_24));
	internal static global::System.Drawing.Bitmap Forward_32 => GetResourceBmp(nameof(Forward_32));
	internal static global::System.Drawing.Bitmap Forward_48 => GetResourceBmp(nameof(Forward_48));
	internal static global::System.Drawing.Bitmap Forward_64 => GetResourceBmp(nameof(Forward_64));
	internal static global::System.Drawing.Bitmap HidePast_128 => GetResourceBmp(nameof(HidePast_128));
	internal static global::System.Drawing.Bitmap HidePast_16 => GetResourceBmp(nameof(HidePast_16));
	internal static global::System.Drawing.Bitmap HidePast_20 => GetResourceBmp(nameof(HidePast_20));
	internal static global::System.Drawing.Bitmap HidePast_24 => GetResourceBmp(nameof(HidePast_24));
	internal static global::System.Drawing.Bitmap HidePast_32 => GetResourceBmp(nameof(HidePast_32));
	internal static global::System.Drawing.Bitmap HidePast_48 => GetResourceBmp(nameof(HidePast_48));
	internal static global::System.Drawing.Bitmap HidePast_64 => GetResourceBmp(nameof(HidePast_64));
	/// <summary>
	/// A null result, returned when a key is absent in every culture, reaches the caller unchanged.
	/// Code that draws one of these images must allow for null.
	/// </summary>
	internal static global::System.Drawing.Bitmap Importance_128 => GetResourceBmp(nameof(Importance_128));
	internal static global::System.Drawing.Bitmap Importance_16 => GetResourceBmp(nameof(Importance_16));
	internal static global::System.Drawing.Bitmap Importance_20 => GetResourceBmp(nameof(Importance_20));
	internal static global::System.Drawing.Bitmap Importance_24 => GetResourceBmp(nameof(Importance_24));
	internal static global::System.Drawing.Bitmap Importance_32 => GetResourceBmp(nameof(Importance_32));
	internal static global::System.Drawing.Bitmap Importance_48 => GetResourceBmp(nameof(Importance_48));
	internal static global::System.Drawing.Bitmap Importance_64 => GetResourceBmp(nameof(Importance_64));
	internal static global::System.Drawing.Bitmap Indent_128 => GetResourceBmp(nameof(Indent_128));
	internal static global::System.Drawing.Bitmap Indent_16 => GetResourceBmp(nameof(Indent_16));
	internal static global::System.Drawing.Bitmap Indent_20 => GetResourceBmp(nameof(Indent_20));
	internal static global::System.Drawing.Bitmap Indent_24 => GetResourceBmp(nameof(Indent_24));
	internal static global::System.Drawing.Bitmap Indent_32 => GetResourceBmp(nameof(Indent_32));
	internal static global::System.Drawing.Bitmap Indent_48 => GetResourceBmp(nameof(Indent_48));
	internal static global::System.Drawing.Bitmap Indent_64 => GetResourceBmp(nameof(Indent_64));
	/// <summary>
	/// With Culture set to fr-FR, for example, Info_16 is looked for first in fr-FR, then in fr,
	/// then in the neutral resources. The first of these that holds the key supplies the bitmap.
	/// </summary>
	internal static global::System.Drawing.Bitmap Info_128 => GetResourceBmp(nameof(Info_128));
	internal static global::System.Drawing.Bitmap Info_16 => GetResourceBmp(nameof(Info_16));
	internal static global::System.Drawing.Bitmap Info_20 => GetResourceBmp(nameof(Info_20));
	internal static global::System.Drawing.Bitmap Info_24 => GetResourceBmp(nameof(Info_24));
	internal static global::System.Drawing.Bitmap Info_32 => GetResourceBmp(nameof(Info_32));
	internal static global::System.Drawing.Bitmap Info_48 => GetResourceBmp(nameof(Info_48));
	internal static global::System.Drawing.Bitmap Info_64 => GetResourceBmp(nameof(Info_64));
	/// <summary>
	/// Changing Culture between two reads of Italic_24 can return bitmaps from different culture
	/// resources. Each read resolves the culture anew.
	/// </summary>
	internal static global::System.Drawing.Bitmap Italic_128 => GetResourceBmp(nameof(Italic_128));
	internal static global::System.Drawing.Bitmap Italic_16 => GetResourceBmp(nameof(Italic_16));
	internal static global::System.Drawing.Bitmap Italic_20 => GetResourceBmp(nameof(Italic_20));
	internal static global::System.Drawing.Bitmap Italic_24 => GetResourceBmp(nameof(Italic_24));
	internal static global::System.Drawing.Bitmap Italic_32 => GetResourceBmp(nameof(Italic_32));
	internal static global::System.Drawing.Bitmap Italic_48 => GetResourceBmp(nameof(Italic_48));
	internal static global::System.Drawing.Bitmap Italic_64 => GetResourceBmp(nameof(Italic_64));
	/// <summary>
	/// This list holds six Justify variants, 128 through 48, and no 64 one.
	/// </summary>
	internal static global::System.Drawing.Bitmap Justify_128 => GetResourceBmp(nameof(Justify_128));
	internal static global::System.Drawing.Bitmap Justify_16 => GetResourceBmp(nameof(Justify_16));
	internal static global::System.Drawing.Bitmap Justify_20 => GetResourceBmp(nameof(Justify_20));
	internal static global::System.Drawing.Bitmap Justify_24 => GetResourceBmp(nameof(Justify_24));
	internal static global::System.Drawing.Bitmap Justify_32 => GetResourceBmp(nameof(Justify_32));
	/// <summary>
	/// Justify_48 is the last property. A property for a new image keeps the ordinal order by going
	/// in at the position its name sorts to, which is not necessarily the end.
	/// </summary>
	internal static global::System.Drawing.Bitmap Justify_48 => GetResourceBmp(nameof(Justify_48));
}
