/*
 * Serves icons in several pixel sizes through static properties, each of which builds an ImageList
 * on its first read and keeps it in a static field. Every getter here follows one pattern: if the
 * field is null, it creates a list, registers seven delegates that each return one bitmap from
 * Resources_MultiResImages together with the matching ImageListSize from 16x16 to 128x128, and
 * stores the list. After that, the stored list is returned unchanged. All callers of a property
 * share that one cached instance.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient;


public static partial class MultiResImageResources
{
	/// <summary>
	/// The first read fills the backing field, and every later read returns that same object. A
	/// change a caller makes to the list is therefore visible to every other caller of this
	/// property.
	/// </summary>
	public static ImageList Keybook
	{
		get
		{
			// Null means not built yet, and nothing in this getter resets the field. For example,
			// the first read finds null, adds seven entries and stores the list; the second read
			// skips this block and goes straight to the return.
			if (_keybook == null)
			{
				_keybook = new ImageList();
				// Each resource name's numeric suffix matches the ImageListSize passed beside it,
				// as with Keybook_16 and Size16x16. Getting a pair wrong would register that
				// bitmap under a different size.
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_16, ImageListSize.Size16x16);
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_20, ImageListSize.Size20x20);
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_24, ImageListSize.Size24x24);
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_32, ImageListSize.Size32x32);
				// Here the 128-pixel image is added between the 32 and 48 entries. The set is
				// still the same seven sizes, one call each.
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_128, ImageListSize.Size128x128);
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_48, ImageListSize.Size48x48);
				_keybook.AddImage(() => Resources_MultiResImages.Keybook_64, ImageListSize.Size64x64);
			}
			return _keybook;
		}
	}

	public static ImageList ColorPicker
	{
		get
		{
			// The same lazy check as the previous property, with the 128-pixel image registered
			// first and the other six sizes following in ascending order.
			if (_color_picker == null)
			{
				_color_picker = new ImageList();
				// Each lambda reads its resource property only when it is invoked. This call
				// stores the delegate, not a bitmap.
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_128, ImageListSize.Size128x128);
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_16, ImageListSize.Size16x16);
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_20, ImageListSize.Size20x20);
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_24, ImageListSize.Size24x24);
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_32, ImageListSize.Size32x32);
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_48, ImageListSize.Size48x48);
				_color_picker.AddImage(() => Resources_MultiResImages.color_picker_64, ImageListSize.Size64x64);
			}
			// Every read after the first hands back this same instance without touching the
			// resources again.
			return _color_picker;
		}
	}

	public static ImageList OneDrive
	{
		get
		{
			if (_oneDrive == null)
			{
				// The new list is assigned to the field before any image is added. If one of the
				// AddImage calls below throws, the field already holds a partly filled list, and
				// later reads return it without retrying.
				_oneDrive = new ImageList();
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_128, ImageListSize.Size128x128);
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_16, ImageListSize.Size16x16);
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_20, ImageListSize.Size20x20);
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_24, ImageListSize.Size24x24);
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_32, ImageListSize.Size32x32);
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_48, ImageListSize.Size48x48);
				_oneDrive.AddImage(() => Resources_MultiResImages.OneDrive_64, ImageListSize.Size64x64);
			}
			// Returns the list cached in the field, whether it was built on this read or an
			// earlier one.
			return _oneDrive;
		}
	}

	public static ImageList GoogleDrive
	{
		get
		{
			// Same null-then-build check; no other condition, such as a size or display setting,
			// changes which images are loaded.
			if (_googleDrive == null)
			{
				_googleDrive = new ImageList();
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_128, ImageListSize.Size128x128);
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_16, ImageListSize.Size16x16);
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_20, ImageListSize.Size20x20);
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_24, ImageListSize.Size24x24);
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_32, ImageListSize.Size32x32);
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_48, ImageListSize.Size48x48);
				_googleDrive.AddImage(() => Resources_MultiResImages.GoogleDrive_64, ImageListSize.Size64x64);
			}
			// Later reads return the cached list with its seven entries.
			return _googleDrive;
		}
	}

	public static ImageList NextCloud
	{
		get
		{
			// Once this field is set, the seven AddImage calls below run no more.
			if (_nextCloud == null)
			{
				_nextCloud = new ImageList();
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_128, ImageListSize.Size128x128);
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_16, ImageListSize.Size16x16);
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_20, ImageListSize.Size20x20);
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_24, ImageListSize.Size24x24);
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_32, ImageListSize.Size32x32);
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_48, ImageListSize.Size48x48);
				_nextCloud.AddImage(() => Resources_MultiResImages.NextCloud_64, ImageListSize.Size64x64);
			}
			// Returns the single shared list for this icon.
			return _nextCloud;
		}
	}

	public static ImageList OwnCloud
	{
		get
		{
			// Built in the same order as the three properties above: 128 first, then 16 through 64
			// ascending.
			if (_ownCloud == null)
			{
				_ownCloud = new ImageList();
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_128, ImageListSize.Size128x128);
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_16, ImageListSize.Size16x16);
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_20, ImageListSize.Size20x20);
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_24, ImageListSize.Size24x24);
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_32, ImageListSize.Size32x32);
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_48, ImageListSize.Size48x48);
				_ownCloud.AddImage(() => Resources_MultiResImages.OwnCloud_64, ImageListSize.Size64x64);
			}
			// Returns the cached list; the resource delegates inside it are the ones captured on
			// the first read.
			return _ownCloud;
		}
	}

	public static ImageList Dropbox
	{
		get
		{
			// A null field starts the build; a non-null one goes straight to the return.
			if (_dropbox == null)
			{
				_dropbox = new ImageList();
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_128, ImageListSize.Size128x128);
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_16, ImageListSize.Size16x16);
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_20, ImageListSize.Size20x20);
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_24, ImageListSize.Size24x24);
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_32, ImageListSize.Size32x32);
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_48, ImageListSize.Size48x48);
				_dropbox.AddImage(() => Resources_MultiResImages.Dropbox_64, ImageListSize.Size64x64);
			}
			// Returns the shared list for this icon.
			return _dropbox;
		}
	}

	public static ImageList ZoomOnlineMeetingProviderIcon
	{
		get
		{
			// The backing field's name and each resource name here use the full property name with
			// a size suffix. A rename must keep the getter's field and all seven resource
			// references consistent.
			if (_zoomOnlineMeetingProviderIcon == null)
			{
				_zoomOnlineMeetingProviderIcon = new ImageList();
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_128, ImageListSize.Size128x128);
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_16, ImageListSize.Size16x16);
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_20, ImageListSize.Size20x20);
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_24, ImageListSize.Size24x24);
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_32, ImageListSize.Size32x32);
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_48, ImageListSize.Size48x48);
				_zoomOnlineMeetingProviderIcon.AddImage(() => Resources_MultiResImages.ZoomOnlineMeetingProviderIcon_64, ImageListSize.Size64x64);
			}
			// Callers receive the cached list; the getter never rebuilds it.
			return _zoomOnlineMeetingProviderIcon;
		}
	}

	public static ImageList OnlineMeeting
	{
		get
		{
			// Seven registrations follow, covering 16, 20, 24, 32, 48, 64 and 128 pixels exactly
			// once each.
			if (_onlineMeeting == null)
			{
				_onlineMeeting = new ImageList();
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_128, ImageListSize.Size128x128);
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_16, ImageListSize.Size16x16);
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_20, ImageListSize.Size20x20);
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_24, ImageListSize.Size24x24);
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_32, ImageListSize.Size32x32);
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_48, ImageListSize.Size48x48);
				_onlineMeeting.AddImage(() => Resources_MultiResImages.OnlineMeeting_64, ImageListSize.Size64x64);
			}
			// Returns the cached list for this icon.
			return _onlineMeeting;
		}
	}

	public static ImageList MSTeamsIcon
	{
		get
		{
			// The check and the assignment use the same field, so this getter reads back exactly
			// what it stored on the first pass.
			if (_mSTeamsIcon == null)
			{
				_mSTeamsIcon = new ImageList();
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_128, ImageListSize.Size128x128);
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_16, ImageListSize.Size16x16);
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_20, ImageListSize.Size20x20);
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_24, ImageListSize.Size24x24);
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_32, ImageListSize.Size32x32);
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_48, ImageListSize.Size48x48);
				_mSTeamsIcon.AddImage(() => Resources_MultiResImages.MSTeamsIcon_64, ImageListSize.Size64x64);
			}
			// Returns the shared list once it exists.
			return _mSTeamsIcon;
		}
	}

	public static ImageList SpellcheckLanguage
	{
		get
		{
			// This property follows the same lazy pattern, but its registration order differs from
			// the others.
			if (_spellcheckLanguage == null)
			{
				_spellcheckLanguage = new ImageList();
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_128, ImageListSize.Size128x128);
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_16, ImageListSize.Size16x16);
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_24, ImageListSize.Size24x24);
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_32, ImageListSize.Size32x32);
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_48, ImageListSize.Size48x48);
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_64, ImageListSize.Size64x64);
				// The 20-pixel image is added last here, after the 64-pixel one, instead of
				// second. The list still ends up with one entry for each of the seven sizes.
				_spellcheckLanguage.AddImage(() => Resources_MultiResImages.SpellcheckLanguage_20, ImageListSize.Size20x20);
			}
			// Returns the cached list built on the first read.
			return _spellcheckLanguage;
		}
	}

	public static ImageList GoogleMeet
	{
		get
		{
			// Lazy build with the usual order: 128 first, then ascending from 16.
			if (_googleMeet == null)
			{
				_googleMeet = new ImageList();
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_128, ImageListSize.Size128x128);
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_16, ImageListSize.Size16x16);
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_20, ImageListSize.Size20x20);
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_24, ImageListSize.Size24x24);
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_32, ImageListSize.Size32x32);
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_48, ImageListSize.Size48x48);
				_googleMeet.AddImage(() => Resources_MultiResImages.GoogleMeet_64, ImageListSize.Size64x64);
			}
			// Returns the shared instance.
			return _googleMeet;
		}
	}

	public static ImageList ZaltaVexFileSync
	{
		get
		{
			// Only the first read with a null field registers the seven images below.
			if (_zaltaVexFileSync == null)
			{
				_zaltaVexFileSync = new ImageList();
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_128, ImageListSize.Size128x128);
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_16, ImageListSize.Size16x16);
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_20, ImageListSize.Size20x20);
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_24, ImageListSize.Size24x24);
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_32, ImageListSize.Size32x32);
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_48, ImageListSize.Size48x48);
				_zaltaVexFileSync.AddImage(() => Resources_MultiResImages.ZaltaVexFileSync_64, ImageListSize.Size64x64);
			}
			// Returns the cached list for this icon.
			return _zaltaVexFileSync;
		}
	}

	public static ImageList ZaltaVexOnlineMeeting
	{
		get
		{
			// The same lazily filled pattern; the seven resource names differ only in their size
			// suffix.
			if (_zaltaVexOnlineMeeting == null)
			{
				_zaltaVexOnlineMeeting = new ImageList();
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_128, ImageListSize.Size128x128);
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_16, ImageListSize.Size16x16);
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_20, ImageListSize.Size20x20);
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_24, ImageListSize.Size24x24);
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_32, ImageListSize.Size32x32);
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_48, ImageListSize.Size48x48);
				_zaltaVexOnlineMeeting.AddImage(() => Resources_MultiResImages.ZaltaVexOnlineMeeting_64, ImageListSize.Size64x64);
			}
			// Later reads reuse this instance.
			return _zaltaVexOnlineMeeting;
		}
	}

	public static ImageList QrcodeTransparent
	{
		get
		{
			// The resource names here are lowercase with underscores (qrcode_transparent_N), while
			// the property is in Pascal case. The getter must use the resource names exactly as
			// they stand.
			if (_qrcode_transparent == null)
			{
				_qrcode_transparent = new ImageList();
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_128, ImageListSize.Size128x128);
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_16, ImageListSize.Size16x16);
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_20, ImageListSize.Size20x20);
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_24, ImageListSize.Size24x24);
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_32, ImageListSize.Size32x32);
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_48, ImageListSize.Size48x48);
				_qrcode_transparent.AddImage(() => Resources_MultiResImages.qrcode_transparent_64, ImageListSize.Size64x64);
			}
			// Returns the cached list.
			return _qrcode_transparent;
		}
	}

	public static ImageList Webex
	{
		get
		{
			// The build runs once the field is found null, registering all seven sizes.
			if (_webex == null)
			{
				_webex = new ImageList();
				_webex.AddImage(() => Resources_MultiResImages.Webex_128, ImageListSize.Size128x128);
				_webex.AddImage(() => Resources_MultiResImages.Webex_16, ImageListSize.Size16x16);
				_webex.AddImage(() => Resources_MultiResImages.Webex_20, ImageListSize.Size20x20);
				_webex.AddImage(() => Resources_MultiResImages.Webex_24, ImageListSize.Size24x24);
				_webex.AddImage(() => Resources_MultiResImages.Webex_32, ImageListSize.Size32x32);
				_webex.AddImage(() => Resources_MultiResImages.Webex_48, ImageListSize.Size48x48);
				_webex.AddImage(() => Resources_MultiResImages.Webex_64, ImageListSize.Size64x64);
			}
			// Returns the shared list for this icon.
			return _webex;
		}
	}

	public static ImageList GoToMeeting
	{
		get
		{
			// Same lazy construction: one ImageList, seven delegates, each tied to the size
			// matching its resource suffix.
			if (_goToMeeting == null)
			{
				_goToMeeting = new ImageList();
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_128, ImageListSize.Size128x128);
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_16, ImageListSize.Size16x16);
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_20, ImageListSize.Size20x20);
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_24, ImageListSize.Size24x24);
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_32, ImageListSize.Size32x32);
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_48, ImageListSize.Size48x48);
				_goToMeeting.AddImage(() => Resources_MultiResImages.GoToMeeting_64, ImageListSize.Size64x64);
			}
			// Returns the list stored on the first read; no later read changes it.
			return _goToMeeting;
		}
	}
}
