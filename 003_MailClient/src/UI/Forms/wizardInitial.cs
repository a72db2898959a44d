/*
 * Builds and drives the account setup wizard, which covers first run, migration, adding a new
 * account and what's new. The constructor runs InitializeComponent first, then picks a page set
 * from the WizardType. At run time it also sets option images, subscribes to avatar updates and
 * loads the provider list inside a long-running operation, falling back to an empty provider XML.
 * Font and theme overrides restyle captions, pictures and option buttons whenever the font, DPI or
 * theme changes. AuthorizeOAuth refreshes OAuth credentials and aligns the account address with
 * the signed-in one, and the close handlers cancel pending work and clear the ShowInitialWizard
 * setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.Import;
using MailClient.Mail;
using MailClient.UI.Controls;
using static MailClient.UI.Controls.ControlItemCardsWithImage;
using ImageWithTag = MailClient.UI.Controls.ControlItemCardsWithImage.ImageWithTag;
using MailClient.UI.Themes;
using MailClient.UI.Wizard;
using ButtonState = MailClient.Common.UI.Controls.ControlToolStrip.ButtonState;

namespace MailClient.UI.Forms
{
	public partial class wizardInitial : BorderlessBaseForm, MailClient.UI.Controls.IAccountConfigurationSource
	{
		/// <summary>
		/// Starts as Autodiscover; the migration flows switch it to InternetEmail and WhatsNew sets
		/// None, and it is written to telemetry on cancel.
		/// </summary>
		private AccountType accountType = AccountType.Autodiscover;
		private MailClient.AccountType specificProviderType = MailClient.AccountType.InternetEmail;
		private Secret<char> password = Sensitive.None;
		private readonly List<BetterConfigurationImportAccount> importAccountBetterConfigurations = new();
		private MailAddress autodiscoveryAddress = MailAddress.Invalid;

		/// <summary>
		/// The parameterless constructor runs the first-run flow; the zaltaVik brand also shows the
		/// what's-new pages.
		/// </summary>
		public wizardInitial()
			: this(BrandingUtils.ShortBrandName == "zaltaVik" ? WizardType.MigrationWithWhatsNew : WizardType.MigrationOnly)
		{
		}

		/// <summary>
		/// Every page set, caption and option visibility below depends on wizardType, so it is
		/// stored before any of them are decided.
		/// </summary>
		public wizardInitial(WizardType wizardType) : base()
		{
			// Must run first, because every control touched below is created here.
			InitializeComponent();

			this.wizardType = wizardType;

			// In the designer, only the empty provider XML is assigned; resources, the avatar
			// subscription and the provider download are skipped.
			if (UIUtils.DesignMode == false)
			{
				expandablePanelAutodiscover.ImageList = MultiResImageResources.Refresh;
				expandablePanelMail.ImageList = MultiResImageResources.Mail;
				expandablePanelChat.ImageList = MultiResImageResources.Chat;
				expandablePanelCalendar.ImageList = MultiResImageResources.Month;
				expandablePanelContacts.ImageList = MultiResImageResources.UserOutline;
				controlOptionSelector_Pgp_CreateNew.ImageList = MultiResImageResources.Keypair;
				controlOptionSelector_Pgp_ImportExisting.ImageList = MultiResImageResources.Import;
				controlOptionSelector_Pgp_DontSetup.ImageList = MultiResImageResources.DontEncrypt;
				controlOptionSelector_SavePgp_Save.ImageList = MultiResImageResources.SavePublicKey;
				controlOptionSelector_SavePgp_DontSave.ImageList = MultiResImageResources.DontSaveKey;
				controlOptionSelector_SharePgp_Share.ImageList = MultiResImageResources.SharePublicKey;
				controlOptionSelector_SharePhp_DontShare.ImageList = MultiResImageResources.DontSharePublicKey;
				optionButton_CustomSetup.ImageList = MultiResImageResources.SetupCustom;
				optionButton_CustomSetupNew.ImageList = MultiResImageResources.SetupCustom;
				optionButton_StandardSetupNew.ImageList = MultiResImageResources.SetupAuto;
				optionButton_StandardSetup.ImageList = MultiResImageResources.SetupAuto;
				optionButton_DontUseAnyNew.ImageList = MultiResImageResources.SetupBasic;
				optionButton_SimpleMode.ImageList = MultiResImageResources.SetupBasic;
				optionButton_DisableBadges.ImageList = MultiResImageResources.BadgesOff;
				optionButton_EnableBadges.ImageList = MultiResImageResources.BadgesOn;
				optionButton_EnableAI.ImageList = MultiResImageResources.AIEnable;
				optionButton_DisableAI.ImageList = MultiResImageResources.AIDisable;
				optionButton_PrimaryOtherCategories.ImageList = MultiResImageResources.CategoriesPrimary;
				optionButton_GmailCategories.ImageList = MultiResImageResources.CategoriesGoogle;
				optionButton_DisableCategories.ImageList = MultiResImageResources.SetupBasic;
				optionButton_AutoselectCategories.ImageList = MultiResImageResources.SetupAuto;
				optionButton_Layout_MessagesBottom.ImageList = MultiResImageResources.LayoutBottom;
				optionButton_Layout_MessagesOff.ImageList = MultiResImageResources.LayoutNoDetail;
				optionButton_Layout_MessagesRight.ImageList = MultiResImageResources.LayoutDetailRight;
				optionButton_DisableConversations.ImageList = MultiResImageResources.ConversationsDisabled;
				optionButton_InAllViews.ImageList = MultiResImageResources.ConversationsEverywhere;
				optionButton_InMessageDetail.ImageList = MultiResImageResources.LayoutDetailRight;

				// Pages added by the designer are removed, and setWizardPages below then picks the
				// pages for this wizard type.
				wizard.Pages.Clear();

				InitLimitedTimeSync();

				// Dispose removes this handler under the same design-mode check, so subscribe and
				// unsubscribe stay paired.
				Program.AvatarManager.AvatarUpdated += this.AvatarManager_AvatarUpdated;

				try
				{
					// The lambda fills serviceProviders; a failure inside the operation reaches
					// the catch below as TargetInvocationException.
					FormLongOperation.InitOperation(Resources.UI.Forms.UpdatingProviderDatabase, () =>
					{
						this.serviceProviders = MailClient.Accounts.AutoDiscover.DesktopAutoDiscover.XmlProviderServices.GetServiceProviders();
					});

					// A null result with no exception falls back silently, so serviceProviders is
					// never null past this block.
					if(this.serviceProviders is null)
					{
						this.serviceProviders = MailClient.Accounts.AutoDiscover.XmlProviderServices.EmptyProviderXml;
					}
				}
				catch(TargetInvocationException)
				{
					// The warning appears only if no provider list was obtained; the `!= true`
					// test also lets it show when no top-level form is found (null), and skips it
					// only for a disposed one.
					if(this.serviceProviders is null)
					{
						var topLevelForm = UIUtils.FindTopLevelForm();

						if((topLevelForm as Control)?.IsDisposed != true)
						{
							MailClient.Common.UI.MessageBox.Show(topLevelForm, Resources.UI.Forms.ErrorLoadingPredefinedProvidersText, Resources.UI.Forms.ErrorLoadingPredefinedProvidersCaption, MessageBoxButtons.OK,
											MessageBoxIcon.Warning);
						}

						this.serviceProviders = MailClient.Accounts.AutoDiscover.XmlProviderServices.EmptyProviderXml;
					}
				}
			}
			else
			{
				serviceProviders = MailClient.Accounts.AutoDiscover.XmlProviderServices.EmptyProviderXml;
			}

			label_WhatsNew_Description.Text = string.Format(Resources.UI.Forms.WhatsNewDescription, BrandingUtils.BrandName, BrandingUtils.GetMajorVersion());

			// WhatsNew gets the upgrade wording; every other type gets the plain welcome text.
			label_Welcome_Description.Text = wizardType == WizardType.WhatsNew
													 ? string.Format(Resources.UI.Forms.WelcomeDescriptionUpgrade, BrandingUtils.BrandName)
													 : string.Format(Resources.UI.Forms.WelcomeDescription, BrandingUtils.BrandName);

			label_Oauth.Text = string.Format(Resources.UI.Forms.OAuthChangedDescription, BrandingUtils.BrandName);

			wizardPage_Welcome.Caption = wizardType == WizardType.WhatsNew
											 ? string.Format(Resources.UI.Forms.WelcomeToBrandAndVersion, BrandingUtils.BrandName, BrandingUtils.GetMajorVersion())
											 : string.Format(Resources.UI.Forms.WelcomeToBrand, BrandingUtils.BrandName);

			// The designer title is kept before it may be replaced by the welcome caption below.
			this.originalText = this.Text;


			if(wizardType == WizardType.WhatsNew || wizardType == WizardType.MigrationWithWhatsNew)
			{
				this.Text = wizardPage_Welcome.Caption;
			}

			// The "New" setup buttons appear only for MigrationWithWhatsNew.
			optionButton_SimpleMode.Visible = optionButton_CustomSetupNew.Visible = optionButton_StandardSetupNew.Visible = (wizardType == WizardType.MigrationWithWhatsNew);
			// The chained assignment gives the same value to CustomSetup.Checked, so Custom setup
			// is preselected exactly when this older button set is shown.
			optionButton_DontUseAnyNew.Visible = optionButton_CustomSetup.Visible = optionButton_StandardSetup.Visible = optionButton_CustomSetup.Checked = (wizardType != WizardType.MigrationWithWhatsNew);

			if(wizardType == WizardType.MigrationOnly || wizardType == WizardType.MigrationWithWhatsNew)
			{
				this.firstAccount = true;

				accountType = AccountType.InternetEmail;

				// "skip" is always the first item, so the count check below means at least one
				// importer was detected.
				controlMigrationList.AllItems.Add(new ImageWithTag(MailClient.Properties.Resources.skip_white, Resources.UI.Forms.SkipMigration, "skip"));

				if(MailClient.Import.Thunderbird.ThunderbirdImporter.IsThunderbirdInstalled())
				{
					controlMigrationList.AllItems.Add(new ImageWithTag(MailClient.Properties.Resources.thunderbird, Resources.Importers.Importers_base.Thunderbird, "thunderbird"));
				}

				if(MailClient.Import.Thunderbird.ThunderbirdImporter.IsPostboxInstalled())
				{
					controlMigrationList.AllItems.Add(new ImageWithTag(MailClient.Properties.Resources.postbox, Resources.Importers.Importers_base.Postbox, "postbox"));
				}

				themeSelect = true;

				// Example: only Thunderbird installed gives 2 items, so someMigration is true and
				// the migration page comes first; with none installed the count is 1 and the flow
				// starts at account type with theme.
				someMigration = controlMigrationList.ItemsCount > 1;

				if(someMigration)
				{
					// The designer label text acts as the format string and receives the product
					// name.
					this.label_Migration_Caption.Text = string.Format(label_Migration_Caption.Text, Application.ProductName);

					setWizardPages("migration");
				}
				else
				{
					setWizardPages("accountTypeWithTheme");
				}
			}
			else if(wizardType == WizardType.NewAccount)
			{
				setWizardPages("accountType");
			}
			else if(wizardType == WizardType.WhatsNew)
			{
				// The upgrade welcome flow adds no account, so no account type is preselected.
				this.accountType = AccountType.None;
				setWizardPages("welcome");
			}

			this.InitializeAccountTypePageData();

			// Runs only after setWizardPages has chosen the pages, so index 0 is the first page of
			// that set.
			wizard.ActivatePage(0, true);

			// When there is no migration page, focus starts on the autodiscover panel of the
			// account type page.
			if(this.someMigration == false)
			{
				this.ActiveControl = this.expandablePanelAutodiscover;
			}

			// Chat is removed from both Controls and ExpandablePanels, so it is neither drawn nor
			// handled by the container.
			if(!BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
			{
				this.expandablePanelContainer_AccountType.Controls.Remove(this.expandablePanelChat);
				this.expandablePanelContainer_AccountType.ExpandablePanels.Remove(this.expandablePanelChat);
			}
		}

		private void InitLimitedTimeSync()
		{
			// SortedList keeps the keys ascending, so the combo lists 1 day through 1 year in
			// order and index 0 selects the 1-day window.
			var daysOptions = new SortedList<int, string>
									{
										{ 1, Resources.UI.Forms.LimitedSync1DayWindow },
										{ 3, Resources.UI.Forms.LimitedSync3DaysWindow },
										{ 7, Resources.UI.Forms.LimitedSync7DaysWindow },
										{ 14, Resources.UI.Forms.LimitedSync14DaysWindow },
										{ 30, Resources.UI.Forms.LimitedSync30DaysWindow },
										{ 90, Resources.UI.Forms.LimitedSync90DaysWindow },
										{ 365, Resources.UI.Forms.LimitedSync1YearWindow }
									};

			foreach(var (daysOption, daysCaption) in daysOptions)
			{
				comboBoxLimitedTimeSync.Items.Add(new LimitedSyncOption(daysOption, daysCaption));
			}

			comboBoxLimitedTimeSync.SelectedIndex = 0;
		}

		/// <summary>
		/// Detaches the avatar handler before disposal, so the long-lived AvatarManager stops
		/// calling into a disposed form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(UIUtils.DesignMode == false)
				{
					Program.AvatarManager.AvatarUpdated -= this.AvatarManager_AvatarUpdated;
				}


				this.components?.Dispose();

				this.loopStatus?.Dispose();
			}

			base.Dispose(disposing);
		}

		private string lastLoopAddress = string.Empty;

		/// <summary>
		/// Shows the wizard modally in NewAccount mode; the using declaration disposes the form
		/// once ShowDialog returns.
		/// </summary>
		public static DialogResult NewAccount(IWin32Window parent)
		{
			using wizardInitial form = new wizardInitial(WizardType.NewAccount);
			return form.ShowDialog(parent);
		}

		/// <summary>
		/// The migration and service grid images are set again after a DPI change, so they match
		/// the new scale.
		/// </summary>
		protected override void OnDpiChanged(DpiChangedEventArgs e)
		{
			base.OnDpiChanged(e);

			setMigrationDataGridImages();
			setServicesDataGridImages();
		}

		/// <summary>
		/// Called from OnLoad and OnFontChanged; it sets the left panel fonts, the caption font on
		/// each WizardPageWithCaption directly inside wizard, and the semibold What's New captions.
		/// </summary>
		private void setFonts()
		{
			leftPanelFont = leftPanelFont = MailClient.Common.UI.ScaleUtils.ScaleFont(this, MailClient.Common.UI.FontCache.CreateFont(Font.FontFamily, 12));
			leftPanelBoldFont = MailClient.Common.UI.FontCache.CreateFont(leftPanelFont, FontStyle.Bold);
			semiboldFont = MailClient.Common.UI.FontCache.TryCreateSemiboldFont(this.Font);

			Font captionFont = MailClient.Common.UI.FontManager.GetCaptionFont(this.Font);

			foreach (Control control in wizard.Controls)
			{
				if(control is WizardPageWithCaption wizardPage)
				{
					wizardPage.CaptionFont = captionFont;
				}
			}

			setFontsInControl(tableLayoutPanel_WhatsNew);
		}

		/// <summary>
		/// Walks the tree recursively. A control tagged "Caption" gets the semibold font and its
		/// own children are not visited; any other control is searched further.
		/// </summary>
		private void setFontsInControl(Control parent)
		{
			foreach(Control control in parent.Controls)
			{
				if(control.Tag as string == "Caption")
				{
					CommonUIUtils.AssignFont(control, semiboldFont);
				}
				else
				{
					setFontsInControl(control);
				}
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			// wizard is a designer field, so this skips font changes that arrive before
			// InitializeComponent has created it.
			if(wizard is not null)
			{
				setFonts();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.setFonts();
		}

		protected override void setTheme(IColorTheme theme)
		{
			// The What's New pictures depend on the theme, so they are refreshed after the base
			// theme pass.
			base.setTheme(theme);

			updateWhatsNewImages();
		}

		/// <summary>
		/// Gray tint shared by the What's New pictures and by unchecked, idle option buttons.
		/// </summary>
		Color wizardImageTint = Color.FromArgb(130, 130, 130 );

		protected override void setThemeForControl(Control control, IColorTheme theme)
		{
			if(control is ControlOptionButton controlOptionButton)
			{
				// Removing before adding keeps exactly one handler attached, even though theming
				// may run on the same control many times.
				controlOptionButton.NeedInvertedImageTint -= ControlOptionButton_NeedInvertedImageTint;
				controlOptionButton.NeedInvertedImageTint += ControlOptionButton_NeedInvertedImageTint;
			}

			// Only pictures directly inside the What's New panel are inverted on dark themes and
			// tinted; other pictures take the base path.
			if(control is PictureBoxEx pictureBoxEx && pictureBoxEx.Parent == this.tableLayoutPanel_WhatsNew)
			{
				pictureBoxEx.Invert = theme.IsDarkTheme;
				pictureBoxEx.ImageTint = wizardImageTint;
			}
			else if(control is ControlItemCardsNonGeneric)
			{
				// Item cards get the base theme first, then the wizard card colors on top.
				base.setThemeForControl(control, theme);

				ThemeSetter.SetThemeForItemCards((ControlItemCardsNonGeneric)control, theme.WizardCardsColors);
			}
			else if(control == label_Finish_Sync)
			{
				// This label only gets the theme's label color and skips the base theming.
				control.ForeColor = theme.Label;
			}
			else
			{
				base.setThemeForControl(control, theme);
			}
		}

		private void ControlOptionButton_NeedInvertedImageTint(object sender, NeedInvertedImageTintEventArgs e)
		{
			if(sender is ControlOptionButton optionButton)
			{
				// The gray tint applies only while the button's State is None and it is unchecked;
				// otherwise null is passed back.
				e.InvertedImageTint = optionButton.State == ButtonState.None && optionButton.Checked == false ? wizardImageTint : null;
			}
		}

		/// <summary>
		/// Returns true at once when oauthHelper is null. Otherwise it reacquires credentials; on
		/// failure it reports the error, copies each service checkbox's state to the Enabled flag
		/// of matching child configurations, and returns false.
		/// </summary>
		private bool AuthorizeOAuth(MailAccountConfiguration mailAccountConfiguration)
		{
			if(oauthHelper != null)
			{
				var credentials = new Credentials(mailAccountConfiguration, Program.InteractionController);

				if(!((IInteractionController)Program.InteractionController).ReacquireCredentials(credentials, string.Empty, CancellationToken.None, false))
				{
					// If the form or its controls are already disposed, the message and the
					// checkbox sync are skipped, and false is still returned.
					try
					{
						MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.WizardInitialFailedToObtainOAuthCredentials, Resources.UI.Forms.AuthenticationRequiredTitle);

						foreach(ControlCheckBox checkBox in flowLayoutPanel_Services.Controls.OfType<ControlCheckBox>())
						{
							if(checkBox.Tag is MailClient.AccountType serviceAccountType)
							{
								foreach(IAccountConfiguration configuration in mailAccountConfiguration.AccountConfigurations.Where(ac => ac.AccountType == serviceAccountType))
								{
									configuration.Enabled = checkBox.Checked;
								}
							}
						}
					}
					catch(ObjectDisposedException)
					{
					}

					return false;
				}

				if(credentials.OAuthEmailAddress != null)
				{
					if(credentials.OAuthEmailAddress != mailAccountConfiguration.EmailAddress.Address)
					{
						if(mailAccountConfiguration.AccountName == mailAccountConfiguration.EmailAddress.Address)
						{
							mailAccountConfiguration.AccountName = credentials.OAuthEmailAddress;
						}

						mailAccountConfiguration.EmailAddress = MailAddress.CreateFromValid(mailAccountConfiguration.EmailAddress.Name, credentials.OAuthEmailAddress);

						foreach(IAccountConfiguration configuration in mailAccountConfiguration.AccountConfigurations)
						{
							configuration.Credentials = configuration.Credentials.WithUsername(mailAccountConfiguration.Credentials.Username);
							configuration.AccountName = mailAccountConfiguration.AccountName;
						}
					}

					if(mailAccountConfiguration.SupportsProfileName())
					{
						// The OAuth profile name wins over the current display name, but the
						// address is replaced only when TryCreate accepts the result.
						if(MailAddress.TryCreate(credentials.OAuthName ?? mailAccountConfiguration.EmailAddress.Name, mailAccountConfiguration.EmailAddress.Address, out MailAddress profileAddress))
						{
							mailAccountConfiguration.EmailAddress = profileAddress;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Writes one bracketed entry per configuration, then its children inside braces. Example:
		/// a binding with two leaf children yields "[parent] {[child1][child2]} ".
		/// </summary>
		private void DumpConfigurationsTree(IAccountConfiguration config, StringBuilder output)
		{
			if(config != null)
			{
				output.AppendFormat($"[UID={config.ConfigurationUID}, Username={config.Credentials.Username}, Protocol={config.ProtocolName}, GetType={config.GetType().FullName}, AccountType={config.AccountType}]");
			}

			if(config is IBindingAccountConfiguration bindingConfiguration)
			{
				var childConfigurations = bindingConfiguration.AccountConfigurations;

				if(childConfigurations != null && childConfigurations.Count > 0)
				{
					output.Append(" {");

					foreach(IAccountConfiguration childConfiguration in childConfigurations)
					{
						DumpConfigurationsTree(childConfiguration, output);
					}

					output.Append("} ");
				}
			}
		}

		/// <summary>
		/// Stops the registrator and any running autodiscovery, then logs the cancel with the
		/// account type and the user name, or an empty string when it is null.
		/// </summary>
		private void wizard1_CloseFromCancel(object sender, CancelEventArgs e)
		{
			CancelRegistrator();

			tokenSource_Autodiscovery?.Cancel();

			Program.Telemetry?.AddTimedEntry(string.Format("wizardInitial.Cancelled  {0} {1}", accountType.ToString(), userName ?? string.Empty), false);
		}

		private void wizardInitial_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancelled again here so that every close path stops autodiscovery, not just the
			// wizard's Cancel.
			tokenSource_Autodiscovery?.Cancel();

			if(controlAccount_TestConfiguration_Tester != null)
			{
				// Detaching the source stops the tester from reading this form's configuration
				// after close.
				controlAccount_TestConfiguration_Tester.Source = null;
			}
		}

		private void WizardInitial_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The setting is cleared only on an ordinary close, so it survives a Windows shutdown,
			// an application exit call or program shutdown.
			if(!Program.ShuttingDown && e.CloseReason != CloseReason.WindowsShutDown && e.CloseReason != CloseReason.ApplicationExitCall)
			{
				Program.Settings.DeleteValue("ShowInitialWizard");
				Program.Settings.ForceSave();
			}
		}
	}
}
