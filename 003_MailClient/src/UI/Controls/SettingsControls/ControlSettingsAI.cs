/*
 * Binds the single EnableArtificialIntelligence setting to a check box and offers a quota check
 * for the AI chat service. The constructor fills the info labels and subscribes to culture changes
 * so loadTexts reruns on each change, and Dispose removes that subscription. LoadSettings and
 * check_EnableAI_CheckedChanged apply the same rule for showing the quota button, while
 * SaveSettingsInternal writes the check box back. button_CheckQuota_Click fetches the remaining
 * quota as a long operation and then shows either an AI error through the license source or an
 * information dialog.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.TaskDialog;
using MailClient.Licensing;
using MailClient.Protocols.AI;
using MailClient.Protocols.AI.Resources;
using MailClient.Utils;
using MailClient.Storage.Mail.Query;
using MailClient.ErrorReporter;
using MailClient.Common.UI;
using MailClient.Settings;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.SettingsControls
{
	/// <summary>
	/// Represents settings control.
	/// </summary>
	public partial class ControlSettingsAI : ControlSettingsBase
	{
		/// <summary>
		/// Default <see cref="ControlSettingsAI"/> constructor.
		/// </summary>
		public ControlSettingsAI()
		{
			InitializeComponent();

			// Texts and the culture subscription are set up only at run time; in design mode the
			// labels keep their resource texts.
			if (!UIUtils.DesignMode)
			{
				loadTexts();
				CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;				
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// This runs whether or not disposing is true, so the CultureChanger singleton stops
			// holding a delegate to this control and cannot call loadTexts on a disposed control.
			CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
			base.Dispose(disposing);
		}

		public override void LoadSettings()
		{
			check_EnableAI.Checked = Program.Settings.EnableArtificialIntelligence;

			try
			{
				// The quota button appears only when AI is enabled and the chat service is a
				// zaltaVikService. Any exception while getting the service hides it. This must
				// match check_EnableAI_CheckedChanged.
				button_CheckQuota.Visible = check_EnableAI.Checked && Program.AIServiceManager.GetChatService() is zaltaVikService;
			}
			catch
			{
				button_CheckQuota.Visible = false;
			}
		}

		public override void SaveSettingsInternal()
		{
			Program.Settings.EnableArtificialIntelligence = check_EnableAI.Checked;
		}

		/// <summary>
		/// Maps the setting name EnableArtificialIntelligence to the one control that edits it.
		/// </summary>
		protected override Dictionary<string, Control[]> GetAllowedControls()
		{
			Dictionary<string, Control[]> controls = new Dictionary<string, Control[]>();

			controls.Add("EnableArtificialIntelligence", new Control[] { check_EnableAI });

			return controls;
		}

		public override bool CheckSettings()
		{
			// Until IsLoaded is true the base check is skipped and the control counts as valid.
			if (!IsLoaded)
			{
				return true;
			}

			return base.CheckSettings();
		}

		private void linkLabel_MoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.AIInfoUrl));
		}

		private void button_CheckQuota_Click(object sender, EventArgs e)
		{
			// dialog.Show returns the id of the pressed button; only BuyCreditsButtonId leads to
			// an action.
			const int BuyCreditsButtonId = 100;
			const int CloseButtonId = 101;

			zaltaVikService service = Program.AIServiceManager.GetChatService() as zaltaVikService;
			// Quota checking goes only through zaltaVikService; with any other chat service the
			// click does nothing.
			if (service == null)
			{
				return;
			}

			try
			{
				// Runs GetRemainingQuota under the long-operation service with the
				// CheckingQuotaTitle caption and returns its result; a null result ends the click
				// without a dialog.
				RemainingQuota quota = Program.LongOperationService.AwaitTaskAsLongOperation(Base.CheckingQuotaTitle, service.GetRemainingQuota);
				if (quota == null)
				{
					return;
				}

				// These three quota types are shown as AI errors instead of a quota dialog:
				// Customer maps to QuotaExceeded, AnonymousZaltavik to AuthenticationFailed and
				// DemoMode to MailClientServiceDemo, each handed to the license source's
				// ShowAIError.
				if (quota.Type == AiQuotaType.Customer ||
					quota.Type == AiQuotaType.AnonymousZaltavik ||
					quota.Type == AiQuotaType.DemoMode)
				{
					AIException exception = null;
					if (quota.Type == AiQuotaType.Customer)
					{
						exception = new AIException(AIError.QuotaExceeded);
					}
					else if (quota.Type == AiQuotaType.AnonymousZaltavik)
					{
						exception = new AIException(AIError.AuthenticationFailed);
					}
					else if (quota.Type == AiQuotaType.DemoMode)
					{
						exception = new AIException(AIError.MailClientServiceDemo);
					}

					if (exception != null)
					{
						Program.LicensingManager.Source.ShowAIError(this, exception);

						return;
					}
				}

				List<TaskDialogButton> list = new List<TaskDialogButton>();
				// The buy button is offered only with a zaltaVikLicenseSource, whose activated
				// license parameters are appended to the purchase URL below; the Close button is
				// always added.
				if (Program.LicensingManager.Source is zaltaVikLicenseSource)
				{
					list.Add(new TaskDialogButton(BuyCreditsButtonId, Base.AIQuotaBuyExtraCredits));
				}

				list.Add(new TaskDialogButton(CloseButtonId, MailClient.Resources.UI.Forms.Close));

				// The content is formatted with the remaining tokens and the refill date as a
				// short date, or N/A when RefillDate is null.
				TaskDialog dialog = new TaskDialog()
				{
					WindowTitle = Base.AIQuotaTitle,
					MainInstruction = Base.AIQuotaTitle,
					Content = string.Format(Base.AiQuotaDescription, quota.RemainingAiTokens, quota.RefillDate?.ToShortDateString() ?? "N/A"),
					MainIcon = MessageBoxIcon.Information,
					Buttons = list.ToArray()
				};

				if (dialog.Show(this) == BuyCreditsButtonId)
				{
					UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(MailClient.BrandingUtils.BuyExtraAICreditsUrl, zaltaVikLicenseSource.GetActivatedLicenseAdditionalParameters()));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reapplies the LoadSettings visibility rule on each toggle, so unchecking hides the quota
		/// button at once.
		/// </summary>
		private void check_EnableAI_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				button_CheckQuota.Visible = check_EnableAI.Checked && Program.AIServiceManager.GetChatService() is zaltaVikService;
			}
			catch
			{
				button_CheckQuota.Visible = false;
			}
		}

		private void CultureChanger_CultureChanged(object sender, EventArgs e)
		{
			loadTexts();
		}

		private void loadTexts()
		{
			label_Info1.Text = string.Format(MailClient.Resources.UI.Controls_base.ControlSettingsAIDescription1, BrandingUtils.ShortBrandName);
			label_Info2.Text = string.Format(MailClient.Resources.UI.Controls_base.ControlSettingsAIDescription2, BrandingUtils.ShortBrandName);
			label_Info3.Text = string.Format(MailClient.Resources.UI.Controls_base.ControlSettingsAIDescription3, BrandingUtils.ShortBrandName);
		}
	}
}
