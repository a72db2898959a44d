using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppKit;
using Foundation;
using Licensing.Zaltavex;
using MacApi.Posix;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.TaskDialog;
using MailClient.Licensing;
using MailClient.Protocols.ZaltaVex.Settings;
using MailClient.Updates;
using MailClient.Utils;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using DateTimeUtils = MailClient.Utils.DateTimeUtils;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
	internal class formAbout : BorderlessBaseForm
	{
		/// <summary>
		/// Computed once in the constructor and used both to pad the window size and to inset the
		/// painted background image.
		/// </summary>
		private readonly int borderSize;

		/// <summary>
		/// Single live instance on macOS only; it is cleared by the Closed handler that Present
		/// attaches, so the next Present call creates a new window.
		/// </summary>
		private static formAbout instance;

		/// <summary>
		/// Since it is not possible to localize term Version without using two localization files
		/// this term will be cached since it is impossible to assign this term afterwards to the label
		/// with separately selectable string.
		/// </summary>
		private string versionTextCached = string.Empty;

		/// <summary>
		/// Set by KeyDown and cleared by KeyUp or Deactivate; together with cKeyDown and delKeyDown
		/// it detects Ctrl held with A, C and Delete.
		/// </summary>
		private bool aKeyDown;

		private bool cKeyDown;

		private bool delKeyDown;

		/// <summary>
		/// Path of the temporary file that OpenFiles opens repeatedly; null whenever no handles are
		/// open, and files is only valid while this is non-null.
		/// </summary>
		private string tempFile;

		private List<FileStream> files;

		/// <summary>
		/// Constructor, creates designer class
		/// </summary>
		protected formAbout()
		{
			// ControlBox is set after the designer code, so the designer's ControlBox = false is
			// overridden.
			InitializeComponent();
			ControlBox = true;
			// The size is the scaled branding size plus one border on each side, so a 400x300 size
			// with a border of 1 at scale 1 gives 402x302.
			borderSize = getCurrentBorderSize();
			Size = ScaleUtils.Scale(this,
				new Size(BrandingUtils.AboutSize.Width, BrandingUtils.AboutSize.Height)) + new Size(2 * borderSize, 2 * borderSize);

			if (!CommonUIUtils.DesignMode)
			{
				// Not subscribed in design mode; Dispose removes this handler so the singleton
				// CultureChanger does not keep the form alive.
				CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;
			}
		}

		/// <summary>
		/// Cleans up after dispose
		/// </summary>
		/// <param name="disposing">Pro disposing</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			if (disposing)
			{
				CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes form data
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The version text is set before the layout branches, because the licence-source
			// branch below reads it back to combine it with the server version.
			selectableLabelVersion.Text = GetFriendlyVersionNumber();
			labelCopyright.Text = BrandingUtils.Copyright;

			// The ZaltaVex layout applies only when the licence source is of that type. The other
			// two branches cover the remaining sources.
			ZaltavexLicenseSource source = Program.LicensingManager.Source as ZaltavexLicenseSource;
			if (source != null)
			{
				labelSubtitle.Font = labelCopyright.Font =
					FontCache.CreateFont(Font.FontFamily, Font.SizeInPoints * 0.9f);
				selectableLabelVersion.Font = labelVersionText.Font = labelWarning.Font =
					FontCache.TryCreateSemiboldFont(Font.Name, Font.SizeInPoints * 1.1f);
			}
			else
			{
				selectableLabelVersion.Font = labelSubtitle.Font = labelCopyright.Font = labelVersionText.Font =
					FontCache.CreateFont(Font.FontFamily, Font.SizeInPoints);

				// #972653: Russian translation is too long for about dialog
				if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru")
				{
					labelWarning.Font = FontCache.CreateFont(Font.FontFamily, Font.SizeInPoints * 0.85f);
				}
				else
				{
					labelWarning.Font = FontCache.CreateFont(Font.FontFamily, Font.SizeInPoints * 0.9f);
				}
			}

			if (source != null)
			{
				// ZaltaVex
				labelVersionText.ForeColor = labelWarning.ForeColor = selectableLabelVersion.ForeColor =
					Color.FromArgb(0x33, 0x33, 0x33);

				// Positions are given in unscaled pixels and passed through ScaleUtils.Scale, so
				// they follow the form's DPI scaling.
				flowLayoutPanelVersion.Location = ScaleUtils.Scale(this, new Point(217, 105));
				labelCopyright.Dock = DockStyle.Bottom;
				labelCopyright.Height = labelCopyright.Font.Height + 2;
				labelCopyright.TextAlign = ContentAlignment.MiddleCenter;
				labelCopyright.ForeColor = Color.FromArgb(125, 160, 183);
				labelSubtitle.Visible = false;
				labelWarning.Dock = DockStyle.None;
				labelWarning.Location = ScaleUtils.Scale(this, new Point(217, 155));
				labelWarning.Size = ScaleUtils.Scale(this, new Size(237, 43));

				ZaltavexLicense license = source.License;
				// Demo mode takes precedence over a present license object; with neither, the
				// no-valid-license text is shown.
				if (source.DemoMode)
				{
					// Remaining days are floored and clamped at zero, so 2.7 days left shows 2,
					// and an expiration already past shows 0.
					labelWarning.Text = string.Format(MailClient.Resources.Licensing_base.ZaltavexYourTrialWill,
						Math.Max(0, Math.Floor((source.DemoModeExpiration - DateTime.Now).TotalDays)));
				}
				else if (license != null)
				{
					labelWarning.Text =
						string.Format(MailClient.Resources.Licensing_base.ZaltavexYourLicenseIsValid, license.ExpirationDate);
					if (!String.IsNullOrEmpty(license.ServerVersion))
					{
						// Server version is in the new format (starting at 10.3.1 Build [23.128] - Patch #2332)
						// We don't want to swap our client version to support such weird version numbers.
						var serverVersion = license.ServerVersion;
						// Everything from the first '(' on is cut, together with the character
						// before it, so "5.2 (x)" with '(' at index 4 keeps "5.2".
						var firstParenthesisIndex = serverVersion.IndexOf('(');
						if (firstParenthesisIndex != -1)
						{
							serverVersion = serverVersion.Substring(0, firstParenthesisIndex - 1);
						}
						
						// Include the desktop client version.
						var clientVersion = selectableLabelVersion.Text;
						if (clientVersion.EndsWith(".0"))
						{
							clientVersion = clientVersion.Substring(0, clientVersion.Length - 2);
						}

						// The label becomes the server version followed by the existing label text
						// in parentheses.
						selectableLabelVersion.Text = serverVersion + " (" + clientVersion + ")";
					}
				}
				else
				{
					labelWarning.Text = MailClient.Resources.Licensing_base.ZaltavexThereIsNoValid;
				}
			}
			else if (Program.LicensingManager.Source is FentaTixLicenseSource)
			{
				labelCopyright.ForeColor = labelSubtitle.ForeColor = selectableLabelVersion.ForeColor =
					labelVersionText.ForeColor = Color.Black;
				labelWarning.ForeColor = Color.White;

				// Offsets are in logical pixels multiplied by the OS and form scale factors, so at
				// a combined scale of 2 the panel moves 84 left and 44 up.
				float scale = ScaleUtils.OSScaleFactor.Height * ScaleFactor.Height;
				flowLayoutPanelVersion.Left -= (int)(42 * scale);
				labelCopyright.Left -= (int)(42 * scale);
				labelCopyright.Top -= (int)(22 * scale);
				labelSubtitle.Top -= (int)(22 * scale);
				flowLayoutPanelVersion.Top -= (int)(22 * scale);
			}
			else
			{
				labelCopyright.ForeColor = labelSubtitle.ForeColor = selectableLabelVersion.ForeColor =
					labelVersionText.ForeColor = labelWarning.ForeColor = Color.DimGray;

				float scale = ScaleUtils.OSScaleFactor.Height * ScaleFactor.Height;
				flowLayoutPanelVersion.Left -= (int)(42 * scale);
				labelCopyright.Left -= (int)(42 * scale);
			}

			// Fit the bottom label
			var size = labelWarning.GetPreferredSize(labelWarning.Size);
			// The label is grown to its preferred height while its bottom edge stays in place:
			// going from a height of 43 to 60 moves Top up by 17.
			labelWarning.Top -= size.Height - labelWarning.Height;
			labelWarning.Size = size;

			// Cached last, so the cache holds whatever the branches above put into the version
			// label, including any combined server and client text.
			versionTextCached = selectableLabelVersion.Text;
		}

		private void CultureChanger_CultureChanged(object sender, EventArgs e)
		{
			selectableLabelVersion.Text = versionTextCached;
			labelCopyright.Text = BrandingUtils.Copyright;
		}

		private String GetFriendlyVersionNumber()
		{
			var shortVersion = BrandingUtils.ShortVersion;
			if (shortVersion.EndsWith(".0"))
			{
				shortVersion = shortVersion.Substring(0, shortVersion.Length - 2);
			}
			const string commitHash = "fcbf2a4bb4921735c402751e34f01985b7bf0170";
			// Keeps the first seven characters as a short identifier, and falls back to "Unknown"
			// if the constant is shorter than seven characters.
			var sha1 = commitHash.Length >= 7 ? commitHash.Substring(0, 7) : "Unknown";
			// For a ShortVersion of "8.2.0" the trailing ".0" is dropped, giving "8.2 (" followed
			// by the seven characters and ")".
			return shortVersion + " (" + sha1 + ")";
		}

		/// <summary>
		/// Processes shortcuts
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape and the platform close shortcut are handled here, before KeyDown runs, and
			// returning true marks the key as consumed.
			if (keyData == Keys.Escape || keyData.IsCloseWindow())
			{
				Close();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void formAbout_KeyDown(object sender, KeyEventArgs e)
		{
			// The chord flags are updated before the shortcut chain, so a key that also triggers a
			// shortcut still counts toward the Ctrl+A+C+Delete chord.
			if (e.KeyCode == Keys.A)
			{
				aKeyDown = true;
			}
			else if (e.KeyCode == Keys.C)
			{
				cKeyDown = true;
			}
			else if (e.KeyCode == Keys.Delete)
			{
				delKeyDown = true;
			}

			// The branches are tested in order, so the stricter modifier combinations must come
			// before looser ones with the same key, such as Ctrl+Shift+Alt+C before Ctrl+Shift+C.
			if (e.KeyCode == Keys.T && e.Control && e.Shift)
			{
				// Throws on a thread-pool thread, outside any UI exception handling, whereas the
				// Ctrl+Shift+C branch throws on the UI thread inside this handler.
				ThreadPool.QueueUserWorkItem(a => throw new NotImplementedException());
			}
			else if (e.KeyCode == Keys.C && e.Control && e.Shift && e.Alt)
			{
				// Intentional assertion
				ThreadPool.QueueUserWorkItem(
					a => System.Windows.Forms.Mac.Extensions.Raise(new NSException("Application exception",
						"Intentionally invoked by the user", null)));
			}
			else if (e.KeyCode == Keys.C && e.Control && e.Shift)
			{
				throw new NotImplementedException();
			}
			else if (e.KeyCode == Keys.O && e.Control && e.Shift)
			{
				List<byte[]> lst = new List<byte[]>();

				// Allocates 10 MiB arrays and keeps them all referenced until an allocation fails,
				// so the loop only ends through an OutOfMemoryException.
				while (true)
				{
					lst.Add(new byte[10 * 1024 * 1024]);
				}
			}
			else if (e.KeyCode == Keys.G && e.Control)
			{
				using FormInputBox f = new FormInputBox("Application GUID", "GUID:", Program.Settings.ApplicationGUID,
					false)
				{
					ReadOnly = true,
					ShowCancel = false
				};
				f.ShowDialog(this);
			}
			else if (e.KeyCode == Keys.K && e.Control)
			{
				foreach (var account in Program.AccountManager.AllAccounts)
				{
					if (account is ZaltaVexSettingsAccount zaltaVexAccount)
					{
						// Blocks the UI thread until GetKeyAsync finishes, then shows the
						// LicenseKey from the configuration of the first matching account only.
						zaltaVexAccount.GetKeyAsync(CancellationToken.None).GetAwaiter().GetResult();
						using var f = new FormInputBox("Application Activation Key", "Activation Key",
							((ZaltaVexSettingsAccountConfiguration)zaltaVexAccount.Configuration).LicenseKey,
							false);
						f.ShowDialog(this);
						break;
					}
				}
			}
			else if (e.KeyCode == Keys.H && e.Control)
			{
				using var f = new FormInputBox("Application Hardware GUID", "HWGUID:", LicensingManager.HwGuid, false);
				f.ShowDialog(this);
			}
			else if (e.KeyCode == Keys.U && e.Control && e.Shift)
			{
				// Ctrl+Shift+U is tested here before the plain Ctrl+U branch below.
				UpdateManager.Instance.CheckAsync(true, true, UpdateReason.ManualCheckOptionalUpdate);
			}
			else if (e.KeyCode == Keys.U && e.Control)
			{
				if (e.Shift)
				{
					Program.Settings.LogUpdates = !Program.Settings.LogUpdates;
				}
				else
				{
					using FormInputBox f = new FormInputBox("Update URL", "URL:", UpdateManager.Instance.GetUpdateURL(),
						false);
					f.ShowDialog(this);
				}
			}
			else if (e.KeyCode == Keys.J && e.Control)
			{
				if (e.Shift)
				{
					MessageBox.Show("Now will clear caches");
					CefExtensions.ClearCachedResponses();
					System.Drawing.Mac.Extensions.ClearCaches();
				}
				// Requests one compaction of the large object heap on the next blocking
				// collection, then forces a collection, waits for finalizers and reports
				// GetTotalMemory(true).
				GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
				GC.Collect(3);

				MessageBox.Show("Now will invoke GC.WaitForPendingFinalizers()");
				GC.WaitForPendingFinalizers();
				MessageBox.Show("GetTotalMemory(true) == " + GC.GetTotalMemory(true));
			} else if (e.KeyCode == Keys.T && e.Control)
			{
				var eM = Program.LicensingManager.Source as zaltaVikLicenseSource;
				if (eM != null)
				{
					const int daysLeft = 7;
					// Preview of the demo-expiry licence notice with a fixed seven days, shown
					// only when the source is a zaltaVikLicenseSource.
					FormLicensesInfo.ShowLicenseInfo(UIUtils.FindTopLevelForm(), string.Format(MailClient.Resources.Licensing_base.DemoWillExpire, daysLeft, eM), daysLeft);
				}
			}
			else if (e.KeyCode == Keys.B && e.Control)
			{
				// The About window closes before the manual update check starts.
				Close();
				UpdateManager.Instance.CheckAsync(true, true, UpdateReason.ManualCheckUpdate);
			}
			else if (e.KeyCode == Keys.M && e.Control)
			{
				UIUtils.FindMainForm()?.RefreshGroups();
			}
			else if (e.KeyData.IsCopy())
			{
				// Copies the version label's current text, which may be the combined server and
				// client form set in OnLoad.
				CommonUIUtils.SetTextToClipboard(selectableLabelVersion.Text);
			}
			else if ((Keys.I == e.KeyCode) && (e.KeyData.HasDisjointModifier()))
			{
				GetInfo();
			}
			else if (Keys.Escape == e.KeyCode)
			{
				Close();
			}
			else if (e.KeyCode == Keys.N && e.Control)
			{
				// The dialog previews below run only when ShortBrandName equals that literal brand
				// string; each one uses button id 100 as the default next to a Cancel button.
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					using wizardInitial form = new wizardInitial(wizardInitial.WizardType.WhatsNew);
					form.ShowDialog(this);
				}
			}
			else if (e.KeyCode == Keys.X && e.Control)
			{
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					var dialog = new TaskDialog();
					dialog.WindowTitle = "Feature Restricted";
					dialog.MainInstruction = "Watch for Reply feature is not available for Free license use";
					dialog.Content =
						"In order to be able to use this feature, you will need to activate a Pro license.";
					dialog.Buttons = new TaskDialogButton[]
					{
						new TaskDialogButton(100, "Buy Pro License"),
						new TaskDialogButton((int)DialogResult.Cancel, "Close")
					};
					dialog.DefaultButton = 100;
					dialog.Show();
				}
			}
			else if (e.KeyCode == Keys.Q && e.Control)
			{
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					var dialog = new TaskDialog();
					dialog.WindowTitle = "Demo Expired";
					dialog.MainInstruction = "Your Demo period has expired";
					dialog.Content =
						"To continue using zaltaVik, please obtain a valid license. You can still access your data offline, but online synchronization and the sending of emails has been disabled. Once a license is activated, you will be able to use zaltaVik in online mode again.";
					dialog.Buttons = new TaskDialogButton[]
					{
						new TaskDialogButton(100, "Get License"),
						new TaskDialogButton((int)DialogResult.Cancel, "Close")
					};
					dialog.DefaultButton = 100;
					dialog.Show();
				}
			}
			else if (e.KeyCode == Keys.E && e.Control)
			{
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					var dialog = new TaskDialog();
					dialog.WindowTitle = "Feature Restricted";
					dialog.MainInstruction = "Message Translation feature is restricted for your license";
					dialog.Content =
						"This message will not be translated, because you have reached a maximum number of allowed translations for your license.\r\n\r\nIn order to be able to use all of your accounts, you will need to activate a Pro license.";
					dialog.Buttons = new TaskDialogButton[]
					{
						new TaskDialogButton(100, "Buy Pro License"),
						new TaskDialogButton((int)DialogResult.Cancel, "Close")
					};
					dialog.DefaultButton = 100;
					dialog.Show();
				}
			}
			else if (e.KeyCode == Keys.R && e.Control)
			{
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					var dialog = new TaskDialog();
					dialog.WindowTitle = "Feature Restricted";
					dialog.MainInstruction = "Account count restriction";
					dialog.Content =
						"Your license of zaltaVik is restricted to a maximum of 2 accounts. Therefore, only 2 of your accounts are now online.\r\n\r\nIn order to be able to use all of your accounts, you will need to activate a Pro license.";
					dialog.Buttons = new TaskDialogButton[]
					{
						new TaskDialogButton(100, "Buy Pro License"),
						new TaskDialogButton((int)DialogResult.Cancel, "Close")
					};
					dialog.DefaultButton = 100;
					dialog.Show();
				}
			}
			else if (e.KeyCode == Keys.Y && e.Control)
			{
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					var dialog = new TaskDialog();
					dialog.WindowTitle = "No License Found";
					dialog.MainInstruction = "No valid license found";
					dialog.Content =
						"zaltaVik doesn’t have a valid license. You can still access your data offline, but online synchronization and the sending of emails has been disabled. Once a license is activated, you will be able to use zaltaVik in online mode again.";
					dialog.Buttons = new TaskDialogButton[]
					{
						new TaskDialogButton(100, "Get License"),
						new TaskDialogButton((int)DialogResult.Cancel, "Close")
					};
					dialog.DefaultButton = 100;
					dialog.Show();
				}
			}
			else if (e.KeyCode == Keys.L && e.Control)
			{
				if (BrandingUtils.ShortBrandName == "zaltaVik")
				{
					var dialog = new TaskDialog();
					dialog.WindowTitle = "Pro License Trial Expired";
					dialog.MainInstruction = "Your 30 days Pro license trial expired";
					dialog.Content =
						"zaltaVik will now revert to Free license mode with its restrictions. If you like the Pro features and would like to continue using them, you will need to activate a Pro license.";
					dialog.Buttons = new TaskDialogButton[]
					{
						new TaskDialogButton(100, "Buy Pro License"),
						new TaskDialogButton((int)DialogResult.Cancel, "Close")
					};
					dialog.DefaultButton = 100;
					dialog.Show();
				}
			} else if (e.KeyCode == Keys.D && e.Modifiers == (Keys.Shift | Keys.Control))
			{
				// Runs DiningPhilosophers.EnterDeadlock synchronously on the UI thread.
				var diningPhilosophers = new DiningPhilosophers();
				diningPhilosophers.EnterDeadlock();
			}
			else if (e.KeyCode == Keys.Add)
			{
				// Opens 500 extra read handles on the numeric-keypad plus key, or 5000 with Shift;
				// Subtract releases all of them.
				int count = (e.Modifiers == Keys.Shift ? 5000 : 500);
				OpenFiles(count);
			}
			else if (e.KeyCode == Keys.Subtract)
			{
				CloseFiles();
			}
			else if (e.KeyCode == Keys.F2)
			{
				MessageBox.Show(RuntimeInformation.FrameworkDescription);
			}
			else if (e.KeyCode == Keys.A && e.Control && e.Shift && e.Alt)
			{
				// Both branches flip EnableAuthLog while UserOnline is set to false, then restore
				// the previous UserOnline value, so only the flag and the message differ.
				if (Program.AccountManager.EnableAuthLog)
				{
					var userWasOnline = Program.AccountManager.UserOnline;
					Program.AccountManager.UserOnline = false;
					Program.AccountManager.EnableAuthLog = false;
					Program.AccountManager.UserOnline = userWasOnline;
					MessageBox.Show(this, "Authentication data in protocol logs disabled.");
				}
				else
				{
					var userWasOnline = Program.AccountManager.UserOnline;
					Program.AccountManager.UserOnline = false;
					Program.AccountManager.EnableAuthLog = true;
					Program.AccountManager.UserOnline = userWasOnline;
					MessageBox.Show(this, "Authentication data in protocol logs enabled.");
				}
			}
			else if (e.Control && aKeyDown && cKeyDown && delKeyDown)
			{
				// Checked last, so it fires only when no earlier branch matched; Task.Run returns
				// 0 so that the task has a result for the long-operation service.
				Program.LongOperationService.AwaitTaskAsLongOperation(MailClient.Resources.UI.Forms.ClearAvatarCacheOperationCaption,
					Task.Run(async () =>
					{
						await Program.AvatarManager.ClearCacheAsync();
						return 0;
					}));
			}
		}

		private void formAbout_KeyUp(object sender, KeyEventArgs e)
		{
			// Each released key clears only its own flag; the other held keys stay counted.
			if (e.KeyCode == Keys.A)
			{
				aKeyDown = false;
			}
			else if (e.KeyCode == Keys.C)
			{
				cKeyDown = false;
			}
			else if (e.KeyCode == Keys.Delete)
			{
				delKeyDown = false;
			}
		}

		private void formAbout_Deactivate(object sender, EventArgs e)
		{
			// A window that loses focus receives no KeyUp for keys still held, so all chord flags
			// are reset here to avoid a stale chord.
			aKeyDown = cKeyDown = delKeyDown = false;
		}

		private void OpenFiles(int count)
		{
			// The temp file and list are created on first use only; later calls add more handles
			// to the same list.
			if (tempFile == null)
			{
				tempFile = Path.GetTempFileName();
				files = new List<FileStream>();
			}

			for (int i = 0; i < count; i++)
			{
				try
				{
					// Each iteration opens one more read handle on the same file; the first
					// failure, for example reaching the open-file limit, silently stops the loop.
					files.Add(new FileStream(tempFile, FileMode.Open, FileAccess.Read));
				}
				catch
				{
					break;
				}
			}
		}

		private void CloseFiles()
		{
			if (tempFile != null)
			{
				// If any Close throws, the method returns at once, leaving files and tempFile set.
				foreach (FileStream fileStream in files)
				{
					try
					{
						fileStream.Close();
					}
					catch
					{
						return;
					}
				}

				files.Clear();
				files = null;

				try
				{
					// A failed delete is ignored, and tempFile is reset anyway so the next
					// OpenFiles starts with a new file.
					File.Delete(tempFile);
				}
				catch
				{
				}

				tempFile = null;
			}
		}

		private void formAbout_Click(object sender, EventArgs e)
		{
			// The designer also routes the labels' Click events here, so clicking a label closes
			// the window too.
			if (!OperatingSystem.IsMacOS())
			{
				// On Mac we're using native MacOS title bar activation
				Close();
			}
		}

		/// <summary>
		/// Draws background image
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			var image = BrandingUtils.About;
			e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			// The source rectangle is the whole image in pixels; the destination is that rectangle
			// fitted into the area inside the border and centred there.
			Rectangle dest = new Rectangle(new Point(), image.Size);
			var area = new Rectangle(borderSize, borderSize, Width - 2 * borderSize, Height - 2 * borderSize);
			e.Graphics.DrawImage(image, dest.ResizeToFit(area).Center(area), dest, GraphicsUnit.Pixel);

			// On Mac the border is drawn by the OS itself
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			{
				drawNonClient(e.Graphics, e.ClipRectangle, false);
			}
		}

		/// <summary>
		/// We want to hide an ugly title header
		/// </summary>
		protected override void OnDrawCaption(BorderlessForm.DrawCaptionEventArgs args)
		{
			// Handled is set before the base call, so the base sees that the caption has already
			// been handled.
			args.Handled = true;
			base.OnDrawCaption(args);
		}

		protected void GetInfo()
		{
			// Any exception while gathering the report or writing to the clipboard is swallowed,
			// so the Ctrl+I-style shortcut never fails visibly.
			try
			{
				string info = GetSystemInfo();
				Console.WriteLine(info);
				CommonUIUtils.SetTextToClipboard(info);
			}
			catch
			{
			}

		}

		/// <summary>
		/// Builds a multi-line text report of version, OS, locale, thread-pool, handle and memory
		/// figures, with command-line arguments and environment variables each on their own
		/// tab-indented line.
		/// </summary>
		public static string GetSystemInfo()
		{
			// The process object is disposed when the report is built; it supplies the start time,
			// thread count, private memory and privileged CPU time.
			using (Process proc = Process.GetCurrentProcess())
			{
				string NL = Environment.NewLine;
				string indent = NL + "\t";

				var counts = Integration.GetOpenFileHandlesByType();
				ThreadPool.GetMinThreads(out var minWorker, out var minIOC);
				ThreadPool.GetMaxThreads(out var maxWorker, out var maxIOC);
				ThreadPool.GetAvailableThreads(out var availWorker, out var availIOC);
				return
					$"Application version: {BrandingUtils.ShortVersion}{NL}" +
					$"OS version: {Integration.GetOSVersionString()}{NL}" +
					$"CPU Brand: {Integration.GetCPUBrand()}{NL}" +
					$"Cores: {Environment.ProcessorCount}{NL}" +
					$".NET version: {Environment.Version}{NL}" +
					$"Current culture: {CultureInfo.CurrentCulture}{NL}" +
					$"Preferred culture: {DateTimeUtils.PreferredCulture}{NL}" +
					$"System locale: {NSLocale.SystemLocale.Identifier}{NL}" +
					$"Current locale: {NSLocale.CurrentLocale.Identifier}{NL}" +
					$"Autoupdating current locale: {NSLocale.AutoUpdatingCurrentLocale.Identifier}{NL}" +
					$"Selected keyboard input source: {NSTextInputContext.CurrentInputContext?.SelectedKeyboardInputSource}{NL}" +
					$"Max number of open files: {LibC.GetMaxNumberOfOpenFiles()}{NL}" +
					$"{CefExtensions.GetCacheInfo()}" +
					$"Preferred Scroller Style: {NSScroller.PreferredScrollerStyle}{NL}" +
					$"Current input language ID: {CommonUIUtils.GetCurrentInputLanguage()}{NL}" +
					$"Launch arguments: " + indent + String.Join(indent, Environment.GetCommandLineArgs()) + NL +
					$"Up time: {DateTime.UtcNow - proc.StartTime.ToUniversalTime()}{NL}" +
					$"Accounts: {Program.AccountManager?.Accounts?.Count()}{NL}" +
					$"Threads: {proc.Threads.Count}{NL}" +
					$"Handles: {counts.Sum()} [{string.Join(", ", counts.Select(pair => $"{pair.Key}:{pair.Value}"))}]{NL}" +
					$"Memory: {proc.PrivateMemorySize64}{NL}" +
					$"Min Threads: {minWorker}, Completion Port Threads: {minIOC}{NL}" +
					$"Max Threads: {maxWorker}, Completion Port Threads: {maxIOC}{NL}" +
					$"Available Threads: {availWorker}, Completion Port Threads: {availIOC}{NL}" +
					$"CPU Time: {proc.PrivilegedProcessorTime}{NL}" +
					$"Environment variables: " + indent +
					ToString(Environment.GetEnvironmentVariables(), indent, "=") + NL;
			}
		}

		/// <summary>
		/// On macOS the window is modeless, owner is not used, and a second call only shows and
		/// raises the existing window; on other systems each call shows a new modal dialog and
		/// disposes it afterwards.
		/// </summary>
		public static void Present(IWin32Window owner = null)
		{
			if (OperatingSystem.IsMacOS())
			{
				if (instance != null)
				{
					instance.Show();
					instance.Activate();
					instance.BringToFront();

					return;
				}

				instance = new formAbout();
				// Clearing the static field on Closed allows the next Present to create a new
				// window instead of reusing a closed one.
				instance.Closed += (a, b) => instance = null;
				instance.Location = CommonUIUtils.DialogPositionOnScreen(instance);
				instance.Show();
				return;
			}

			using (var f = new formAbout())
			{
				f.ShowDialog(owner);
			}
		}

		/// <summary>
		/// Writes each entry as key, separator, value and then pairSeparator, so there is a
		/// trailing separator: {A:1, B:2} with "=" and "\n\t" gives "A=1\n\tB=2\n\t".
		/// </summary>
		private static string ToString(IDictionary dictionary, string pairSeparator, string keyValueSeparator)
		{
			StringBuilder sb = new StringBuilder();

			foreach (object key in dictionary.Keys)
			{
				sb.Append(key);
				sb.Append(keyValueSeparator);
				sb.Append(dictionary[key]);
				sb.Append(pairSeparator);
			}

			return sb.ToString();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Container for designer components; Dispose disposes it when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(formAbout));
			labelSubtitle = new MailClient.Common.UI.Controls.LabelEx();
			labelCopyright = new MailClient.Common.UI.Controls.LabelEx();
			labelVersionText = new MailClient.Common.UI.Controls.LabelEx();
			labelWarning = new MailClient.Common.UI.Controls.LabelEx();
			flowLayoutPanelVersion = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
			selectableLabelVersion = new MailClient.Common.UI.Controls.SelectableLabel();
			flowLayoutPanelVersion.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
			SuspendLayout();
			//
			// labelSubtitle
			//
			resources.ApplyResources(labelSubtitle, "labelSubtitle");
			labelSubtitle.BackColor = System.Drawing.Color.Transparent;
			labelSubtitle.Name = "labelSubtitle";
			labelSubtitle.UseMnemonic = false;
			labelSubtitle.Click += formAbout_Click;
			//
			// labelCopyright
			//
			labelCopyright.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(labelCopyright, "labelCopyright");
			labelCopyright.Name = "labelCopyright";
			labelCopyright.UseMnemonic = false;
			labelCopyright.Click += formAbout_Click;
			//
			// labelVersionText
			//
			resources.ApplyResources(labelVersionText, "labelVersionText");
			labelVersionText.BackColor = System.Drawing.Color.Transparent;
			labelVersionText.Name = "labelVersionText";
			labelVersionText.Click += formAbout_Click;
			//
			// labelWarning
			//
			labelWarning.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(labelWarning, "labelWarning");
			labelWarning.Name = "labelWarning";
			labelWarning.Click += formAbout_Click;
			//
			// flowLayoutPanelVersion
			//
			flowLayoutPanelVersion.BackColor = System.Drawing.Color.Transparent;
			flowLayoutPanelVersion.Controls.Add(labelVersionText);
			flowLayoutPanelVersion.Controls.Add(selectableLabelVersion);
			resources.ApplyResources(flowLayoutPanelVersion, "flowLayoutPanelVersion");
			flowLayoutPanelVersion.Name = "flowLayoutPanelVersion";
			//
			// selectableLabelVersion
			//
			resources.ApplyResources(selectableLabelVersion, "selectableLabelVersion");
			selectableLabelVersion.Cursor = System.Windows.Forms.Cursors.IBeam;
			selectableLabelVersion.Name = "selectableLabelVersion";
			selectableLabelVersion.UseMnemonic = false;
			//
			// formAbout
			//
			resources.ApplyResources(this, "$this");
			ControlBox = false;
			Controls.Add(flowLayoutPanelVersion);
			Controls.Add(labelWarning);
			Controls.Add(labelCopyright);
			Controls.Add(labelSubtitle);
			DoubleBuffered = true;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "formAbout";
			ShowIcon = false;
			ShowInTaskbar = false;
			Deactivate += formAbout_Deactivate;
			Click += formAbout_Click;
			KeyDown += formAbout_KeyDown;
			KeyUp += formAbout_KeyUp;
			flowLayoutPanelVersion.ResumeLayout(false);
			flowLayoutPanelVersion.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private MailClient.Common.UI.Controls.LabelEx labelSubtitle;
		private MailClient.Common.UI.Controls.LabelEx labelCopyright;
		private MailClient.Common.UI.Controls.LabelEx labelVersionText;
		/// <summary>
		/// Holds the licence status text; OnLoad sets its font, position and text and then grows it
		/// upward to its preferred height.
		/// </summary>
		private MailClient.Common.UI.Controls.LabelEx labelWarning;
		private MailClient.Common.UI.Controls.FlowLayoutPanelEx flowLayoutPanelVersion;
		/// <summary>
		/// Source of the text for the copy shortcut and of the cached version text that is restored
		/// on culture change.
		/// </summary>
		private MailClient.Common.UI.Controls.SelectableLabel selectableLabelVersion;

		#endregion
	}
}
