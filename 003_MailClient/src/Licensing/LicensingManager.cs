/*
 * Combines restrictions from the license source with custom user restrictions stored in settings.
 * It registers the resulting restrictions with the account manager and answers feature,
 * translation and account-count questions for the UI. ResetRestrictions unregisters the current
 * restrictions, reparses the custom XML, reapplies everything and raises Reset. Validate runs the
 * source's check on a background task tracked by uninitializationEvent, which Dispose waits on.
 * HwGuid builds and caches a hardware identifier from SMBIOS data or from the macOS platform
 * registry.
 */
using System.ComponentModel;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MailClient.Licensing;

public class LicensingManager : IDisposable
{
	public LicensingManager(MailClient.Accounts.DesktopAccountManager accountManager, MailClient.Security.IMasterPasswordManager masterPasswordManager)
	{
		this.accountManager = accountManager ?? throw new ArgumentNullException("accountManager");
		// The source must exist before ResetRestrictions, because ApplyRestrictions reads its
		// restrictions. On this first call every restriction field is still null, so nothing is
		// unregistered.
		this.source = global::MailClient.BrandingUtils.GetLicenseSource(this, accountManager, masterPasswordManager);
		this.ResetRestrictions();
		this.Source.SetInitialOnlineState();
	}

	public void Dispose()
	{
		if (this.accountCountRestriction != null)
		{
			this.accountCountRestriction.Unregister(this.accountManager);
		}
		this.stopEvent.Set();
		this.source.Dispose();
		this.uninitializationEvent.WaitOne();
	}

	private void ApplyRestrictions()
	{
		if (this.accountManager == null)
		{
			return;
		}
		// When both the license and custom settings cap the account count, the lower cap wins and
		// a tie keeps the license one. For example, license 5 and custom 3 registers the custom
		// restriction with 3.
		global::MailClient.Licensing.Restrictions.AccountCountRestriction accountCountRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.AccountCountRestriction>();
		global::MailClient.Licensing.Restrictions.AccountCountRestriction customUserRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.AccountCountRestriction>();
		// Cleared first so a reload without any account-count restriction leaves none stored or
		// registered.
		this.accountCountRestriction = null;
		if (accountCountRestriction != null || customUserRestriction != null)
		{
			if (accountCountRestriction != null && customUserRestriction == null)
			{
				this.accountCountRestriction = accountCountRestriction;
			}
			else if (accountCountRestriction == null && customUserRestriction != null)
			{
				this.accountCountRestriction = customUserRestriction;
			}
			else
			{
				this.accountCountRestriction = ((accountCountRestriction.AccountCount <= customUserRestriction.AccountCount) ? accountCountRestriction : customUserRestriction);
			}
			this.accountCountRestriction.Register(this.accountManager);
		}
		// Mail, chat and calendar restrictions are not merged: the license and custom instance of
		// each are registered side by side, so both apply.
		this.licenseMailRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.MailRestriction>();
		if (this.licenseMailRestriction != null)
		{
			this.licenseMailRestriction.Register(this.accountManager);
		}
		this.customUserMailRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.MailRestriction>();
		if (this.customUserMailRestriction != null)
		{
			this.customUserMailRestriction.Register(this.accountManager);
		}
		this.licenseChatRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.ChatRestriction>();
		if (this.licenseChatRestriction != null)
		{
			this.licenseChatRestriction.Register(this.accountManager);
		}
		this.customUserChatRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.ChatRestriction>();
		if (this.customUserChatRestriction != null)
		{
			this.customUserChatRestriction.Register(this.accountManager);
		}
		this.licenseCalendarTasksContactsRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction>();
		if (this.licenseCalendarTasksContactsRestriction != null)
		{
			this.licenseCalendarTasksContactsRestriction.Register(this.accountManager);
		}
		this.customUserCalendarTasksContactsRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction>();
		if (this.customUserCalendarTasksContactsRestriction != null)
		{
			this.customUserCalendarTasksContactsRestriction.Register(this.accountManager);
		}
		// Translation and classification are taken from the source only. Their custom counterparts
		// are merged on demand in GetTranslateRestriction and GetClassificationRestriction.
		this.translationServiceRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.TranslationServiceRestriction>();
		this.classificationRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.ClassificationRestriction>();
		this.ApplyFeatureRestriction();
	}

	/// <summary>
	/// Reads the already loaded custom list, so custom feature flags only change after
	/// LoadCustomUserRestrictions has run.
	/// </summary>
	public void ApplyFeatureRestriction()
	{
		this.customFeatureRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.FeatureRestriction>();
		this.licenseFeatureRestriction = this.source.GetRestriction<global::MailClient.Licensing.Restrictions.FeatureRestriction>();
	}

	public void ResetRestrictions()
	{
		// The fields are not nulled here, because ApplyRestrictions reassigns every one of them.
		if (this.accountCountRestriction != null)
		{
			this.accountCountRestriction.Unregister(this.accountManager);
		}
		if (this.licenseMailRestriction != null)
		{
			this.licenseMailRestriction.Unregister(this.accountManager);
		}
		if (this.customUserMailRestriction != null)
		{
			this.customUserMailRestriction.Unregister(this.accountManager);
		}
		if (this.licenseChatRestriction != null)
		{
			this.licenseChatRestriction.Unregister(this.accountManager);
		}
		if (this.customUserChatRestriction != null)
		{
			this.customUserChatRestriction.Unregister(this.accountManager);
		}
		if (this.licenseCalendarTasksContactsRestriction != null)
		{
			this.licenseCalendarTasksContactsRestriction.Unregister(this.accountManager);
		}
		if (this.customUserCalendarTasksContactsRestriction != null)
		{
			this.customUserCalendarTasksContactsRestriction.Unregister(this.accountManager);
		}
		// The translation usage count is carried from the old restriction object to the newly
		// fetched one. For example, 7 translations used stays 7 after a reload.
		int usageCounter = 0;
		if (this.translationServiceRestriction != null)
		{
			usageCounter = this.translationServiceRestriction.UsageCounter;
		}
		this.LoadCustomUserRestrictions();
		this.ApplyRestrictions();
		if (this.translationServiceRestriction != null)
		{
			this.translationServiceRestriction.UsageCounter = usageCounter;
		}
		// Raised after the new restrictions are in place, so handlers see the updated state.
		EventHandler reset = this.Reset;
		if (reset != null)
		{
			reset(this, EventArgs.Empty);
		}
		// Only when not already forced offline, a background task switches ForcedOffline on and
		// immediately off again.
		if (!global::MailClient.Program.AccountManager.ForcedOffline)
		{
			Task.Run(delegate()
			{
				global::MailClient.Program.AccountManager.ForcedOffline = true;
				global::MailClient.Program.AccountManager.ForcedOffline = false;
			});
		}
	}

	public event EventHandler Reset;

	public void Validate()
	{
		// Reset before the task starts so Dispose waits for it; the finally below sets it again
		// even when source.Validate throws.
		this.uninitializationEvent.Reset();
		Task.Run(delegate()
		{
			try
			{
				this.source.Validate();
				// showDialog is false because this runs on a worker thread. The exit path needs
				// all three: ProfileManager restricted, more than one profile, and a data store
				// outside the default location.
				if (this.IsFeatureRestricted(null, global::MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.ProfileManager, false) && global::MailClient.Accounts.ProfileManager.Instance.Profiles.Count > 1 && global::MailClient.UI.CommonSettings.DefaultDBLocation != global::MailClient.Program.DataStore.Location)
				{
					// The message and the exit are marshalled to the UI thread.
					global::MailClient.Common.UI.Marshalling.SafeBeginInvoke(global::MailClient.Common.UI.Marshalling.InvokeForm, delegate()
					{
						this.source.ShowRestrictedFeatureMessage(null, global::MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.ProfileManager);
						this.ForceApplicationExit();
					});
				}
			}
			finally
			{
				this.uninitializationEvent.Set();
			}
		});
	}

	public void ForceApplicationExit()
	{
		// Setting uninitializationEvent first keeps a Dispose triggered by the exit from waiting
		// on the validation that called this. The exit is retried until no handler cancels it, and
		// Cancel is cleared before each attempt.
		CancelEventArgs cancelEventArgs = new CancelEventArgs();
		this.uninitializationEvent.Set();
		do
		{
			cancelEventArgs.Cancel = false;
			global::MailClient.UI.UIUtils.SafeExit(cancelEventArgs, false);
		}
		while (cancelEventArgs.Cancel);
	}

	public ILicenseSource Source
	{
		get
		{
			return this.source;
		}
	}

	public static string Guid
	{
		get
		{
			return global::MailClient.Program.Settings.ApplicationGUID;
		}
	}

	public static bool IsJustHwGuidOld(string hwGuid)
	{
		// True for the five-underscore placeholder that HwGuid caches when no hardware data is
		// available.
		return hwGuid.EndsWith("_____");
	}

	public static string GetHwGuidOld(string hwGuid)
	{
		// Returns the text before the first underscore, which for a composed HwGuid is the
		// HwGuidOld prefix, because the parts have their underscores replaced by spaces. Both a
		// string without underscores and the placeholder give an empty string.
		int index = hwGuid.IndexOf('_');
		if (index == -1)
		{
			return "";
		}
		return hwGuid.Substring(0, index);
	}

	internal List<global::MailClient.Licensing.Restrictions.Restriction> ParseRestrictionsXml(string restrictionsXml, global::MailClient.Licensing.Restrictions.RestrictionSource source)
	{
		// Null or empty input gives an empty list, never null. Known element names are
		// deserialized into their types and unknown ones are skipped. Only account-count and chat
		// restrictions get the given source stamped on them. Malformed XML throws from the reader.
		List<global::MailClient.Licensing.Restrictions.Restriction> list = new List<global::MailClient.Licensing.Restrictions.Restriction>();
		if (!string.IsNullOrEmpty(restrictionsXml))
		{
			global::System.Xml.XmlReaderSettings xmlReaderSettings = new global::System.Xml.XmlReaderSettings();
			xmlReaderSettings.ConformanceLevel = global::System.Xml.ConformanceLevel.Fragment;
			using (global::System.Xml.XmlReader xmlReader = global::System.Xml.XmlReader.Create(new global::System.IO.StringReader(restrictionsXml), xmlReaderSettings))
			{
				// The input must be wrapped in one restrictions element, which this consumes.
				xmlReader.ReadStartElement("restrictions");
				// Deserialize leaves the reader on the node after the element it read. If that
				// node is already the next element, calling Read would step over it, so Read runs
				// only when the reader is not on an element.
				while (xmlReader.NodeType == XmlNodeType.Element || xmlReader.Read())
				{
					if (xmlReader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						string localName = xmlReader.LocalName;
						switch (localName)
						{
						case "AccountCountRestriction":
						{
							global::MailClient.Licensing.Restrictions.AccountCountRestriction accountCountRestriction = (global::MailClient.Licensing.Restrictions.AccountCountRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.AccountCountRestriction)).Deserialize(xmlReader);
							accountCountRestriction.Source = source;
							list.Add(accountCountRestriction);
							break;
						}
						case "MailRestriction":
						{
							global::MailClient.Licensing.Restrictions.MailRestriction mailRestriction = (global::MailClient.Licensing.Restrictions.MailRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.MailRestriction)).Deserialize(xmlReader);
							list.Add(mailRestriction);
							break;
						}
						case "CalendarTasksContactsRestriction":
						{
							global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction calendarTasksContactsRestriction = (global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction)).Deserialize(xmlReader);
							list.Add(calendarTasksContactsRestriction);
							break;
						}
						case "ChatRestriction":
						{
							global::MailClient.Licensing.Restrictions.ChatRestriction chatRestriction = (global::MailClient.Licensing.Restrictions.ChatRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.ChatRestriction)).Deserialize(xmlReader);
							chatRestriction.Source = source;
							list.Add(chatRestriction);
							break;
						}
						case "TranslationServiceRestriction":
						{
							global::MailClient.Licensing.Restrictions.TranslationServiceRestriction translationServiceRestriction = (global::MailClient.Licensing.Restrictions.TranslationServiceRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.TranslationServiceRestriction)).Deserialize(xmlReader);
							list.Add(translationServiceRestriction);
							break;
						}
						case "ClassificationRestriction":
						{
							global::MailClient.Licensing.Restrictions.ClassificationRestriction classificationRestriction = (global::MailClient.Licensing.Restrictions.ClassificationRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.ClassificationRestriction)).Deserialize(xmlReader);
							list.Add(classificationRestriction);
							break;
						}
						case "FeatureRestriction":
						{
							global::MailClient.Licensing.Restrictions.FeatureRestriction featureRestriction = (global::MailClient.Licensing.Restrictions.FeatureRestriction)new global::System.Xml.Serialization.XmlSerializer(typeof(global::MailClient.Licensing.Restrictions.FeatureRestriction)).Deserialize(xmlReader);
							list.Add(featureRestriction);
							break;
						}
						default:
							xmlReader.Skip();
							break;
						}
					}
				}
			}
		}
		return list;
	}

	private bool LoadCustomUserRestrictions()
	{
		// Cleared first, so an empty setting removes all custom restrictions.
		// customUserClassificationRestriction keeps its previous value in that case.
		this.customUserRestrictions = null;
		string restrictionsCustomUserInfo = global::MailClient.Program.Settings.RestrictionsCustomUserInfo;
		if (!string.IsNullOrEmpty(restrictionsCustomUserInfo))
		{
			// The setting holds bare restriction elements; they are wrapped here so the parser
			// finds its expected root.
			this.customUserRestrictions = this.ParseRestrictionsXml(string.Format("<restrictions>{0}</restrictions>", restrictionsCustomUserInfo), global::MailClient.Licensing.Restrictions.RestrictionSource.CustomUserSettings);
			if (this.customUserRestrictions == null)
			{
				throw new InvalidDataException(global::MailClient.Resources.Licensing_base.zaltaVikRestrictionsStoredInDatabase);
			}
			this.customUserClassificationRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.ClassificationRestriction>();
			return true;
		}
		return false;
	}

	public TRestrictionType GetCustomUserRestriction<TRestrictionType>() where TRestrictionType : global::MailClient.Licensing.Restrictions.Restriction
	{
		// Returns the first entry assignable to the type, in document order, so a second
		// restriction of the same type is ignored. Returns null when there is no match or no list
		// has been loaded.
		if (this.customUserRestrictions != null)
		{
			foreach (global::MailClient.Licensing.Restrictions.Restriction restriction in this.customUserRestrictions)
			{
				TRestrictionType trestrictionType = restriction as TRestrictionType;
				if (trestrictionType != null)
				{
					return trestrictionType;
				}
			}
		}
		return default(TRestrictionType);
	}

	public TRestrictionType GetRestriction<TRestrictionType>() where TRestrictionType : global::MailClient.Licensing.Restrictions.Restriction
	{
		if (this.source != null)
		{
			return this.source.GetRestriction<TRestrictionType>();
		}
		return default(TRestrictionType);
	}

	public bool IsFeatureRestricted(IWin32Window owner, global::MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature feature, bool showDialog = true)
	{
		bool result = false;
		// License flags are checked first, and custom flags only when the license did not
		// restrict. With HasFlag, a combined feature value counts only if all its bits are set.
		if (this.licenseFeatureRestriction != null)
		{
			result = (this.licenseFeatureRestriction.AllRestrictedFeatures.HasFlag(feature) || result);
		}
		if (!result && this.customFeatureRestriction != null)
		{
			result = (this.customFeatureRestriction.AllRestrictedFeatures.HasFlag(feature) || result);
		}
		// Gmail reclassification is also restricted when the classification restriction sets
		// GmailReclassificationDisabled to true; null or false leaves the result unchanged.
		if (feature == global::MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.GmailReclassification)
		{
			bool wasRestricted = result;
			bool? gmailReclassificationDisabled = this.GetClassificationRestriction()?.GmailReclassificationDisabled;
			result = (wasRestricted || !(gmailReclassificationDisabled == null || !gmailReclassificationDisabled.GetValueOrDefault()));
		}
		// The source's message appears only when a dialog was requested and the feature is
		// restricted.
		if (showDialog & result)
		{
			this.source.ShowRestrictedFeatureMessage(owner, feature);
		}
		return result;
	}

	public bool CanTranslate(IWin32Window owner, out global::MailClient.Licensing.Restrictions.TranslationServiceRestriction usableRestriction)
	{
		int licenseLimit;
		int hardLimit;
		usableRestriction = this.GetTranslateRestriction(out licenseLimit, out hardLimit);
		if (usableRestriction != null)
		{
			if (usableRestriction.UsageCounter >= licenseLimit)
			{
				string positiveButtonText = global::MailClient.Resources.Licensing_base.zaltaVikBuyProLicense;
				global::MailClient.Common.UI.TaskDialog.TaskDialog taskDialog = new global::MailClient.Common.UI.TaskDialog.TaskDialog();
				taskDialog.WindowTitle = global::MailClient.Resources.Licensing_base.zaltaVikTaskDialogFeatureRestrictedTitle;
				taskDialog.MainInstruction = global::MailClient.Resources.Licensing_base.zaltaVikTaskDialogTranslationLicenseLimitReachedDescriptionLine;
				taskDialog.Content = global::MailClient.Resources.Licensing_base.zaltaVikTaskDialogTranslationLicenseLimitReachedMoreInformation;
				taskDialog.MainIcon = MessageBoxIcon.Exclamation;
				taskDialog.Buttons = new global::MailClient.Common.UI.TaskDialog.TaskDialogButton[]
				{
					new global::MailClient.Common.UI.TaskDialog.TaskDialogButton(100, positiveButtonText),
					new global::MailClient.Common.UI.TaskDialog.TaskDialogButton(101, global::MailClient.Resources.UI.Forms.Close)
				};
				// Button 100 opens the upsell page; either choice returns false.
				if (taskDialog.Show(owner) == 100)
				{
					global::MailClient.UI.UIUtils.OpenUrl(global::MailClient.BrandingUtils.UpsellUrl);
				}
				return false;
			}
			if (usableRestriction.UsageCounter >= hardLimit)
			{
				global::MailClient.Common.UI.TaskDialog.TaskDialog taskDialog2 = new global::MailClient.Common.UI.TaskDialog.TaskDialog();
				taskDialog2.WindowTitle = global::MailClient.Resources.Licensing_base.zaltaVikTaskDialogFeatureRestrictedTitle;
				taskDialog2.MainInstruction = global::MailClient.Resources.Licensing_base.zaltaVikTaskDialogTranslationHardLimitReachedDescriptionLine;
				taskDialog2.Content = global::MailClient.Resources.Licensing_base.zaltaVikTaskDialogTranslationHardLimitReachedMoreInformation;
				taskDialog2.MainIcon = MessageBoxIcon.Exclamation;
				taskDialog2.Buttons = new global::MailClient.Common.UI.TaskDialog.TaskDialogButton[]
				{
					new global::MailClient.Common.UI.TaskDialog.TaskDialogButton(101, global::MailClient.Resources.UI.Forms.Close)
				};
				taskDialog2.Show();
				return false;
			}
		}
		return true;
	}

	public bool CanOfferTranslate()
	{
		int licenseLimit;
		int hardLimit;
		global::MailClient.Licensing.Restrictions.TranslationServiceRestriction translateRestriction = this.GetTranslateRestriction(out licenseLimit, out hardLimit);
		return translateRestriction == null || translateRestriction.LicenseLimit > -1;
	}

	private global::MailClient.Licensing.Restrictions.TranslationServiceRestriction GetTranslateRestriction(out int licenseLimit, out int hardLimit)
	{
		// Both limits start at int.MaxValue so a missing restriction never blocks. The license
		// object is preferred as the returned instance whose UsageCounter gets compared, but each
		// limit is the lower of the two values. For example, license 50/100 and custom 20/200 give
		// 20 and 100.
		licenseLimit = int.MaxValue;
		hardLimit = int.MaxValue;
		global::MailClient.Licensing.Restrictions.TranslationServiceRestriction translationServiceRestriction = null;
		if (this.translationServiceRestriction != null)
		{
			translationServiceRestriction = this.translationServiceRestriction;
			licenseLimit = this.translationServiceRestriction.LicenseLimit;
			hardLimit = this.translationServiceRestriction.HardLimit;
		}
		global::MailClient.Licensing.Restrictions.TranslationServiceRestriction customUserRestriction = this.GetCustomUserRestriction<global::MailClient.Licensing.Restrictions.TranslationServiceRestriction>();
		if (customUserRestriction != null)
		{
			if (translationServiceRestriction == null)
			{
				translationServiceRestriction = customUserRestriction;
			}
			licenseLimit = Math.Min(customUserRestriction.LicenseLimit, licenseLimit);
			hardLimit = Math.Min(customUserRestriction.HardLimit, hardLimit);
		}
		return translationServiceRestriction;
	}

	public global::MailClient.Licensing.Restrictions.ClassificationRestriction GetClassificationRestriction()
	{
		global::MailClient.Licensing.Restrictions.ClassificationRestriction result;
		// The license restriction takes precedence; the custom one is used only when the license
		// has none.
		if ((result = this.classificationRestriction) == null)
		{
			result = this.customUserClassificationRestriction;
		}
		return result;
	}

	public bool CanAddAccount(global::MailClient.IAccountConfiguration accountConfiguration, IWin32Window owner)
	{
		// Checks run in order: account count, license chat, custom chat. Checking stops at the
		// first refusal, so at most one message is shown, by the refusing restriction.
		bool canAdd = this.accountCountRestriction == null || this.accountCountRestriction.CanAddAccount(accountConfiguration);
		if (!canAdd)
		{
			this.source.ShowAccountCountRestrictedMessage(owner, this.accountCountRestriction.AccountCount);
		}
		if (canAdd && this.licenseChatRestriction != null)
		{
			canAdd = this.licenseChatRestriction.CanAddAccount(accountConfiguration);
			if (!canAdd)
			{
				this.licenseChatRestriction.ShowRestrictionTaskDialog(owner, accountConfiguration);
			}
		}
		if (canAdd && this.customUserChatRestriction != null)
		{
			canAdd = this.customUserChatRestriction.CanAddAccount(accountConfiguration);
			if (!canAdd)
			{
				this.customUserChatRestriction.ShowRestrictionTaskDialog(owner, accountConfiguration);
			}
		}
		return canAdd;
	}

	public static string HwGuidOld
	{
		get
		{
			return "Apple";
		}
	}

	public static string HwGuid
	{
		get
		{
			// Computed once and cached in a static shared by all instances. The shape is
			// prefix_vendor__serial_serial_UUID, with underscores inside each part turned into
			// spaces so underscores appear only as separators.
			if (LicensingManager.hwGuidCache != null)
			{
				return LicensingManager.hwGuidCache;
			}
			SMBiosTable smbiosTable = SMBiosTable.FromSystem();
			if (smbiosTable == null)
			{
				// The placeholder stays cached for every later call unless the platform expert
				// device is found below.
				LicensingManager.hwGuidCache = "_____";
				uint service = SMBiosTable.NativeMethods.IOServiceGetMatchingService(0U, SMBiosTable.NativeMethods.IOServiceMatching("IOPlatformExpertDevice"));
				if (service != 0U)
				{
					string serialNumber = string.Empty;
					string platformUuid = string.Empty;
					string vendor = "Apple Inc.";
					global::Foundation.NSString key = (global::Foundation.NSString)"IOPlatformSerialNumber";
					// A missing registry property becomes an empty string.
					serialNumber = (global::CoreFoundation.CFString.FromHandle((global::ObjCRuntime.NativeHandle)SMBiosTable.NativeMethods.IORegistryEntryCreateCFProperty(service, (nint)key.Handle, IntPtr.Zero, 0U), true) ?? string.Empty);
					key = (global::Foundation.NSString)"IOPlatformUUID";
					platformUuid = (global::CoreFoundation.CFString.FromHandle((global::ObjCRuntime.NativeHandle)SMBiosTable.NativeMethods.IORegistryEntryCreateCFProperty(service, (nint)key.Handle, IntPtr.Zero, 0U), true) ?? string.Empty);
					// Released only after both properties have been read.
					SMBiosTable.NativeMethods.IOObjectRelease(service);
					LicensingManager.hwGuidCache = string.Concat(new string[]
					{
						LicensingManager.HwGuidOld.Replace('_', ' '),
						"_",
						vendor.Replace('_', ' '),
						"__",
						serialNumber.Replace('_', ' '),
						"_",
						serialNumber.Replace('_', ' '),
						"_",
						platformUuid.ToString().ToUpperInvariant()
					});
				}
			}
			else
			{
				// Uses the strings parsed from SMBIOS, which are empty and Guid.Empty when the
				// matching structures were absent.
				LicensingManager.hwGuidCache = string.Concat(new string[]
				{
					LicensingManager.HwGuidOld.Replace('_', ' '),
					"_",
					smbiosTable.BiosVendor.Replace('_', ' '),
					"__",
					smbiosTable.SystemSerialNumber.Replace('_', ' '),
					"_",
					smbiosTable.SystemSerialNumber.Replace('_', ' '),
					"_",
					smbiosTable.SystemUuid.ToString().ToUpperInvariant()
				});
			}
			return LicensingManager.hwGuidCache;
		}
	}

	private readonly global::MailClient.Accounts.DesktopAccountManager accountManager;

	private readonly ILicenseSource source;

	/// <summary>
	/// Null until LoadCustomUserRestrictions finds a non-empty setting; GetCustomUserRestriction
	/// treats null as having no custom restrictions.
	/// </summary>
	private List<global::MailClient.Licensing.Restrictions.Restriction> customUserRestrictions;

	/// <summary>
	/// The single registered account-count restriction, license or custom, whichever has the lower
	/// cap.
	/// </summary>
	private global::MailClient.Licensing.Restrictions.AccountCountRestriction accountCountRestriction;

	private global::MailClient.Licensing.Restrictions.MailRestriction licenseMailRestriction;

	private global::MailClient.Licensing.Restrictions.MailRestriction customUserMailRestriction;

	private global::MailClient.Licensing.Restrictions.ChatRestriction licenseChatRestriction;

	private global::MailClient.Licensing.Restrictions.ChatRestriction customUserChatRestriction;

	private global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction licenseCalendarTasksContactsRestriction;

	private global::MailClient.Licensing.Restrictions.CalendarTasksContactsRestriction customUserCalendarTasksContactsRestriction;

	private global::MailClient.Licensing.Restrictions.TranslationServiceRestriction translationServiceRestriction;

	private global::MailClient.Licensing.Restrictions.ClassificationRestriction classificationRestriction;

	private global::MailClient.Licensing.Restrictions.ClassificationRestriction customUserClassificationRestriction;

	private global::MailClient.Licensing.Restrictions.FeatureRestriction licenseFeatureRestriction;

	private global::MailClient.Licensing.Restrictions.FeatureRestriction customFeatureRestriction;

	/// <summary>
	/// Signalled whenever no validation task is running; starts signalled.
	/// </summary>
	private readonly ManualResetEvent uninitializationEvent = new ManualResetEvent(true);

	private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);

	private static string hwGuidCache;
}
