/*
 * Exposes four multi-size image sets as static properties, each built on its first read and cached
 * in its own static field, so later reads return the same ImageList instance. Each getter creates
 * an ImageList and registers seven resource images, one per size from 16 to 128, passing delegates
 * rather than images, so when a resource is actually read is left to ImageList. The properties
 * share no state and need no call order.
 */
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.ImageList;

namespace MailClient;

public static partial class MultiResImageResources
{
	/// <summary>
	/// Returns the Repeat_Overridden image set, built on first access.
	/// </summary>
	public static Common.UI.ImageList.ImageList RepeatOverridden
	{
		get
		{
			// A null field means the set has not been built yet; after assignment nothing here
			// resets it, so later reads skip this block and reuse the cached list.
			if (_repeat_Overridden == null)
			{
				_repeat_Overridden = new Common.UI.ImageList.ImageList();
				// Each call pairs a resource delegate with the ImageListSize it represents. The
				// 128 image is added first and the 32 image last, the same order used by every
				// property here.
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_128, ImageListSize.Size128);
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_16, ImageListSize.Size16);
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_20, ImageListSize.Size20);
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_24, ImageListSize.Size24);
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_48, ImageListSize.Size48);
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_64, ImageListSize.Size64);
				_repeat_Overridden.AddImage(() => Resources_MultiResImages.Repeat_Overridden_32, ImageListSize.Size32);
			}
			// The null-forgiving operator only silences the nullable warning. The field cannot be
			// null here, because the block above assigns it whenever it was null.
			return _repeat_Overridden!;
		}
	}

	/// <summary>
	/// Same lazy build-and-cache pattern for the Font_increase images.
	/// </summary>
	public static Common.UI.ImageList.ImageList FontIncrease
	{
		get
		{
			if (_font_increase == null)
			{
				_font_increase = new Common.UI.ImageList.ImageList();
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_128, ImageListSize.Size128);
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_16, ImageListSize.Size16);
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_20, ImageListSize.Size20);
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_24, ImageListSize.Size24);
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_48, ImageListSize.Size48);
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_64, ImageListSize.Size64);
				_font_increase.AddImage(() => Resources_MultiResImages.Font_increase_32, ImageListSize.Size32);
			}
			return _font_increase!;
		}
	}

	/// <summary>
	/// Same lazy build-and-cache pattern for the Font_decrease images.
	/// </summary>
	public static Common.UI.ImageList.ImageList FontDecrease
	{
		get
		{
			if (_font_decrease == null)
			{
				_font_decrease = new Common.UI.ImageList.ImageList();
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_128, ImageListSize.Size128);
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_16, ImageListSize.Size16);
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_20, ImageListSize.Size20);
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_24, ImageListSize.Size24);
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_48, ImageListSize.Size48);
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_64, ImageListSize.Size64);
				_font_decrease.AddImage(() => Resources_MultiResImages.Font_decrease_32, ImageListSize.Size32);
			}
			return _font_decrease!;
		}
	}

	/// <summary>
	/// Same lazy build-and-cache pattern for the seven kMeet_ resource images, cached in _kMeet.
	/// </summary>
	public static Common.UI.ImageList.ImageList KMeet
	{
		get
		{
			if (_kMeet == null)
			{
				_kMeet = new Common.UI.ImageList.ImageList();
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_128, ImageListSize.Size128);
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_16, ImageListSize.Size16);
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_20, ImageListSize.Size20);
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_24, ImageListSize.Size24);
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_48, ImageListSize.Size48);
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_64, ImageListSize.Size64);
				_kMeet.AddImage(() => Resources_MultiResImages.kMeet_32, ImageListSize.Size32);
			}
			return _kMeet!;
		}
	}
}
