/*
 * Builds and caches, per icon, an ImageList holding seven pixel sizes of one image, each tagged
 * with its scale relative to the 128-pixel version. Every static property follows the same steps.
 * It checks its own backing field for null. On that first read it creates the list and registers
 * seven lambdas that read from Resources_MultiResImages. It then returns whatever the field holds.
 * The properties share no state beyond their separate static fields, and callers need no
 * particular call order, since any property can be read first.
 */
using System.Runtime.CompilerServices;
using MailClient.Common.UI.ImageList;

namespace MailClient;

public static partial class MultiResImageResources
{
	/// <summary>
	/// Lazily built list for this icon; the read that finds the field null fills it, and later
	/// reads return that same instance, so any change a caller makes to the returned list is seen
	/// by every later reader of this property.
	/// </summary>
	public static ImageList BrightState
	{
		get
		{
			// A null backing field is the only trigger for building; nothing in this getter resets
			// the field, so once assigned the seven AddImage calls are skipped on later reads.
			if (_brightState == null)
			{
				// The new list is stored in the field first and then filled through the field, so
				// the images end up in the exact instance that the return statement hands out.
				_brightState = new ImageList();
				// The 128-pixel image is the reference size and gets Factor1x; every other factor
				// in this file equals its pixel size divided by 128.
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_128, ImageListSize.Factor1x);
				// 16 / 128 = 0.125, which is why the 16-pixel image is paired with Factor0_125x.
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_16, ImageListSize.Factor0_125x);
				// 20 / 128 = 0.15625; each argument is a lambda, so the resource property is not
				// read at this point, only when ImageList invokes the lambda.
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_20, ImageListSize.Factor0_15625x);
				// 24 / 128 = 0.1875, hence Factor0_1875x.
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_24, ImageListSize.Factor0_1875x);
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_32, ImageListSize.Factor0_25x);
				// 48 / 128 = 0.375, hence Factor0_375x.
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_48, ImageListSize.Factor0_375x);
				// 64 / 128 = 0.5, the largest size below the reference image.
				_brightState.AddImage(() => Resources_MultiResImages.BrightState_64, ImageListSize.Factor0_5x);
			}
			return _brightState;
		}
	}

	/// <summary>
	/// Same pattern as BrightState but with its own backing field, so the two lists are built
	/// independently and reading one never fills the other.
	/// </summary>
	public static ImageList NightState
	{
		get
		{
			if (_nightState == null)
			{
				_nightState = new ImageList();
				_nightState.AddImage(() => Resources_MultiResImages.NightState_128, ImageListSize.Factor1x);
				_nightState.AddImage(() => Resources_MultiResImages.NightState_16, ImageListSize.Factor0_125x);
				_nightState.AddImage(() => Resources_MultiResImages.NightState_20, ImageListSize.Factor0_15625x);
				_nightState.AddImage(() => Resources_MultiResImages.NightState_24, ImageListSize.Factor0_1875x);
				// 32 / 128 = 0.25; the pixel size in each resource name and its factor must change
				// together, or the image would be registered under the wrong scale.
				_nightState.AddImage(() => Resources_MultiResImages.NightState_32, ImageListSize.Factor0_25x);
				_nightState.AddImage(() => Resources_MultiResImages.NightState_48, ImageListSize.Factor0_375x);
				_nightState.AddImage(() => Resources_MultiResImages.NightState_64, ImageListSize.Factor0_5x);
			}
			return _nightState;
		}
	}

	/// <summary>
	/// Unlike the first two properties, this getter registers the 128-pixel image after the
	/// 32-pixel one; each call still pairs a size with its matching factor, so the seven
	/// size-factor pairs are the same as elsewhere, only their order of addition differs.
	/// </summary>
	public static ImageList KeysOpenPGPOrg
	{
		get
		{
			if (_keysOpenPGPOrg == null)
			{
				_keysOpenPGPOrg = new ImageList();
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_16, ImageListSize.Factor0_125x);
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_20, ImageListSize.Factor0_15625x);
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_24, ImageListSize.Factor0_1875x);
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_32, ImageListSize.Factor0_25x);
				// 128 / 128 = 1, so the reference image keeps Factor1x even though it is added
				// fifth here.
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_128, ImageListSize.Factor1x);
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_48, ImageListSize.Factor0_375x);
				_keysOpenPGPOrg.AddImage(() => Resources_MultiResImages.KeysOpenPGPOrg_64, ImageListSize.Factor0_5x);
			}
			return _keysOpenPGPOrg;
		}
	}

	/// <summary>
	/// The property name and its backing field differ in spelling; the getter tests, assigns and
	/// returns only _task_inprogress, so renaming must update all three uses together.
	/// </summary>
	public static ImageList TaskInprogress
	{
		get
		{
			if (_task_inprogress == null)
			{
				_task_inprogress = new ImageList();
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_128, ImageListSize.Factor1x);
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_16, ImageListSize.Factor0_125x);
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_20, ImageListSize.Factor0_15625x);
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_24, ImageListSize.Factor0_1875x);
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_32, ImageListSize.Factor0_25x);
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_48, ImageListSize.Factor0_375x);
				_task_inprogress.AddImage(() => Resources_MultiResImages.Task_inprogress_64, ImageListSize.Factor0_5x);
			}
			return _task_inprogress;
		}
	}

	/// <summary>
	/// Same build-once pattern; the field _task_overdue is checked, filled and returned, and its
	/// seven images run from 16 to 128 pixels.
	/// </summary>
	public static ImageList TaskOverdue
	{
		get
		{
			if (_task_overdue == null)
			{
				_task_overdue = new ImageList();
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_128, ImageListSize.Factor1x);
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_16, ImageListSize.Factor0_125x);
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_20, ImageListSize.Factor0_15625x);
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_24, ImageListSize.Factor0_1875x);
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_32, ImageListSize.Factor0_25x);
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_48, ImageListSize.Factor0_375x);
				_task_overdue.AddImage(() => Resources_MultiResImages.Task_overdue_64, ImageListSize.Factor0_5x);
			}
			return _task_overdue;
		}
	}

	/// <summary>
	/// Same build-once pattern over _task_upcoming, with the reference image added first and the
	/// six smaller sizes after it in ascending order.
	/// </summary>
	public static ImageList TaskUpcoming
	{
		get
		{
			if (_task_upcoming == null)
			{
				_task_upcoming = new ImageList();
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_128, ImageListSize.Factor1x);
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_16, ImageListSize.Factor0_125x);
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_20, ImageListSize.Factor0_15625x);
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_24, ImageListSize.Factor0_1875x);
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_32, ImageListSize.Factor0_25x);
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_48, ImageListSize.Factor0_375x);
				_task_upcoming.AddImage(() => Resources_MultiResImages.Task_upcoming_64, ImageListSize.Factor0_5x);
			}
			return _task_upcoming;
		}
	}

	/// <summary>
	/// Adds the four smallest sizes (16, 20, 24, 32) before the reference image, then 48 and 64
	/// after it, the same order as KeysOpenPGPOrg.
	/// </summary>
	public static ImageList TrackingPixel
	{
		get
		{
			if (_trackingPixel == null)
			{
				_trackingPixel = new ImageList();
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_16, ImageListSize.Factor0_125x);
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_20, ImageListSize.Factor0_15625x);
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_24, ImageListSize.Factor0_1875x);
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_32, ImageListSize.Factor0_25x);
				// Reference image, 128 / 128 = 1, added between the 32- and 48-pixel images.
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_128, ImageListSize.Factor1x);
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_48, ImageListSize.Factor0_375x);
				_trackingPixel.AddImage(() => Resources_MultiResImages.TrackingPixel_64, ImageListSize.Factor0_5x);
			}
			return _trackingPixel;
		}
	}

	/// <summary>
	/// Same ordering as TrackingPixel: small sizes first, then the 128-pixel reference, then 48 and
	/// 64.
	/// </summary>
	public static ImageList Server
	{
		get
		{
			if (_server == null)
			{
				_server = new ImageList();
				_server.AddImage(() => Resources_MultiResImages.Server_16, ImageListSize.Factor0_125x);
				_server.AddImage(() => Resources_MultiResImages.Server_20, ImageListSize.Factor0_15625x);
				_server.AddImage(() => Resources_MultiResImages.Server_24, ImageListSize.Factor0_1875x);
				_server.AddImage(() => Resources_MultiResImages.Server_32, ImageListSize.Factor0_25x);
				// 128-pixel image registered as Factor1x here in the fifth position.
				_server.AddImage(() => Resources_MultiResImages.Server_128, ImageListSize.Factor1x);
				_server.AddImage(() => Resources_MultiResImages.Server_48, ImageListSize.Factor0_375x);
				_server.AddImage(() => Resources_MultiResImages.Server_64, ImageListSize.Factor0_5x);
			}
			return _server;
		}
	}

	/// <summary>
	/// Follows the small-sizes-first order; the list is built on the first read that finds _meetn
	/// null.
	/// </summary>
	public static ImageList Meetn
	{
		get
		{
			if (_meetn == null)
			{
				_meetn = new ImageList();
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_16, ImageListSize.Factor0_125x);
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_20, ImageListSize.Factor0_15625x);
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_24, ImageListSize.Factor0_1875x);
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_32, ImageListSize.Factor0_25x);
				// Reference size for this list, tagged Factor1x.
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_128, ImageListSize.Factor1x);
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_48, ImageListSize.Factor0_375x);
				_meetn.AddImage(() => Resources_MultiResImages.Meetn_64, ImageListSize.Factor0_5x);
			}
			return _meetn;
		}
	}

	/// <summary>
	/// Reference-first order again; the seven factors span 0.125 to 1, one per pixel size.
	/// </summary>
	public static ImageList AdvancedSearch
	{
		get
		{
			if (_advancedSearch == null)
			{
				_advancedSearch = new ImageList();
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_128, ImageListSize.Factor1x);
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_16, ImageListSize.Factor0_125x);
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_20, ImageListSize.Factor0_15625x);
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_24, ImageListSize.Factor0_1875x);
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_32, ImageListSize.Factor0_25x);
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_48, ImageListSize.Factor0_375x);
				_advancedSearch.AddImage(() => Resources_MultiResImages.AdvancedSearch_64, ImageListSize.Factor0_5x);
			}
			return _advancedSearch;
		}
	}

	/// <summary>
	/// Same build-once pattern over _publicKey; separate from PrivatePublicKey, so each keeps its
	/// own cached list.
	/// </summary>
	public static ImageList PublicKey
	{
		get
		{
			if (_publicKey == null)
			{
				_publicKey = new ImageList();
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_128, ImageListSize.Factor1x);
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_16, ImageListSize.Factor0_125x);
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_20, ImageListSize.Factor0_15625x);
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_24, ImageListSize.Factor0_1875x);
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_32, ImageListSize.Factor0_25x);
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_48, ImageListSize.Factor0_375x);
				_publicKey.AddImage(() => Resources_MultiResImages.PublicKey_64, ImageListSize.Factor0_5x);
			}
			return _publicKey;
		}
	}

	/// <summary>
	/// Builds its own seven-image list on first read; it shares no instance with PublicKey even
	/// though the two are filled the same way.
	/// </summary>
	public static ImageList PrivatePublicKey
	{
		get
		{
			if (_privatePublicKey == null)
			{
				_privatePublicKey = new ImageList();
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_128, ImageListSize.Factor1x);
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_16, ImageListSize.Factor0_125x);
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_20, ImageListSize.Factor0_15625x);
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_24, ImageListSize.Factor0_1875x);
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_32, ImageListSize.Factor0_25x);
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_48, ImageListSize.Factor0_375x);
				_privatePublicKey.AddImage(() => Resources_MultiResImages.PrivatePublicKey_64, ImageListSize.Factor0_5x);
			}
			return _privatePublicKey;
		}
	}

	/// <summary>
	/// Reference image first, then 16 through 64 pixels; the factor for each is its pixel size over
	/// 128, for example 48 / 128 = 0.375.
	/// </summary>
	public static ImageList Export
	{
		get
		{
			if (_export == null)
			{
				_export = new ImageList();
				_export.AddImage(() => Resources_MultiResImages.Export_128, ImageListSize.Factor1x);
				_export.AddImage(() => Resources_MultiResImages.Export_16, ImageListSize.Factor0_125x);
				_export.AddImage(() => Resources_MultiResImages.Export_20, ImageListSize.Factor0_15625x);
				_export.AddImage(() => Resources_MultiResImages.Export_24, ImageListSize.Factor0_1875x);
				_export.AddImage(() => Resources_MultiResImages.Export_32, ImageListSize.Factor0_25x);
				_export.AddImage(() => Resources_MultiResImages.Export_48, ImageListSize.Factor0_375x);
				_export.AddImage(() => Resources_MultiResImages.Export_64, ImageListSize.Factor0_5x);
			}
			return _export;
		}
	}

	/// <summary>
	/// Same pattern as Export with its own backing field, so reading one never fills the other.
	/// </summary>
	public static ImageList Import
	{
		get
		{
			if (_import == null)
			{
				_import = new ImageList();
				_import.AddImage(() => Resources_MultiResImages.Import_128, ImageListSize.Factor1x);
				_import.AddImage(() => Resources_MultiResImages.Import_16, ImageListSize.Factor0_125x);
				_import.AddImage(() => Resources_MultiResImages.Import_20, ImageListSize.Factor0_15625x);
				_import.AddImage(() => Resources_MultiResImages.Import_24, ImageListSize.Factor0_1875x);
				_import.AddImage(() => Resources_MultiResImages.Import_32, ImageListSize.Factor0_25x);
				_import.AddImage(() => Resources_MultiResImages.Import_48, ImageListSize.Factor0_375x);
				_import.AddImage(() => Resources_MultiResImages.Import_64, ImageListSize.Factor0_5x);
			}
			return _import;
		}
	}

	/// <summary>
	/// Build-once getter over _resend; later reads skip the whole block and go straight to the
	/// return.
	/// </summary>
	public static ImageList Resend
	{
		get
		{
			if (_resend == null)
			{
				_resend = new ImageList();
				_resend.AddImage(() => Resources_MultiResImages.Resend_128, ImageListSize.Factor1x);
				_resend.AddImage(() => Resources_MultiResImages.Resend_16, ImageListSize.Factor0_125x);
				_resend.AddImage(() => Resources_MultiResImages.Resend_20, ImageListSize.Factor0_15625x);
				_resend.AddImage(() => Resources_MultiResImages.Resend_24, ImageListSize.Factor0_1875x);
				_resend.AddImage(() => Resources_MultiResImages.Resend_32, ImageListSize.Factor0_25x);
				_resend.AddImage(() => Resources_MultiResImages.Resend_48, ImageListSize.Factor0_375x);
				_resend.AddImage(() => Resources_MultiResImages.Resend_64, ImageListSize.Factor0_5x);
			}
			return _resend;
		}
	}

	/// <summary>
	/// Same reference-first pattern; the property name is used unchanged as the prefix of each
	/// resource name.
	/// </summary>
	public static ImageList Vivomeetings
	{
		get
		{
			if (_vivomeetings == null)
			{
				_vivomeetings = new ImageList();
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_128, ImageListSize.Factor1x);
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_16, ImageListSize.Factor0_125x);
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_20, ImageListSize.Factor0_15625x);
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_24, ImageListSize.Factor0_1875x);
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_32, ImageListSize.Factor0_25x);
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_48, ImageListSize.Factor0_375x);
				_vivomeetings.AddImage(() => Resources_MultiResImages.Vivomeetings_64, ImageListSize.Factor0_5x);
			}
			return _vivomeetings;
		}
	}

	/// <summary>
	/// Same pattern; 20 / 128 = 0.15625 gives the second-smallest factor in this list.
	/// </summary>
	public static ImageList LabelImportant
	{
		get
		{
			if (_labelImportant == null)
			{
				_labelImportant = new ImageList();
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_128, ImageListSize.Factor1x);
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_16, ImageListSize.Factor0_125x);
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_20, ImageListSize.Factor0_15625x);
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_24, ImageListSize.Factor0_1875x);
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_32, ImageListSize.Factor0_25x);
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_48, ImageListSize.Factor0_375x);
				_labelImportant.AddImage(() => Resources_MultiResImages.LabelImportant_64, ImageListSize.Factor0_5x);
			}
			return _labelImportant;
		}
	}

	/// <summary>
	/// Same pattern as the other reference-first properties.
	/// </summary>
	public static ImageList PlayOutlined
	{
		get
		{
			if (_playOutlined == null)
			{
				_playOutlined = new ImageList();
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_128, ImageListSize.Factor1x);
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_16, ImageListSize.Factor0_125x);
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_20, ImageListSize.Factor0_15625x);
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_24, ImageListSize.Factor0_1875x);
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_32, ImageListSize.Factor0_25x);
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_48, ImageListSize.Factor0_375x);
				_playOutlined.AddImage(() => Resources_MultiResImages.PlayOutlined_64, ImageListSize.Factor0_5x);
			}
			// Returns the cached list, which is the same object on every read once the field has
			// been set.
			return _playOutlined;
		}
	}
}
