/*
 * Hosts the message list (controlMessagesContainer) and the reading pane (ControlMailDetail)
 * around a SlimSplitter, with a strip of classification tab buttons in the list header. Folder
 * selection, search, the user filter and the checked tab all pass through
 * SetFolderAndFilterByType, which wraps the current provider in tab and filter queries and hands
 * the result to the list. Two fields share this state: cachedProvider holds the folder and
 * activeFilterFolder holds the search provider, and the search provider wins whenever it is set.
 * Main-form commands arrive through PerformCommand, and quick actions run as ordered blocks in
 * ExecuteQuickAction.
 */
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlItemsView;
using MailClient.Common.UI.Controls.SplitterEx;
using MailClient.Common.UI.Themes;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Filter;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Classification;
using CommonOperations = MailClient.UI.Mail.Classification.CommonOperations;
using MailActionType = MailClient.UI.Mail.CommonOperations.MailActionType;

namespace MailClient.UI.Controls.MainViewControls
{
	/// <summary>
	/// Implements IMainViewControlMail, so the main form drives the view through SetFolder,
	/// SetSearch/ResetSearch and PerformCommand. It listens through the selection and count events
	/// and never reaches the inner list or detail controls directly.
	/// </summary>
	public class ControlMainViewMail : AutomationViewUserControl, IMainViewControlMail
	{
		/// <summary>
		/// Event name raised through EventOccurred with a MailAddress payload. It is raised when
		/// the selection's contact is recomputed and when an address is clicked in the detail pane.
		/// </summary>
		public const string Event_ContactChange = "ContactChange";

		#region Fields

		/// <summary>
		/// Splitter minimum sizes in unscaled pixels: the width is for the side-by-side layout and
		/// the height for the stacked one. refreshMailSplitterPosition multiplies them by the
		/// control's scale factor.
		/// </summary>
		private int splitterMinSizeWidth = 280;
		private int splitterMinSizeHeight = 120;

		/// <summary>
		/// Provider of the running search, set by SetSearch and cleared by ResetSearch. Every
		/// re-filter path prefers it over cachedProvider, so while it is non-null, tab and filter
		/// changes apply to the search results.
		/// </summary>
		private IViewProvider activeFilterFolder;
		/// <summary>
		/// Folder last passed to SetFolder. Its ViewVersionIdChanged is hooked to
		/// MainProviderVersionChanged, and ResetSearch restores it after a search.
		/// </summary>
		private IViewProvider cachedProvider;
		/// <summary>
		/// Saved copies of FolderNew and FolderColumns from outside search, so ResetSearch can give
		/// them back to the list after SetSearch overwrote the list's values.
		/// </summary>
		private Folder cachedFolderNew;
		private Folder cachedFolderColumns;
		/// <summary>
		/// User filter chosen in the list's filter menu. It is applied on top of any tab condition,
		/// and SetFolder clears it unless keepFilter is true.
		/// </summary>
		private Storage.Filter.Filter filter;

		private string searchTerm = string.Empty;
		private readonly ControlToolStripUnderlinedClassificationButton[] classificationButtons;
		/// <summary>
		/// Tab id of the tab the user last clicked, written in
		/// filterAndFolderHeaderToolStrip_ItemClicked.
		/// </summary>
		private string userSelectedClassificationTab;

		/// <summary>
		/// Reentrancy counter that is above zero while refreshMailSplitterPosition moves the
		/// splitter itself. It stops splitterMail_SplitterMoved from storing a programmatic
		/// position as the user's choice.
		/// </summary>
		private int settingSplitterPosition = 0;
		/// <summary>
		/// True once the search's matching mails were expanded in the detail pane for the current
		/// selection. It is reset when the selection leaves the search provider or when the detail
		/// pane loads a different mail.
		/// </summary>
		private bool searchAppliedToMessageDetail = false;
		/// <summary>
		/// Parsed form of the search text. It is null when there is no search or the text failed to
		/// parse, and then both selection handlers skip search-driven expansion and highlighting.
		/// </summary>
		private QueryCondition searchCondition;
		/// <summary>
		/// Set when a splitter refresh found no parent form or a minimized one; OnLayout retries
		/// the refresh while this is true.
		/// </summary>
		private bool postponeSplitterRefresh;
		private readonly MailClient.UI.BalloonDetail.BalloonManager balloonManager;
		
		/// <summary>
		/// True between SetSearch and ResetSearch. It turns off tab filtering and makes the tab
		/// configuration ignore the provider.
		/// </summary>
		private bool searchActive;

		private System.ComponentModel.IContainer components = null;
		private ControlMailDetail controlMessageDetail;
		private SlimSplitter splitterMail;
		private AutomationViewPanel panelMessages;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_All;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_Primary;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_Promotions;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_Social;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_Updates;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_Forums;
		private ControlToolStripUnderlinedClassificationButton stripButton_Classification_Others;
		private controlMessagesContainer controlMessages;
		private ControlFilterAndFolderHeader filterAndFolderHeader;

		#endregion

		#region PublicControlProperties

		public ControlMainViewMail()
		{
			InitializeComponent();
			// Each subscription here has a matching removal in Dispose. A handler added without
			// its removal keeps this control referenced by the publisher.
			splitterMail.SplitterMoved += splitterMail_SplitterMoved;
			splitterMail.Paint += splitterMail_Paint;
			controlMessageDetail.CurrentMailChanged += this.ControlMessageDetail1_CurrentMailChanged;
			controlMessageDetail.ContactAddressClicked += controlMessageDetail1_ContactAddressClicked;
			controlMessageDetail.SharingInvitationAccepted += this.ControlMessageDetail1_SharingInvitationAccepted;
			controlMessageDetail.RefreshOnSettingsChange = false;

			controlMessages.SelectedMessageChanged += controlMessages_SelectedMessageChanged;
			controlMessages.SelectedItemsRefreshed += this.controlMessages_SelectedItemsRefreshed;
			controlMessages.SelectedMessageChanging += controlMessages_SelectedMessageChanging;

			controlMessages.FolderChanged += this.ControlMessages_FolderChanged;
			controlMessages.FilterChanged += this.ControlMessages_FilterChanged;
			controlMessages.ClassificationTabsChanged += ControlMessages_ClassificationTabsEnabledChanged;

			// Lets the list drive the detail pane directly; InitializeComponent already assigns
			// the same value.
			controlMessages.BoundMessageDetail = this.controlMessageDetail;

			this.balloonManager = new MailClient.UI.BalloonDetail.BalloonManager(this);

			// Fixed order of the seven tab buttons. ResetClassificationTabsConfiguration falls
			// back to the first shown button in this order when the default tab is not shown.
			this.classificationButtons = new ControlToolStripUnderlinedClassificationButton[]
			{
				this.stripButton_Classification_All, this.stripButton_Classification_Primary,
				this.stripButton_Classification_Promotions, this.stripButton_Classification_Social,
				this.stripButton_Classification_Updates, this.stripButton_Classification_Forums,
				this.stripButton_Classification_Others
			};

			// The designer preview skips everything below, since it touches Program state and
			// app-wide services.
			if (!UIUtils.DesignMode)
			{
				controlMessageDetail.UpdateMarkInterval();

				// Tab ids are lowercase strings. They are compared with plain equality elsewhere
				// ("primary" and "others" get computed tooltips); only the default-tab lookup
				// ignores case.
				this.stripButton_Classification_All.ClassificationTab = "all";
				this.stripButton_Classification_All.ToolTipText = this.stripButton_Classification_All.Text;
				// Primary and Others get no fixed tooltip here. Their text depends on which tabs
				// the current provider shows, so it is set in
				// ResetClassificationTabsConfiguration.
				this.stripButton_Classification_Primary.ClassificationTab = "primary";
				this.stripButton_Classification_Promotions.ClassificationTab = "promotions";
				this.stripButton_Classification_Promotions.ToolTipText = MailClient.Mail.Classification.MailClassification.Promotions.GetDescription();
				this.stripButton_Classification_Social.ClassificationTab = "social";
				this.stripButton_Classification_Social.ToolTipText = MailClient.Mail.Classification.MailClassification.Social.GetDescription();
				this.stripButton_Classification_Updates.ClassificationTab = "updates";
				this.stripButton_Classification_Updates.ToolTipText = MailClient.Mail.Classification.MailClassification.Updates.GetDescription();
				this.stripButton_Classification_Forums.ClassificationTab = "forums";
				this.stripButton_Classification_Forums.ToolTipText = MailClient.Mail.Classification.MailClassification.Forums.GetDescription();
				this.stripButton_Classification_Others.ClassificationTab = "others";

				// These publishers live for the whole application, so the removals in Dispose are
				// what let a closed view be collected.
				Utils.CultureChanger.Instance.CultureChanged += this.Application_CultureChanged;
				Program.MailClassificationFeature.EnabledChanged += ControlMessages_ClassificationTabsEnabledChanged;
				Program.Settings.ValueStored += this.Settings_ValueStored;

				// Every button starts hidden and unchecked; ResetClassificationTabsConfiguration
				// decides which ones to show and which to check once a provider is known.
				foreach (var button in this.classificationButtons)
				{
					button.BalloonManager = this.balloonManager;
					button.Checked = false;
					button.Visibility = ToolStripItemVisibility.Hidden;
					this.filterAndFolderHeader.ToolStrip.Items.Add(button);
				}
				

				// Tab clicks re-filter the list through this handler.
				this.filterAndFolderHeader.ToolStrip.ItemClicked += this.filterAndFolderHeaderToolStrip_ItemClicked;
				this.filterAndFolderHeader.DataGrid = this.DataGrid;
			}
		}

		/// <summary>
		/// Reacts only to the tab-visibility and default-tab settings; any of these keys rebuilds
		/// the tab strip. The rebuild is queued onto this control's thread with SafeBeginInvoke.
		/// </summary>
		private void Settings_ValueStored(object sender, Storage.Data.KeyValueStore.ValueStoredEventArgs e)
		{
			string key = e.Key;
			if ((key == "ShowMailClassificationTabs" || key == "DefaultMailClassificationTabsGmail" || key == "DefaultMailClassificationTabsNonGmail" || key == "DefaultMailClassificationTabsGlobalFolders" || key == "DefaultCustomMailClassificationTabsGmail" || key == "DefaultCustomMailClassificationTabsNonGmail" || key == "DefaultCustomMailClassificationTabsGlobalFolders"))
			{
				this.SafeBeginInvoke(() => ControlMessages_ClassificationTabsEnabledChanged(sender, EventArgs.Empty));
			}
		}

		/// <summary>
		/// Re-reads the localized descriptions for the fixed tooltips after a culture switch. It
		/// then rebuilds the computed Primary and Others tooltips for the cached folder, without
		/// touching visibility or the checked tab.
		/// </summary>
		private void Application_CultureChanged(object sender, EventArgs e)
		{
			this.stripButton_Classification_All.ToolTipText = this.stripButton_Classification_All.Text;
			this.stripButton_Classification_Promotions.ToolTipText = MailClient.Mail.Classification.MailClassification.Promotions.GetDescription();
			this.stripButton_Classification_Social.ToolTipText = MailClient.Mail.Classification.MailClassification.Social.GetDescription();
			this.stripButton_Classification_Updates.ToolTipText = MailClient.Mail.Classification.MailClassification.Updates.GetDescription();
			this.stripButton_Classification_Forums.ToolTipText = MailClient.Mail.Classification.MailClassification.Forums.GetDescription();

			this.ResetClassificationTabsToolTips(this.cachedProvider);
		}

		/// <summary>
		/// Rebuilds the tab strip when classification is toggled or its settings change, and tries
		/// to keep the user's tab. Example: the user is on "social" and it is still shown after the
		/// reset, so it is re-checked and the list is not re-filtered unless MarkMessagesRecent is
		/// on. If the user was on "primary" or "others", the filter is always re-applied.
		/// </summary>
		private void ControlMessages_ClassificationTabsEnabledChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(() =>
			{
				// Captured before the reset, because ResetClassificationTabsConfiguration unchecks
				// every button and checks the default.
				var currentlySelectedTab = this.filterAndFolderHeader.ToolStrip.Items.OfType<ControlToolStripUnderlinedClassificationButton>().FirstOrDefault((ControlToolStripUnderlinedClassificationButton i) => i.Checked);
				this.ResetClassificationTabsConfiguration(this.cachedProvider);
				var shouldChangeFilterNow = true;
				// Only a tab that is still shown is kept. A tab the new configuration hides leaves
				// the default that the reset chose.
				if (currentlySelectedTab is { Visibility: ToolStripItemVisibility.Shown })
				{
					if (currentlySelectedTab.ClassificationTab is not ("primary" or "others"))
					{
						shouldChangeFilterNow = false;
					}

					// The reset may already have checked this tab as the default. Otherwise every
					// strip item is unchecked and the remembered tab is checked, so exactly that
					// one stays checked.
					if (!currentlySelectedTab.Checked)
					{
						foreach (var item in this.filterAndFolderHeader.ToolStrip.Items)
						{
							((ControlToolStripButton)item).Checked = false;
						}
						currentlySelectedTab.Checked = true;
					}
				}

				// With MarkMessagesRecent on, the list is always re-filtered, whichever tab was
				// kept.
				if (Program.Settings.MarkMessagesRecent)
				{
					shouldChangeFilterNow = true;
				}
				
				if (shouldChangeFilterNow)
				{
					// The search provider is preferred over the folder, as on every re-filter
					// path.
					var provider = this.activeFilterFolder ?? this.cachedProvider;
					this.SetFolderAndFilterByType(provider);
				}
			});
		}

		/// <summary>
		/// Removes the subscriptions made in the constructor, plus the cached provider's version
		/// event added by SetFolder. It then disposes the balloon manager and the designer
		/// components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.cachedProvider != null)
				{
					this.cachedProvider.ViewVersionIdChanged -= MainProviderVersionChanged;
				}
				splitterMail.SplitterMoved -= this.splitterMail_SplitterMoved;
				splitterMail.Paint -= this.splitterMail_Paint;
				controlMessageDetail.CurrentMailChanged -= this.ControlMessageDetail1_CurrentMailChanged;
				controlMessageDetail.ContactAddressClicked -= controlMessageDetail1_ContactAddressClicked;
				controlMessageDetail.SharingInvitationAccepted -= this.ControlMessageDetail1_SharingInvitationAccepted;

				controlMessages.SelectedMessageChanged -= controlMessages_SelectedMessageChanged;
				controlMessages.SelectedItemsRefreshed -= controlMessages_SelectedItemsRefreshed;
				controlMessages.SelectedMessageChanging -= controlMessages_SelectedMessageChanging;

				controlMessages.FolderChanged -= this.ControlMessages_FolderChanged;
				controlMessages.FilterChanged -= this.ControlMessages_FilterChanged;
				controlMessages.ClassificationTabsChanged -= this.ControlMessages_ClassificationTabsEnabledChanged;

				Program.Settings.ValueStored -= this.Settings_ValueStored;
				Program.MailClassificationFeature.EnabledChanged -= this.ControlMessages_ClassificationTabsEnabledChanged;
				Utils.CultureChanger.Instance.CultureChanged -= this.Application_CultureChanged;

				this.filterAndFolderHeader.ToolStrip.ItemClicked -= this.filterAndFolderHeaderToolStrip_ItemClicked;

				this.balloonManager.Dispose();
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Checks the clicked tab and unchecks the others. Clicking the tab that is already checked
		/// does not re-filter; it asks the list to remove recent flags instead. Example: with
		/// "primary" checked, clicking "primary" calls RemoveRecentFlagsAsync only, while clicking
		/// "social" checks it and rebuilds the filtered provider.
		/// </summary>
		private void filterAndFolderHeaderToolStrip_ItemClicked(object sender, EventArgs e)
		{
			var shouldNotChangeFilterNow = true;
			foreach (var item in this.filterAndFolderHeader.ToolStrip.Items.OfType<ControlToolStripUnderlinedClassificationButton>())
			{
				if (item == sender)
				{
					if (item.Checked)
					{
						shouldNotChangeFilterNow = false;
						this.controlMessages.RemoveRecentFlagsAsync();
					}

					item.Checked = true;
					this.userSelectedClassificationTab = item.ClassificationTab;
				}
				else
				{
					item.Checked = false;
				}
			}

			// The flag stays true, so the list is re-filtered, unless the clicked tab had already
			// been checked.
			if (shouldNotChangeFilterNow)
			{
				var provider = this.activeFilterFolder ?? this.cachedProvider;
				this.SetFolderAndFilterByType(provider);
			}
		}
		#endregion

		private void tableLayoutMessages_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// The list reports the user's filter choice, and it replaces any earlier one. The whole
		/// tab-plus-filter chain is then rebuilt from the unwrapped provider, so filters never
		/// stack on one another.
		/// </summary>
		private void ControlMessages_FilterChanged(object sender, Storage.Filter.Filter f)
		{
			this.filter = f;

			var provider = this.activeFilterFolder ?? this.cachedProvider;
			this.SetFolderAndFilterByType(provider);
		}

		/// <summary>
		/// Builds the provider the list shows in two layers and returns it. First, outside search
		/// and with a tab checked, the tab's query from CommonOperations wraps a filterable
		/// provider, and the tab buttons receive the unwrapped provider and the list's conversation
		/// mode. In every other case the buttons' provider is cleared. Second, the user filter
		/// wraps the result if that is still filterable. Example: folder F, tab "promotions" and
		/// filter X give F filtered by promotions, then by X.Query, with X.Name passed as the
		/// active filter.
		/// </summary>
		private IViewProvider SetFolderAndFilterByType(IViewProvider provider)
		{
			// Id of the checked tab, or null when no tab is checked; null skips tab filtering.
			var activeTab = this.filterAndFolderHeader.ToolStrip.Items.OfType<ControlToolStripUnderlinedClassificationButton>().FirstOrDefault((ControlToolStripUnderlinedClassificationButton i) => i.Checked)?.ClassificationTab;
			if (!this.searchActive && activeTab != null)
			{
				if (provider is IFilterableViewProvider fp && CommonOperations.TabsEnabled)
				{
					var condition = CommonOperations.GetQueryForFilteredFolderType(activeTab, provider);
					// A null condition leaves the provider unwrapped, while the buttons still
					// receive it.
					if (condition != null)
					{
						provider = fp.CreateFilteredViewProvider(condition);
					}

					foreach (var button in this.classificationButtons)
					{
						button.UseConversations = this.controlMessages.UseConversations;
						button.ViewProvider = fp;
					}
				}
				else
				{
					foreach (var button in this.classificationButtons)
					{
						button.ViewProvider = null;
					}
				}
			}
			else
			{
				foreach (var button in this.classificationButtons)
				{
					button.ViewProvider = null;
				}
			}

			// Stays null when there is no filter or the provider cannot be filtered, so the list
			// gets no filter name in those cases.
			FilterName activeFilter = null;

			if (this.filter != null)
			{
				if (provider is IFilterableViewProvider fp)
				{
					provider = fp.CreateFilteredViewProvider(this.filter.Query);
					activeFilter = this.filter.Name;
				}
			}

			// The load is not awaited here; callers that need it finished call
			// WaitForSetFolderAsync.
			this.controlMessages.SetFolderAsync(provider, activeFilter);

			return provider;
		}

		/// <summary>
		/// The cached folder's view version changed, so the filtered provider is rebuilt for the
		/// list. The rebuild is queued onto the UI thread and is skipped if no folder is cached by
		/// the time it runs.
		/// </summary>
		private void MainProviderVersionChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(() =>
			{
				if (this.cachedProvider != null)
				{
					var provider = this.activeFilterFolder ?? this.cachedProvider;
					this.SetFolderAndFilterByType(provider);
				}
			});
		}

		/// <summary>
		/// Recomputes which tab buttons are shown, their computed tooltips and which one is
		/// checked, all with layout suspended. During search a fresh
		/// MailClassificationConfiguration supplies the tab sets instead of the provider. The
		/// checked tab is the shown button whose id equals Settings.DefaultMailClassificationTab
		/// ignoring case; failing that, it is the first shown button in classificationButtons
		/// order. With no shown button the whole tool strip is hidden. Example: default "Social"
		/// with only all, primary and others shown checks "all".
		/// </summary>
		private void ResetClassificationTabsConfiguration(IViewProvider provider)
		{
			this.filterAndFolderHeader.ToolStrip.SuspendLayout();
			this.panelMessages.SuspendLayout();
			// visibleTabs holds the tab ids to show. others holds the ids that the Others tooltip
			// lists and that the Primary tooltip leaves out.
			ImmutableHashSet<string> visibleTabs, others; 
			if (this.searchActive)
			{	
				(visibleTabs, others) = new MailClassificationConfiguration();
			}
			else
			{
				(visibleTabs, others) = CommonOperations.GetVisibleTabs(provider);
			}
			foreach (var b in this.classificationButtons)
			{
				var tab = b.ClassificationTab;
				if (tab == null)
				{
					return;
				}
				b.Checked = false;
				// A null set shows no buttons.
				if (visibleTabs?.Contains(tab) == true)
				{
					b.Visibility = ToolStripItemVisibility.Shown;
				}
				else
				{
					b.Visibility = ToolStripItemVisibility.Hidden;
				}

				// Primary's tooltip is rebuilt only when at least one tab is visible; otherwise it
				// keeps its previous text.
				if (tab == "primary" && visibleTabs != null && visibleTabs.Count > 0)
				{
					b.ToolTipText = GetPrimaryTooltip(visibleTabs, others);
				}
				else if (tab == "others")
				{
					b.ToolTipText = GetOthersTooltip(others);
				}
			}
			var defaultTab = Program.Settings.DefaultMailClassificationTab;

			var firstChecked = this.classificationButtons.FirstOrDefault(b =>
				b.Visibility == ToolStripItemVisibility.Shown && string.Equals(b.ClassificationTab, defaultTab, StringComparison.OrdinalIgnoreCase));

			if (firstChecked == null)
			{
				firstChecked = this.classificationButtons.FirstOrDefault(b => b.Visibility == ToolStripItemVisibility.Shown);
			}
			
			if (firstChecked != null)
			{
				firstChecked.Checked = true;

				this.filterAndFolderHeader.ShowToolStrip = true;
			}
			else
			{
				this.filterAndFolderHeader.ShowToolStrip = false;
			}
			
			this.filterAndFolderHeader.ToolStrip.ResumeLayout();
			this.panelMessages.ResumeLayout();
		}
		
		/// <summary>
		/// Runs the same tooltip pass as ResetClassificationTabsConfiguration without changing
		/// visibility or checks. It always reads the provider's tab sets, even during search.
		/// </summary>
		private void ResetClassificationTabsToolTips(IViewProvider provider)
		{
			var (visibleTabs, others) = CommonOperations.GetVisibleTabs(provider);
			foreach (var b in this.classificationButtons)
			{
				var tab = b.ClassificationTab;
				if (tab == null)
				{
					return;
				}
				if (tab == "primary" && visibleTabs != null && visibleTabs.Count > 0)
				{
					b.ToolTipText = GetPrimaryTooltip(visibleTabs, others);
				}
				else if (tab == "others")
				{
					b.ToolTipText = GetOthersTooltip(others);
				}
			}
		}

		/// <summary>
		/// Builds the Primary tooltip from the category tabs that are neither shown nor in others.
		/// Example: visible {all, primary, promotions, social} with others {updates} leaves
		/// [forums], which gives the "personal and one" text with the name for forums. With none
		/// left it gives the plain personal text; with two or more it gives the comma-joined names
		/// in the PersonalOthers text.
		/// </summary>
		private static string GetPrimaryTooltip(ImmutableHashSet<string> visibleTabs, ImmutableHashSet<string> others)
		{
			// Except keeps the order of the fixed array, so names appear in the order promotions,
			// social, updates, forums.
			var notVisibleTabs = new[] { "promotions", "social", "updates", "forums" }.Except(visibleTabs).Except(others ?? []).ToArray();
			var notVisibleTabsString = string.Join(", ", notVisibleTabs.Select(CommonOperations.GetTabName));
			if (notVisibleTabs.Length == 0)
			{
				return MailClient.Resources.Mail_base.MailClassificationDescription_Primary_Personal;
			}
			if (notVisibleTabs.Length == 1)
			{
				return string.Format(MailClient.Resources.Mail_base.MailClassificationDescription_Primary_PersonalAndOne, notVisibleTabsString);
			}
			return string.Format(MailClient.Resources.Mail_base.MailClassificationDescription_Primary_PersonalOthers, notVisibleTabsString);
		}

		/// <summary>
		/// Lists the tabs in others, ordered by GetTabOrder. It returns an empty string for none
		/// and the single-item format for one. Otherwise all but the last are comma-joined and the
		/// last is passed separately. Example: three tabs ordered A, B, C give ("A, B", "C") in the
		/// Many format.
		/// </summary>
		private static string GetOthersTooltip(ImmutableHashSet<string> others)
		{
			if (others == null || others.Count == 0)
			{
				return string.Empty;
			}
			var othersList = others.OrderBy(t => CommonOperations.GetTabOrder(t)).ToList();
			if (others.Count == 1)
			{
				return string.Format(MailClient.Resources.Mail_base.MailClassificationDescription_Other_One, CommonOperations.GetTabName(othersList[0]));
			}
			return string.Format(MailClient.Resources.Mail_base.MailClassificationDescription_Other_Many, string.Join(", ", othersList.Select(CommonOperations.GetTabName).Take(othersList.Count - 1)), CommonOperations.GetTabName(othersList.Last()));
		}

		#region IMainViewControl

		public Control PanelMessages => panelMessages;
		public ControlMailDetail MessageDetail => controlMessageDetail;

		public MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid DataGrid => controlMessages.DataGrid;

		/// <summary>
		/// The provider the list is actually showing, which may be the tab- or filter-wrapped one
		/// rather than cachedProvider.
		/// </summary>
		public IViewProvider ViewProvider => controlMessages.Folder;

		public bool ShowSearchBox => true;

		public bool SearchActive => this.searchActive;

		protected override bool ShowFocusCues => false;

		/// <summary>
		/// Carries named events ("SelectedItemsChanged", "SelectedItemsRefreshed",
		/// Event_ContactChange) to the host.
		/// </summary>
		public event EventHandler<MainViewControlEventArgs> EventOccurred;
		public IEnumerable<MailItem> SelectedMessages => controlMessages.SelectedItems;
		public IEnumerable<MailItem> SelectedMessagesLimited => controlMessages.SelectedItemsLimited;

		/// <summary>
		/// On activation, calls EnsureVisible on the grid and re-announces the current contact, so
		/// the host's contact display matches this view.
		/// </summary>
		public void Activated()
		{
			controlMessages.DataGrid.EnsureVisible();
			RefreshCurrentContact();
		}

		public void Deactivated()
		{
		}

		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}

		/// <summary>
		/// Reapplies layout driven by settings. The reading-pane position chooses one of three
		/// layouts: Bottom stacks the list above the detail (both docked Top), Hide gives the list
		/// the whole area, and any other value puts the list on the left. On an orientation change
		/// the list keeps its share. Example: a 1000×800 control with a 400-wide list and the
		/// detail visible gives a ratio of 0.4, so the list becomes 320 high. If the detail was
		/// hidden, the split starts at half.
		/// </summary>
		public void RefreshView()
		{
			controlMessageDetail.UpdateMarkInterval();
			controlMessages.UpdateDateSettings();

			// Splitter thickness is 3×3, scaled for touch mode.
			splitterMail.Size = CommonTouchManager.TouchScale(new Size(3, 3));

			bool enabled = Program.Settings.MailPanelPositionOptions != MailPanelPosition.Hide;
			bool vertical = Program.Settings.MailPanelPositionOptions == MailPanelPosition.Bottom;

			if (enabled)
			{

				if (vertical)

				{
					// This unscaled minimum is replaced by the scaled value in
					// refreshMailSplitterPosition below.
					splitterMail.MinSize = (int)(this.splitterMinSizeHeight);
					if (panelMessages.Dock != DockStyle.Top)
					{
						float ratio = (controlMessageDetail.Visible ? (float)panelMessages.Width / Width : 0.5f);
						int panelMessageHeight = (int)(Height * ratio);
						this.panelMessages.Height = panelMessageHeight;
					}

					splitterMail.Dock = panelMessages.Dock = DockStyle.Top;
					splitterMail.Visible = controlMessageDetail.Visible = true;
				}
				else
				{
					splitterMail.MinSize = (int)(this.splitterMinSizeWidth);
					if (panelMessages.Dock != DockStyle.Left)
					{
						float ratio = (controlMessageDetail.Visible ? (float)panelMessages.Height / Height : 0.5f);
						int panelMessageWidth = (int)(Width * ratio);
						this.panelMessages.Width = panelMessageWidth;
					}

					splitterMail.Dock = panelMessages.Dock = DockStyle.Left;
					splitterMail.Visible = controlMessageDetail.Visible = true;
				}
			}
			else
			{
				// With the pane hidden, the list fills the control and the splitter is hidden
				// along with the detail.
				controlMessageDetail.Visible = splitterMail.Visible = false;
				panelMessages.Dock = DockStyle.Fill;
			}

			// Applies the stored splitter position for the new orientation before the list reloads
			// its settings.
			refreshMailSplitterPosition();

			controlMessages.ReloadSettings();
			controlMessages.RefreshColumnConfig();
		}

		public void RefreshGroups()
		{
			this.controlMessages.RefreshGroups();
		}

		/// <summary>
		/// Only SaveAttachments gets a computed state, enabled when the list reports attachments.
		/// Every other command gets CommandArgs.Default.
		/// </summary>
		public CommandArgs QueryCommandState(FormMainCommand command)
		{
			if (command == FormMainCommand.SaveAttachments)
			{
				return new CommandArgs
				{
					Enabled = this.controlMessages.HasAttachments(false)
				};
			}
			return CommandArgs.Default;
		}

		/// <summary>
		/// Maps main-form commands onto the list or detail control, with value carrying a
		/// command-specific payload. Cases that test value with "is" ignore a payload of the wrong
		/// type. MoveToFolder and CopyToFolder pass null instead.
		/// </summary>
		public void PerformCommand(FormMainCommand command, object value = null)
		{
			switch (command)
			{
				case FormMainCommand.FollowUp:
					controlMessages.FollowUp();
					break;
				case FormMainCommand.MoveToFolder:
					controlMessages.MoveToFolder(value as Folder);
					break;
				case FormMainCommand.CopyToFolder:
					controlMessages.CopyToFolder(value as Folder);
					break;
				case FormMainCommand.Delete:
					// The first argument is true while Shift is held; the DeletePermanently quick
					// action passes true in the same position.
					controlMessages.Delete(ModifierKeys == Keys.Shift, false, UIUtils.IsFusePressed);
					break;
				case FormMainCommand.Cut:
					controlMessages.CutToClipboard();
					break;
				case FormMainCommand.Copy:
					controlMessages.CopyToClipboard();
					break;
				case FormMainCommand.Paste:
					controlMessages.PasteFromClipboard();
					break;
				case FormMainCommand.Print:
					controlMessages.PrintSelected();
					break;
				case FormMainCommand.SelectAll:
					controlMessages.SelectAll();
					break;
				case FormMainCommand.Reply:
					controlMessages.PerformMailAction(false, MailActionType.Reply);
					break;
				case FormMainCommand.ReplyAll:
					controlMessages.PerformMailAction(false, MailActionType.ReplyAll);
					break;
				case FormMainCommand.ReplyWithAI:
				case FormMainCommand.ReplyAllWithAI:
					// A restricted license shows the AI restriction dialog and skips the reply.
					if (Program.LicensingManager.IsFeatureRestricted(this, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AI))
					{
						MailClient.Licensing.zaltaVikLicenseSource.ShowAIFeatureRestrictedDialog(this);
						break;
					}
					string customRecipient = null;
					// For the custom-recipient variant, the chosen contact is formatted as
					// "Display name (address)", or just the display name when it has no primary
					// email. A cancelled dialog leaves customRecipient null.
					if (value is MailClient.Protocols.AI.ReplyWithAI replyType && replyType == MailClient.Protocols.AI.ReplyWithAI.ReplyToCustomRecipient)
					{
						using (var selectForm = new formSelectContact(formSelectContact.SelectContactType.ChooseContact, false))
						{
							if (selectForm.ShowDialog() == DialogResult.OK && selectForm.SelectedContact != null)
							{
								var contact = selectForm.SelectedContact;
								customRecipient = contact.Name.DisplayName ?? "";
								if (contact.PrimaryEmail != null)
								{
									customRecipient += $" ({contact.PrimaryEmail.Email})";
								}
							}
						}
					}
					var action = MailActionType.ReplyWithAI;
					if(command == FormMainCommand.ReplyAllWithAI)
					{
						action = MailActionType.ReplyAllWithAI;
					}
					
					// The AI reply variant and the custom recipient travel together in data, in
					// that order.
					controlMessages.PerformMailAction(false, action, data: new object[] {value, customRecipient });
					break;
				case FormMainCommand.ReplyWithQuickText:
				case FormMainCommand.ReplyAllWithQuickText:
				{
					var quickTextAction = MailActionType.ReplyWithQuickText;
					if (command == FormMainCommand.ReplyAllWithQuickText)
					{
						quickTextAction = MailActionType.ReplyAllWithQuickText;
					}
					controlMessages.PerformMailAction(false, quickTextAction, data: new object[] {value });
					break;
				}
				case FormMainCommand.Forward:
					controlMessages.PerformMailAction(false, MailActionType.Forward);
					break;
				case FormMainCommand.ForwardAppended:
					controlMessages.PerformMailAction(false, MailActionType.ForwardWithCustomSetting);
					break;
				case FormMainCommand.ForwardAsAttachment:
					controlMessages.PerformMailAction(false, MailActionType.ForwardAsAttachment);
					break;
				case FormMainCommand.ForwardOriginal:
					controlMessages.PerformMailAction(false, MailActionType.ForwardAsOriginal);
					break;
				case FormMainCommand.Resend:
					controlMessages.PerformMailAction(false, MailActionType.Resend);
					break;
				case FormMainCommand.MarkAsRead:
					controlMessages.MarkAsRead();
					break;
				case FormMainCommand.MarkAllAsRead:
					controlMessages.MarkAllAsRead();
					break;
				case FormMainCommand.MarkAsUnread:
					controlMessages.MarkAsUnread();
					break;
				case FormMainCommand.MoveToJunk:
					if (value is MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType moveToSpamType)
					{
						MailClient.UI.Mail.CommonOperations.MoveToSpam(this.controlMessages.SelectedItems, moveToSpamType);
					}
					else
					{
						MailClient.UI.Mail.CommonOperations.MoveMessagesToSpam(this, this.controlMessages.SelectedItems);
					}
					break;
				case FormMainCommand.MoveToInbox:
					if (value is MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType toInboxMoveType)
					{
						MailClient.UI.Mail.CommonOperations.MoveToInbox(this.controlMessages.SelectedItems, toInboxMoveType);
					}
					else
					{
						MailClient.UI.Mail.CommonOperations.MoveMessagesToInbox(this, this.controlMessages.SelectedItems);
					}
					break;
				case FormMainCommand.MoveToArchive:
					controlMessages.MoveToArchive();
					break;
				case FormMainCommand.CreateTaskFromMessage:
					controlMessages.CreateTaskFromCurrentMessage();
					break;
				case FormMainCommand.CreateEventFromMessage:
					controlMessages.CreateMeetingFromCurrentMessage();
					break;
				case FormMainCommand.DownloadSelected:
					controlMessages.DownloadSelected();
					break;
				case FormMainCommand.SaveAs:
					controlMessages.SaveAs();
					break;
				case FormMainCommand.SaveAttachments:
					controlMessages.SaveAttachments();
					break;
				case FormMainCommand.Search:
					// Highlights the search text in the detail pane; a null value becomes a single
					// empty term.
					controlMessageDetail.HighlightText([value as string ?? string.Empty], false);
					break;
				case FormMainCommand.SearchDialog:
					controlMessageDetail.Find();
					break;
				// Applies one of three modes. Conversations groups the list. NonThreaded turns
				// threading off in the list and the detail pane. The third mode keeps a flat list
				// with a threaded detail pane. The filter and column menus are fetched again from
				// the list after the mode change.
				case FormMainCommand.SetConversations:
					if (value is not ConversationsModeOptions mode)
					{
						break;
					}
					this.controlMessages.UseConversations = mode == ConversationsModeOptions.Conversations;
					this.filterAndFolderHeader.FilterContextMenu = this.controlMessages.GetFilterContextMenu();
					this.filterAndFolderHeader.ContextMenuStrip = this.controlMessages.GetColumnHeaderContextMenu();
					bool prevUseConversations = this.controlMessageDetail.UseConversations;
					controlMessageDetail.UseConversations = mode != ConversationsModeOptions.NonThreaded;
					// Mark-as-read applies to the current mail only, unless the list shows
					// conversations.
					controlMessageDetail.MarkAsReadOnlyCurrent = mode != ConversationsModeOptions.Conversations;
					// The detail pane re-renders only when its threading flips. Turning threading
					// off reloads the current message with Refresh; turning it on calls
					// ForceRefresh.
					if (prevUseConversations && !controlMessageDetail.UseConversations)
					{
						controlMessageDetail.Refresh(controlMessages.CurrentMessage);
					}
					else if (prevUseConversations != controlMessageDetail.UseConversations)
					{
						controlMessageDetail.ForceRefresh();
					}
					this.filterAndFolderHeader.DataGrid = this.DataGrid;
					break;
				case FormMainCommand.ShowColumnsConfigForm:
					this.controlMessages.ShowColumnsConfigForm();
					break;
				case FormMainCommand.Snooze:
					controlMessages.Snooze((DateTime?)value);
					break;
				case FormMainCommand.WatchForReply:
					controlMessages.WatchForReply();
					break;
				case FormMainCommand.WatchForNotReplied:
					// A null value watches with the list's default, and a DateTime watches until
					// that time. Any other payload is ignored.
					if (value == null)
					{
						controlMessages.WatchForNotReplied();
					}

					if (value is DateTime notRepliedTime)
					{
						controlMessages.WatchForNotReplied(notRepliedTime);
					}
					break;
				case FormMainCommand.StopWatching:
					controlMessages.StopWatchingForReply();
					break;
				case FormMainCommand.SetFormat:
					if (value is not ControlMessageDetail.ControlMessageDetail.MessageFormatType mft)
					{
						break;
					}
					controlMessageDetail.ForceRefreshWithPreferredMessageFormat(mft);
					break;
				case FormMainCommand.NotifyMessagesSent:
					if (value is not UIUtils.MessagesSentEventArgs sentMessages)
					{
						break;
					}
					controlMessages.NotifyMessagesSent(sentMessages);
					break;
				case FormMainCommand.Edit:
					controlMessages.EditNotes();
					break;
				case FormMainCommand.QuickAction:
					// Only an IQuickAction payload runs, and only when the QuickActions feature is
					// not restricted.
					if (!Program.LicensingManager.IsFeatureRestricted(this, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickActions, true))
					{
						if (value is MailClient.QuickActions.IQuickAction qa)
						{
							ExecuteQuickAction(qa);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Runs a quick action as a series of blocks, each collecting the compose forms it creates.
		/// Actions in a block run in order, so address, attachment, importance and similar actions
		/// reach only forms created by an earlier action in the same block. The other actions work
		/// on the list selection. After each block the forms are restored; if the block sends or
		/// saves a draft, a long operation waits for each form's load events first. The method is
		/// async void, so callers are not told when it finishes.
		/// </summary>
		public async void ExecuteQuickAction(MailClient.QuickActions.IQuickAction qa)
		{
			// Both collections are reassigned at the start of each block.
			List<formSendMail> newMailForms = new List<formSendMail>();
			Dictionary<formSendMail, List<System.Threading.ManualResetEvent>> newMailFormsWaitEvents = new Dictionary<formSendMail, List<System.Threading.ManualResetEvent>>();

			// Registers forms produced by a compose action. Each form gets a fresh wait event, set
			// on its BrowserLoadEnd, and an optional subject override. Example: a Reply action
			// with block.Subject set returns one form, whose subject becomes that text and which
			// gains one wait event. A null list does nothing.
			void handleNewMailForms(List<formSendMail> forms, string forcedSubject = null)
			{
				if (forms is null)
					return;

				foreach (var f in forms)
				{
					System.Threading.ManualResetEvent waitEvent = new System.Threading.ManualResetEvent(false);
					// A form seen for the first time gets a new event list; a repeated form adds
					// to its existing list.
					if (!newMailForms.Contains(f))
					{
						newMailFormsWaitEvents[f] = new List<System.Threading.ManualResetEvent>();
					}

					newMailFormsWaitEvents[f].Add(waitEvent);

					if (forcedSubject != null)
					{
						f.textSubject.Text = forcedSubject;
					}
					f.BrowserLoadEnd += (object s, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e) => {
						waitEvent.Set();
					};
					
					newMailForms.Add(f);
				}
			};

			try
			{
				foreach (var block in qa.ActionBlocks)
				{
					newMailForms = new List<formSendMail>();
					newMailFormsWaitEvents = new Dictionary<formSendMail, List<System.Threading.ManualResetEvent>>();

					// Template and signature are resolved once per block, and every compose action
					// in it shares them.
					var templateToUse = GetTemplateForQuickActionBlock(block);

					var hasSendAction = false;
					var saveAsDraft = false;

					// A SignatureId with no matching signature gives null, which makes
					// InsertSignature do nothing.
					var signatureToUse = block.SignatureId.HasValue ? Program.Snippets.Signatures.FirstOrDefault(qt => qt.UniqueId == block.SignatureId.Value) : null;
					foreach (var a in block.Actions)
					{
						switch (a.ActionType)
						{
							case MailClient.QuickActions.ActionType.NewMessage:
								{
									// Walks up the parent chain to the main form to pick the
									// compose account. Without a main form, account stays null for
									// CreateNew.
									MailAccount account = null;
									Control c = this.Parent;
									while (c != null)
									{
										var mainForm = c as formMain;
										if (mainForm != null)
										{
											account = UIUtils.PickMailComposeAccount(true, mainForm, null);
											break;
										}
										c = c.Parent;
									}

									var sendForm = formSendMail.CreateNew(templateToUse, account);
									handleNewMailForms(new List<formSendMail>() { sendForm });
								}
								break;
							case MailClient.QuickActions.ActionType.Reply:
								{
									// Reply-type actions open forms through the list for its
									// selection, and block.Subject, when set, overrides each
									// form's subject.
									var fList = await controlMessages.PerformMailAction(false, MailActionType.Reply, templateToUse, signatureToUse, false);
									handleNewMailForms(fList, block.Subject);
								}
								break;
							case MailClient.QuickActions.ActionType.ReplyAll:
								{
									var fList = await controlMessages.PerformMailAction(false, MailActionType.ReplyAll, templateToUse, signatureToUse, false);
									handleNewMailForms(fList, block.Subject);
								}
								break;
							case MailClient.QuickActions.ActionType.Forward:
								{
									var fList = await controlMessages.PerformMailAction(false, MailActionType.Forward, templateToUse, signatureToUse, false);
									handleNewMailForms(fList, block.Subject);
								}
								break;
							case MailClient.QuickActions.ActionType.ForwardAsAttachment:
								{
									var fList = await controlMessages.PerformMailAction(false, MailActionType.ForwardAsAttachment, templateToUse, signatureToUse, false);
									handleNewMailForms(fList, block.Subject);
								}
								break;
							case MailClient.QuickActions.ActionType.ForwardAsOriginal:
								{
									var fList = await controlMessages.PerformMailAction(false, MailActionType.ForwardAsOriginal, templateToUse, signatureToUse, false);
									handleNewMailForms(fList, block.Subject);
								}
								break;
							case QuickActions.ActionType.SetTo:
							case QuickActions.ActionType.SetCc:
							case QuickActions.ActionType.SetBcc:
								{
									// Addresses are parsed with MailAddress.Create and added to
									// every form of this block; Cc and Bcc also make those fields
									// visible.
									if (a.ActionData is string[] addressesRaw)
									{
										Func<string, MailAddress> email = MailAddress.Create;
										var addresses = addressesRaw.Select(email);

										foreach (var f in newMailForms)
										{
											if (a.ActionType == QuickActions.ActionType.SetTo)
											{
												f.textTo.AddMailAddresses(addresses);
											}
											else if (a.ActionType == QuickActions.ActionType.SetCc)
											{
												f.textCC.AddMailAddresses(addresses);
												f.ShowCcBcc();
											}
											else if (a.ActionType == QuickActions.ActionType.SetBcc)
											{
												f.textBCC.AddMailAddresses(addresses);
												f.ShowCcBcc();
											}
										}

									}
									break;
								}
							case QuickActions.ActionType.SetReplyTo:
								{
									// An address that fails TryCreate is ignored.
									var address = a.ActionData?.ToString();
									if (address != null && MailAddress.TryCreate(address, out MailAddress a1))
									{
										foreach (var f in newMailForms)
										{
											f.SelectedReplyToAddress = a1;
										}
									}
									break;
								}
							case QuickActions.ActionType.InsertQuickText:
								{
									var guid = a.ActionData != null ? Guid.Parse(a.ActionData.ToString()) : Guid.Empty;
									var snippetToUse = Program.Snippets.QuickTexts.FirstOrDefault(qt => qt.UniqueId == guid);
									// The quick text is inserted once each form's browser has
									// loaded. Its event joins the form's wait list, so sending
									// waits for the insertion.
									if (snippetToUse != null)
									{
										foreach (var f in newMailForms)
										{
											System.Threading.ManualResetEvent waitEvent = new System.Threading.ManualResetEvent(false);
											if (!newMailForms.Contains(f))
											{
												newMailFormsWaitEvents[f] = new List<System.Threading.ManualResetEvent>();
											}

											newMailFormsWaitEvents[f].Add(waitEvent);

											f.BrowserLoadEnd += (object s, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e) => {
												f.AddQuickText(snippetToUse);
												waitEvent.Set();
											};
										}
									}
									break;
								}
							case QuickActions.ActionType.InsertSignature:
								{
									// Once the browser has loaded, the drop-down item whose Tag
									// equals the signature is checked and every other item is
									// unchecked.
									if (signatureToUse != null)
									{
										foreach (var f in newMailForms)
										{
											System.Threading.ManualResetEvent waitEvent = new System.Threading.ManualResetEvent(false);
											if (!newMailForms.Contains(f))
											{
												newMailFormsWaitEvents[f] = new List<System.Threading.ManualResetEvent>();
											}

											newMailFormsWaitEvents[f].Add(waitEvent);

											f.BrowserLoadEnd += (object s, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e) => {
												foreach (var item in f.stripButton_Signatures.DropDownItems.OfType<ToolStripMenuItem>())
												{
													if (object.Equals(item.Tag, signatureToUse))
													{
														item.Checked = true;
													}
													else
													{
														item.Checked = false;
													}
												}
												waitEvent.Set();
											};
										}
									}
									break;
								}
							case QuickActions.ActionType.AddAttachment:
								{
									// Attachments need at least one form in this block and an
									// ActionAttachment payload.
									if (newMailForms.Count == 0)
									{
										break;
									}
									var attachment = a.ActionData as QuickActions.ActionAttachment;
									if (attachment == null)
									{
										break;
									}

									// The attachment becomes a base64 MIME part whose media type
									// is derived from its file name.
									var mimePart = new MailClient.Mail.MailComposer.MimePart(attachment.Data)
									{
										MediaType = MailClient.Utils.Utils.MimeTypeFromFilename(attachment.Name),
										Name = attachment.Name,
										ContentTransferEncoding = ContentTransferEncoding.Base64
									};

									mimePart.ContentDisposition = new ContentDisposition("attachment")
									{
										FileName = mimePart.Name
									};

									// Text parts get a charset detected from their content, and
									// the content stream is disposed afterwards.
									if (mimePart.ContentType.Type.Equals("text", StringComparison.OrdinalIgnoreCase))
									{
										using (var stream = mimePart.ContentStream)
										{
											mimePart.CharSet = CharsetEncoding.GetEncoding(stream, true).HeaderName;
										}
									}

									// message and multipart types are attached as
									// application/octet-stream, so they are carried as opaque
									// files.
									if (mimePart.ContentType.Type == "message" || mimePart.ContentType.Type == "multipart")
									{
										mimePart.MediaType = "application/octet-stream";
									}

									foreach (var f in newMailForms)
									{
										f.AddAttachment(Attachment.Create(mimePart));
									}

									break;
								}
							case QuickActions.ActionType.MoveToFolder:
							case QuickActions.ActionType.CopyToFolder:
								{
									// ActionData is a string resolved by AccountManager.GetFolder;
									// a string it cannot resolve does nothing.
									var folder = a.ActionData?.ToString();
									if (folder != null)
									{
										var f = Program.AccountManager.GetFolder(folder);
										if (f != null)
										{
											if (a.ActionType == QuickActions.ActionType.MoveToFolder)
											{
												controlMessages.MoveToFolder(f);
											}
											else
											{
												controlMessages.CopyToFolder(f);
											}
										}
									}
									break;
								}
							case QuickActions.ActionType.Delete:
								// Acts on the list selection; DeletePermanently differs only in
								// the first argument.
								controlMessages.Delete(false, false, true);
								break;
							case QuickActions.ActionType.DeletePermanently:
								controlMessages.Delete(true, false, true);
								break;
							case QuickActions.ActionType.SetImportance:
								var level = a.ActionData;
								// ActionData is an int, cast straight to MailImportance for this
								// block's forms.
								if (level is int value)
								{
									var marking = (MailClient.Mail.MailImportance)value;

									foreach(var f in newMailForms)
									{
										f.SetImportance(marking);
									}
								}
								break;
							case QuickActions.ActionType.Translate:
								controlMessages.Translate();
								break;
							case QuickActions.ActionType.MoveToArchive:
								controlMessages.MoveToArchive();
								break;
							case QuickActions.ActionType.SetCategory:
								if (a.ActionData is string[] plzAddTheseCategoriesPlease)
								{
									// For new-mail blocks the names join each form's categories
									// and the tag menu is synced. Otherwise they are added to each
									// selected item. UnsetCategory below only touches the
									// selection.
									if (block.IsNewMailBlock)
									{
										foreach (var f in newMailForms)
										{
											f.categoriesContainer.CategoryNames.UnionWith(plzAddTheseCategoriesPlease);
											f.menuItem_Main_Message_Tag.SelectedCategoryNames = f.categoriesContainer.CategoryNames;
										}
									}
									else
									{
										foreach (var item in controlMessages.SelectedItems.ToList())
										{
											item.CategoryNames.UnionWith(plzAddTheseCategoriesPlease);
										}
									}
								}
								break;
							case QuickActions.ActionType.UnsetCategory:
								if (a.ActionData is string[] plzRemoveTheseCategoriesPlease)
								{
									foreach (var item in controlMessages.SelectedItems.ToList())
									{
										item.CategoryNames.ExceptWith(plzRemoveTheseCategoriesPlease);
									}
								}
								break;
							case MailClient.QuickActions.ActionType.Classification:
								var data = a.ActionData as QuickActions.Classification.ClassificationQuickActionData;
								// Needs a payload, a classification at or above Unset and
								// reclassification enabled. New-mail blocks set the classification
								// on their forms. Other blocks collect the selection in a
								// cancellable long operation and reclassify on the UI thread.
								if (data != null && data.Classification >= MailClient.Mail.Classification.MailClassification.Unset && Program.MailClassificationFeature.ReclassificationEnabled)
								{
									void TryApplyToNewBlock()
									{
										if (block.IsNewMailBlock)
										{
											foreach (var f in newMailForms)
											{
												f.Classification = data.Classification;
											}
										}
									}

									void TryApplyToExistingMessages()
									{
										if (!block.IsNewMailBlock)
										{
											Program.LongOperationService.InitOperation(Resources.UI.Controls_base.Preparing, (System.Threading.CancellationToken cancellationToken) =>
											{
												var mailItems = new List<MailItem>();
												var conversations = new List<ConversationItem>();
												
												// Each selected entry is either a single mail or a
												// whole conversation. An empty selection ends the
												// operation without reclassifying.
												foreach (var (conversation, mail) in this.controlMessages.SelectedComplexItems)
												{
													if (mail != null)
													{
														mailItems.Add(mail);
													}
													else if (conversation != null)
													{
														conversations.Add(conversation);
													}
													// Cancellation is checked after each entry, so a
													// long selection can be abandoned partway.
													cancellationToken.ThrowIfCancellationRequested();
												}

												if (!mailItems.Any() && !conversations.Any())
												{
													return;
												}

												this.SafeBeginInvoke(() => CommonOperations.ReclassifyMessages(this.ParentForm, conversations, mailItems, null, null, data.Classification, data.LookupAllSimilar, data.DoNotAddRules));
											});
										}
									}
									
									TryApplyToNewBlock();
									TryApplyToExistingMessages();
								}
								break;
							case MailClient.QuickActions.ActionType.FlagMessage:
								if (block.IsNewMailBlock)
								{
									foreach (var f in newMailForms)
									{
										f.stripButton_Flag.Checked = true;
									}
								}
								else
								{
									// The selection is grouped by folder, and each folder's
									// MailItems collection flags its own group.
									controlMessages.SelectedItems.GroupBy(m => m.Folder).ToList().ForEach(g => g.Key.MailItems.Flag(g));
								}
								break;
							case MailClient.QuickActions.ActionType.UnflagMessage:
								controlMessages.SelectedItems.GroupBy(m => m.Folder).ToList().ForEach(g => g.Key.MailItems.UnFlag(g));
								break;
							case MailClient.QuickActions.ActionType.MarkAsRead:
								controlMessages.MarkAsRead();
								break;
							case MailClient.QuickActions.ActionType.MarkAsUnread:
								controlMessages.MarkAsUnread();
								break;
							case MailClient.QuickActions.ActionType.NotifyWhenReplied:
								if (block.IsNewMailBlock)
								{
									foreach (var f in newMailForms)
									{
										f.menuItem_WatchForReply_NotifyWhenReplied.PerformClick();
									}
								}
								else
								{
									controlMessages.WatchForReply();
								}
								break;
							case MailClient.QuickActions.ActionType.NotifyWhenNotReplied:
								var notifyWhenType = a.ActionData;
								if (notifyWhenType is int notifyWhenNum)
								{
									// ActionData is an int option. New forms get its name, while
									// existing selections get a time computed from it.
									var notifyWhenOption = (MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions)notifyWhenNum;
									if (block.IsNewMailBlock)
									{
										foreach (var f in newMailForms)
										{
											f.SetWatchForNotReplied(notifyWhenOption.ToString());
										}
									}
									else
									{
										var notifyWhenTime = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(notifyWhenOption, new DateTime());
										controlMessages.WatchForNotReplied(notifyWhenTime);
									}
								}
								break;
							case MailClient.QuickActions.ActionType.Snooze:
								var snoozeType = a.ActionData;
								if (snoozeType is int snoozeNum)
								{
									var snoozeOption = (MailClient.Reminders.Common.SnoozeOptions)snoozeNum;

									DateTime? date;
									// Unset snoozes with a null date; any other option is turned
									// into a time.
									date = snoozeOption == MailClient.Reminders.Common.SnoozeOptions.Unset ? null : MailClient.Reminders.Common.GetSnoozeTimeFromOption(snoozeOption);

									controlMessages.Snooze(date);
								}
								break;
							case QuickActions.ActionType.Send:
								// Send and SetSendLaterOption only mark the block; sending happens
								// after all actions, once the forms have loaded.
								// SetSendLaterOption marks the block only when its payload is an
								// int.
								hasSendAction = true;
								break;
							case QuickActions.ActionType.SetSendLaterOption:
								var sendLaterType = a.ActionData;
								if (sendLaterType is int sendLaterOption)
								{
									foreach (var f in newMailForms)
									{
										f.SetSendLaterOption((MailClient.Settings.SendLaterOption)sendLaterOption);
									}
									hasSendAction = true;
								}
								break;
							case QuickActions.ActionType.SaveSendAsDraft:
								// Draft saving is used only when no send action is set, per the
								// check below.
								saveAsDraft = true;
								break;
							case QuickActions.ActionType.CreateTask:
								controlMessages.CreateTaskFromCurrentMessage();
								break;
							case QuickActions.ActionType.ScheduleMeeting:
								controlMessages.CreateMeetingFromCurrentMessage();
								break;
						}
					}

					// Forms are brought up only after all of the block's actions have been
					// applied.
					foreach (var f in newMailForms)
					{
						UIUtils.Restore(f);
					}

					if ((hasSendAction || saveAsDraft))
					{
						// Each form waits for all of its events, then Send is queued to the form's
						// thread. If the block has no send action, SaveAsDraft is queued instead,
						// and the form closes after saving.
						Program.LongOperationService.InitOperation(Resources.UI.Forms.WaitingForTheMessageToBeLoaded, () =>
						{
							foreach (var newMailForm in newMailForms)
							{
								List<System.Threading.ManualResetEvent> waitEvents;
								if (newMailFormsWaitEvents.TryGetValue(newMailForm, out waitEvents))
								{
									var waitEventsArray = waitEvents.ToArray();
									System.Threading.WaitHandle.WaitAll(waitEventsArray);
								}

								if (hasSendAction)
								{
									newMailForm.SafeBeginInvoke(() => newMailForm.Send());

								}
								else if (saveAsDraft)
								{
									newMailForm.SafeBeginInvoke(() => newMailForm.SaveAsDraft(() => newMailForm.Close()));
								}
							}
						});
					}
				}
			}
			catch (MailClient.QuickActions.QuickActionDependencyException de)
			{
				// Only a missing-dependency error is caught here, and it is shown with its message
				// appended. Blocks already run stay applied.
				MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.QuickActionExecutionErrorDescription + " " + de.Message, Resources.UI.Forms.QuickActionExecutionErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Picks the block's template. A known template id gives a clone, with the block's subject
		/// and body overriding when set. Otherwise a subject or body alone builds a plain template
		/// in the message-send font. With neither, the result is null. Example: an unknown id with
		/// Subject "X" and Body null gives a new template with subject X and an empty body.
		/// </summary>
		private static MailClient.Storage.Application.Template.Template GetTemplateForQuickActionBlock(MailClient.QuickActions.ActionBlock ab)
		{
			if (ab.TemplateId.HasValue)
			{
				var template = Program.Templates.FirstOrDefault(qt => qt.UniqueId == ab.TemplateId.Value);

				if (template != null)
				{
					// The overrides are applied to the result of Clone rather than to the entry in
					// Program.Templates.
					var templateToUse = template.Clone();

					if (ab.Body != null)
					{
						templateToUse.Body = ab.Body;
					}
					if (ab.Subject != null)
					{
						templateToUse.Subject = ab.Subject;
					}

					return templateToUse;
				}
			}

			if (ab.Subject != null || ab.Body != null)
			{
				var font = UIUtils.GetFontFromSettingsWithOverridden(UIUtils.FontType.MessageSend);
				return new MailClient.Storage.Application.Template.Template(string.Empty, 0, false, ab.Body ?? string.Empty, string.Empty, null, null, null, ab.Subject ?? string.Empty, font.Name, (int)font.SizeInPoints, font.Bold, font.Italic, null, null, null, Array.Empty<MailClient.Attachments.IAttachment>());
			}
			return null;
		}

		public void PerformRepairMailsCommand()
		{
			controlMessages.Repair();
		}

		public void RefreshData()
		{
			controlMessageDetail.ForceRefresh();
		}

		public void SetHeaderHeight(int value)
		{
		}

		public event EventHandler<ItemsCountChangedEventArgs> ItemsCountChanged;

		public void GetItemsCount(out int unread, out int total)
		{
			controlMessages.GetItemsCount(out unread, out total);
		}

		public IEnumerable<ICategorizableItem> ActiveCategoriesItems => ((ICategoryGroupEditable)controlMessages).ActiveCategoriesItems;

		public IEnumerable<ICategorizableItem> SelectedCategoriesItems => ((ICategoryGroupEditable)controlMessages).SelectedCategoriesItems;

		public void GroupCategorize(IEnumerable<ICategorizableItem> items, params MailClient.Categories.CategoryItem[] categories)
		{
			((ICategoryGroupEditable)controlMessages).GroupCategorize(items, categories);
		}

		public void GroupUncategorize(IEnumerable<ICategorizableItem> items, params MailClient.Categories.CategoryItem[] categories)
		{
			((ICategoryGroupEditable)controlMessages).GroupUncategorize(items, categories);
		}

		public void GroupToggleCategory(IEnumerable<ICategorizableItem> items, MailClient.Categories.CategoryItem category)
		{
			((ICategoryGroupEditable)controlMessages).GroupToggleCategory(items, category);
		}
		public event EventHandler SelectedItemsChanged;
		public event EventHandler SelectedItemsRefreshed;
		public event EventHandler<ViewProviderEventArgs> FolderChanged;
		/// <summary>
		/// This overload passes keepFilter false, so the user filter is dropped.
		/// </summary>
		public void SetFolder(IViewProvider provider, object tag = null)
		{
			this.SetFolder(provider, tag, false);
		}
		/// <summary>
		/// Switches to a new provider. A folder tied to the Outbox category forces mail view. The
		/// version subscription moves from the old provider to the new one, and the user filter is
		/// dropped unless kept. The trash and flag behaviour and the header are then updated.
		/// </summary>
		public void SetFolder(IViewProvider provider, object tag = null, bool keepFilter = false)
		{
			var folder = provider as Folder;
			if (folder?.AssociatedCategoryName == @"\Outbox")
			{
				this.controlMessages.ForceMailView = true; 
			}
			else
			{
				this.controlMessages.ForceMailView = false;
			}

			if (this.cachedProvider != null)
			{
				this.cachedProvider.ViewVersionIdChanged -= MainProviderVersionChanged;
			}

			this.cachedProvider = provider;

			if (!keepFilter)
			{
				this.filter = null;
			}
			// Order matters: the tab reset chooses the checked tab that SetFolderAndFilterByType
			// then applies.
			ResetClassificationTabsConfiguration(provider);
			SetFolderAndFilterByType(provider);

			// applyFolderView gets the unwrapped provider, so it sees the folder's own type and
			// query.
			this.applyFolderView(provider);
			this.setFolderNameAndCount();

			if (this.cachedProvider != null)
			{
				this.cachedProvider.ViewVersionIdChanged += MainProviderVersionChanged;
			}
		}

		/// <summary>
		/// Stores the folder for new items and passes it to the list and to every tab button;
		/// ResetSearch replays the stored value.
		/// </summary>
		public void SetFolderNew(Folder folderNew)
		{
			this.cachedFolderNew = folderNew;
			controlMessages.FolderNew = folderNew;

			foreach (var button in this.classificationButtons)
			{
				button.FolderNew = folderNew;
			}
		}

		public void SetFolderColumns(Folder folderColumns)
		{
			this.cachedFolderColumns = folderColumns;
			controlMessages.FolderColumns = folderColumns;
		}

		/// <summary>
		/// On a background task, clears the recent flag on the folder's recent, not-snoozed mail.
		/// In conversation mode the matching conversations are grouped by folder, and each folder
		/// clears the flag on all its mail in those conversations. Otherwise the mails are grouped
		/// by folder and cleared per folder. Both views use the discarding dispatcher and no server
		/// search.
		/// </summary>
		public void SelectedFolderClicked(Folder folder)
		{
			Task.Run(() =>
			{
				var filteredFolder = folder.CreateFilteredFolder(MailClient.Storage.Mail.Query.RecentAndNotSnoozedQuery.Query, false);
				if (Program.Settings.UseConversations)
				{
					using (var view = filteredFolder.CreateConversationView(MailClient.Storage.Views.DiscardingUIDispatcher.Instance, System.Threading.CancellationToken.None, MailClient.Storage.ViewModifiers.NoServerSearch))
						foreach (var group in view.GroupBy(x => x.Folder))
						{
							group.Key.MailItems.RemoveRecentFlag(group.Key.CreateFilteredFolder(new ConversationIdQuery(group.Select(x => x.ConversationId).ToArray()), false).MailItems);
						}
				}
				else
				{
					using (var view = filteredFolder.CreateMailView(MailClient.Storage.Views.DiscardingUIDispatcher.Instance, System.Threading.CancellationToken.None, MailClient.Storage.ViewModifiers.NoServerSearch))
					{
						view.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.MailItems.RemoveRecentFlag(g));
					}
				}
			});
		}

		/// <summary>
		/// Turns automatic mark-as-read off in a trash folder or in the global trash. Flag undo is
		/// allowed only for a folder whose query is an ItemFlagsQuery with exactly the Flagged
		/// value.
		/// </summary>
		private void applyFolderView(IViewProvider provider)
		{
			controlMessageDetail.AutoMarkAsRead = !((provider as Folder)?.SpecialType == SpecialFolderType.Trash || provider == Program.AccountManager.GlobalFolders[SpecialFolderType.Trash]);
			var fq = (provider as Folder)?.Query as MailClient.Storage.Query.ItemFlagsQuery;
			controlMessages.AllowFlagUndo = fq is not null && fq.Value == (ulong)MessageFlags.Flagged;
		}

		public void WaitForSetFolderAsync()
		{
			controlMessages.WaitForSetFolderAsync();
		}
		
		public bool CanPrintAll()
		{
			return controlMessages.CanPrintAll;
		}

		/// <summary>
		/// Pasting is accepted for mail data objects only, whatever folder is shown.
		/// </summary>
		public bool CanPaste(IDataObject clipboardObject)
		{
			return (MailClient.UI.DataObjects.MailDataObject.IsMailDataObject(clipboardObject));
		}

		public bool IsAnyItemSelected()
		{
			return controlMessages.IsAnyItemSelected;
		}

		public bool HasAnySelectedItemTag(string tag)
		{
			return controlMessages.HasAnySelectedItemTag(tag);
		}

		/// <summary>
		/// Passes a limit of 1000 selected items to the flagged-state check.
		/// </summary>
		public void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged)
		{
			this.GetFlaggedStateLimited(this.controlMessages.SelectedItems, 1000, out hasFlagged, out hasUnflagged);
		}

		/// <summary>
		/// Reads the current conversation or message depending on the list mode; a null item counts
		/// as false.
		/// </summary>
		public bool SelectedItemsEverSnoozed() 
		{ 
			if (this.controlMessages.UseConversations) 
				return this.controlMessages.CurrentConversation?.EverSnoozed ?? false; 
			else 
				return this.controlMessages.CurrentMessage?.EverSnoozed ?? false; 
		}

		/// <summary>
		/// Enters search mode, showing the search provider instead of the folder. searchActive is
		/// set first, so the tab reset ignores the provider and SetFolderAndFilterByType skips tab
		/// filtering and clears the buttons' providers. The search text is parsed with the main
		/// form's default condition into searchCondition, which drives highlighting and the
		/// selection handlers. Without a main form no parsing happens.
		/// </summary>
		public void SetSearch(string searchTerm, IViewProvider provider, Folder folderNew, Folder folderColumns)
		{
			filterAndFolderHeader.IsMainFormFiltered = this.searchActive = true;
			// The header count is blanked for the search.
			filterAndFolderHeader.FolderCount = string.Empty;
			this.activeFilterFolder = provider;
			this.searchTerm = searchTerm;
			controlMessages.FolderNew = folderNew;

			foreach (var button in this.classificationButtons)
			{
				button.FolderNew = folderNew;
			}
			controlMessages.FolderColumns = folderColumns;
			ResetClassificationTabsConfiguration(provider);
			var newProvider = this.SetFolderAndFilterByType(provider);

			this.applyFolderView(newProvider);

			searchCondition = null;
			var mainForm = FindForm() as formMain;
			if (mainForm != null)
			{
				try
				{
					searchCondition = MailClient.Storage.Query.TextConversion.QueryTextConverter.StringToQuery(searchTerm, ItemType.Mail, mainForm.GetDefaultCondition(), out var _);
					controlMessages.SetHighlightQuery(searchCondition);
				}
				catch (MailClient.Storage.Query.TextConversion.QueryTextConverter.QueryConversionException)
				{
					controlMessages.SetHighlightQuery(null);
				}
			}
		}

		/// <summary>
		/// Yields every condition of type T in a query tree, going depth-first through BooleanQuery
		/// children. Example: And(Subject s, Or(Body b1, Body b2)) with T as BodyQuery yields b1,
		/// then b2. A matching node is yielded without looking at its children.
		/// </summary>
		private static IEnumerable<T> ExtractQuery<T>(QueryCondition query) where T : QueryCondition
		{
			if (query is T t)
			{
				yield return t;
			}
			else if (query is BooleanQuery bq)
			{
				foreach (var c in bq.Conditions)
				{
					foreach (var t1 in ExtractQuery<T>(c))
					{
						yield return t1;
					}
				}
			}
		}

		/// <summary>
		/// True when the fuzzy query text appears, ignoring case in the current culture, in the
		/// address or name of a sender or a recipient. Senders are checked only if the query type
		/// has a sender bit, and recipients only if it has a recipient bit; a type with neither bit
		/// never matches.
		/// </summary>
		private static bool MatchAddress(FuzzyMailAddressQuery query, ConversationItem conversation)
		{
			if ((query.Type & ConversationEmailTypeFlags.SenderMask) != 0)
			{
				if (conversation.Senders.Any(s =>
				s.Address.Address.Contains(query.DisplayNameOrAddress, StringComparison.CurrentCultureIgnoreCase) ||
				s.Address.Name.Contains(query.DisplayNameOrAddress, StringComparison.CurrentCultureIgnoreCase)
				))
				{
					return true;
				}
			}

			if ((query.Type & ConversationEmailTypeFlags.RecipientMask) != 0)
			{
				if (conversation.Recipients.Any(s =>
				s.Address.Address.Contains(query.DisplayNameOrAddress, StringComparison.CurrentCultureIgnoreCase) ||
				s.Address.Name.Contains(query.DisplayNameOrAddress, StringComparison.CurrentCultureIgnoreCase)
				))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Leaves search mode. The last active mail and conversation from the list's search-time
		/// columns folder are copied into the saved columns folder. Then the saved new-item folder,
		/// columns folder and folder are reapplied, keeping the user's filter.
		/// </summary>
		public void ResetSearch()
		{
			this.searchActive = filterAndFolderHeader.IsMainFormFiltered = false;
			this.searchTerm = string.Empty;
			this.searchCondition = null;

			this.activeFilterFolder = null;
			
			var lastColumn = this.cachedFolderColumns;
			if (lastColumn != null)
			{
				lastColumn.LastActiveMail = controlMessages.FolderColumns?.LastActiveMail;
				lastColumn.LastActiveConversation = controlMessages.FolderColumns?.LastActiveConversation;
			}

			this.controlMessages.SetHighlightQuery(null);
			this.SetFolderNew(this.cachedFolderNew);
			this.SetFolderColumns(this.cachedFolderColumns);
			this.SetFolder(this.cachedProvider, null, true);
		}

		private void OnEventOccurred(object sender, MainViewControlEventArgs e)
		{
			this.EventOccurred?.Invoke(sender, e);
		}

		private void OnSelectedItemsChanged(object sender, EventArgs e)
		{
			this.SelectedItemsChanged?.Invoke(sender, e);
		}

		private void OnFolderChanged(object sender, ViewProviderEventArgs e)
		{
			this.FolderChanged?.Invoke(sender, e);
		}
		#endregion

		#region Special stuff

		/// <summary>
		/// Applies a postponed splitter refresh once layout runs. It then sizes the list header and
		/// the detail header to the main form's common header height.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			if (this.postponeSplitterRefresh)
			{
				this.refreshMailSplitterPosition();
			}
			base.OnLayout(e);

			var form = this.FindForm() as formMain;
			if (form != null)
			{
				this.filterAndFolderHeader.Height = this.controlMessageDetail.HeaderHeight = form.GetCommonHeaderHeight();
			}

			// The inset is applied with layout suspended, and ResumeLayout(false) does not perform
			// the pending layout, so the bounds change starts no further pass here.
			this.SuspendLayout();
			this.controlMessageDetail.Bounds = this.controlMessageDetail.Bounds.Inset(1, 0, 0, 0);
			this.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The menus are fetched once the control has loaded; SetConversations fetches them
			// again after a mode change.
			this.filterAndFolderHeader.FilterContextMenu = this.controlMessages.GetFilterContextMenu();
			this.filterAndFolderHeader.ContextMenuStrip = this.controlMessages.GetColumnHeaderContextMenu();
		}

		protected override void OnDpiChangedAfterParent(EventArgs e)
		{
			base.OnDpiChangedAfterParent(e);
			// Scaling changes with DPI, so the stored splitter position is applied again.
			this.refreshMailSplitterPosition();
		}

		/// <summary>
		/// Zoom shortcuts go to the detail pane first; a key it does not handle falls through to
		/// the base processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			if (keyData.IsZoomIn() && this.controlMessageDetail.ZoomIn())
			{
				return true;
			}

			if (keyData.IsZoomOut() && this.controlMessageDetail.ZoomOut())
			{
				return true;
			}

			if (keyData.IsZoomReset() && this.controlMessageDetail.ZoomReset())
			{
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Applies the stored splitter position, kept in 96-DPI units, to the current layout after
		/// scaling it. With no parent form or a minimized one it only sets postponeSplitterRefresh
		/// for OnLayout. The default is half the height when stacked or half the width side by
		/// side. Example: a stored 400 with a scale of 1.5 gives SplitPosition 600. The counter
		/// around the change keeps splitterMail_SplitterMoved from saving the value back.
		/// </summary>
		private void refreshMailSplitterPosition()
		{
			if (UIUtils.DesignMode)
			{
				return;
			}

			if (this.ParentForm == null || this.ParentForm.WindowState == FormWindowState.Minimized)
			{
				this.postponeSplitterRefresh = true;
				return;
			}
			this.postponeSplitterRefresh = false;

			bool enabled = Program.Settings.MailPanelPositionOptions != MailPanelPosition.Hide;
			
			if (enabled)
			{

				try
				{
					this.settingSplitterPosition++;
					var scale = ScaleUtils.GetScaleFactor(this);
					if (this.panelMessages.Dock == DockStyle.Top)
					{
						splitterMail.MinSize = (int)(this.splitterMinSizeHeight * scale.Width);
						splitterMail.SplitPosition = (int)(Program.Settings.GetMailSplitterPosition(this.Height / 2) * scale.Width);
					}
					else
					{
						splitterMail.MinSize = (int)(this.splitterMinSizeWidth * scale.Width);
						splitterMail.SplitPosition = (int)(Program.Settings.GetMailSplitterPosition(this.Width / 2) * scale.Width);
					}
				}
				finally
				{
					this.settingSplitterPosition--;
				}
			}
		}

		/// <summary>
		/// Sets the header's folder name and count for the cached folder. Physical and category
		/// folders show their own name; other folders show the selected node text in the main
		/// form's folder tree. The first out value receives GetItemsCount's unread count and the
		/// second the total. Example: 12 and 3456 read "(12 / 3,456)" in an en-US culture, and so
		/// do 0 and 3456 as "(0 / 3,456)". When the total is not positive but the list reports an
		/// updated count, only the total is shown; otherwise nothing.
		/// </summary>
		private void setFolderNameAndCount()
		{
			var folder = this.cachedProvider as Folder;
			if (folder != null)
			{
				int total;
				int count;
				this.GetItemsCount(out total, out count);

				if (folder.IsPhysicalOrCategory)
				{
					this.filterAndFolderHeader.FolderName = folder.DisplayName;
				}
				else
				{
					var folderTabPage = UIUtils.FindMainForm(this)?.GetActiveControlFolders();
					this.filterAndFolderHeader.FolderName = folderTabPage != null && folderTabPage.TreeView.SelectedNode != null ? folderTabPage.TreeView.SelectedNode.Text : string.Empty;
				}

				if (total >= 0 && count > 0)
				{
					this.filterAndFolderHeader.FolderCount = $"({total:N0} / {count:N0})";
				}
				else if (this.controlMessages.FolderCountUpdated)
				{
					this.filterAndFolderHeader.FolderCount = $"({count:N0})";
				}
				else 
				{
					this.filterAndFolderHeader.FolderCount = string.Empty;
				}
			}
			else
			{
				this.filterAndFolderHeader.FolderName = this.filterAndFolderHeader.FolderCount = string.Empty;
			}
		}

		/// <summary>
		/// Draws a one-pixel theme line along the splitter's edge: the top edge when stacked, the
		/// left edge side by side.
		/// </summary>
		private void splitterMail_Paint(object sender, PaintEventArgs e)
		{
			Color lineColor = ThemeManager.Instance.GetActiveTheme(this).LightLine;
			if (this.splitterMail.Dock == DockStyle.Top)
			{
				using (Pen pen = new Pen(lineColor))
				{
					e.Graphics.DrawLine(pen, 0, 0, this.splitterMail.Width, 0);
				}
			}
			else if (this.splitterMail.Dock == DockStyle.Left)
			{
				using (Pen pen = new Pen(lineColor))
				{
					e.Graphics.DrawLine(pen, 0, 0, 0, this.splitterMail.Height);
				}
			}
		}

		/// <summary>
		/// Decides, before the new selection is shown, whether the detail pane expands the
		/// conversation by itself. Outside search it always does. In search with a conversation
		/// selected it does so only for an exact address query, a fuzzy address query matching the
		/// conversation's people, or a contains-type subject query found in the subject. Otherwise
		/// SelectedMessageChanged expands just the matching mails. A search with no current
		/// conversation turns automatic expansion off.
		/// </summary>
		private void controlMessages_SelectedMessageChanging(object sender, EventArgs e)
		{
			if (this.activeFilterFolder != null && this.searchCondition != null)
			{
				var conversation = this.controlMessages.CurrentConversation;
				if (conversation != null)
				{
					bool matchAddr = ExtractQuery<MailAddressQuery>(searchCondition).Any() ||
					ExtractQuery<FuzzyMailAddressQuery>(searchCondition).Any(q => MatchAddress(q, conversation));
					bool matchSubject = ExtractQuery<SubjectQuery>(searchCondition).Any(
						q => (q.Match == QueryMatchType.Contains || q.Match == QueryMatchType.ContainsIgnoreCase) && conversation.Subject.Contains(q.Value));

					this.controlMessageDetail.ExpandAutomatically = matchAddr || matchSubject;
				}
				else
				{
					this.controlMessageDetail.ExpandAutomatically = false;
				}
			}
			else
			{
				this.controlMessageDetail.ExpandAutomatically = true;
			}
		}
		private void controlMessages_SelectedItemsRefreshed(object sender, EventArgs e)
		{
			this.OnEventOccurred(this, new MainViewControlEventArgs("SelectedItemsRefreshed"));
			this.SelectedItemsRefreshed?.Invoke(this, e);
		}
		/// <summary>
		/// Applies the saved zoom, raises the selection events, then handles search results. This
		/// runs when the list shows the search provider and the search text parsed. If the search
		/// was not yet applied or the detail pane shows something else, it expands the mails
		/// matching both the conversation id and the search, then scrolls to the newest received.
		/// That needs automatic expansion off; a lone message is expanded and scrolled to instead.
		/// Body terms are highlighted afterwards.
		/// </summary>
		private void controlMessages_SelectedMessageChanged(object sender, EventArgs e)
		{
			this.controlMessageDetail.Zoom = Program.Settings.EmailViewZoomFactor;

			this.OnEventOccurred(this, new MainViewControlEventArgs("SelectedItemsChanged"));
			this.OnSelectedItemsChanged(this, EventArgs.Empty);
			if (this.controlMessages.Folder == this.activeFilterFolder && this.activeFilterFolder != null && this.searchCondition != null)
			{
				if (!this.searchAppliedToMessageDetail ||
					(!object.Equals(this.controlMessages.CurrentConversation, this.controlMessageDetail.CurrentConversation) &&
					!object.Equals(this.controlMessages.CurrentMessage, this.controlMessageDetail.CurrentMail)))
				{
					var conversation = this.controlMessages.CurrentConversation;
					if (conversation != null
						&& conversation.Folder != null
						&& conversation.Folder.Account.IsSet()
						&& conversation.Folder.Account.FolderCache != null)
					{
						if (!this.controlMessageDetail.ExpandAutomatically)
						{
							// Matching mails come from the account's all-items folder, so the
							// conversation is searched across every folder.
							var query = BooleanQuery.MatchAll(new ConversationIdQuery(this.controlMessages.CurrentConversation.ConversationId), this.searchCondition);
							var mails = conversation.Folder.Account.FolderCache.AllItemFolder.CreateFilteredFolder(query, false).MailItems.ToList();
							this.controlMessageDetail.ExpandMails(mails);

							this.controlMessageDetail.ScrollToMail(mails.OrderBy(m => m.ReceivedDate).LastOrDefault());
						}
					}
					else if (this.controlMessages.CurrentMessage != null)
					{
						this.controlMessageDetail.ExpandMails([this.controlMessages.CurrentMessage]);
						this.controlMessageDetail.ScrollToMail(this.controlMessages.CurrentMessage);
					}
				}
				this.searchAppliedToMessageDetail = true;

				var bodyHighlight = ExtractQuery<MailClient.Storage.Mail.Query.BodyQuery>(this.searchCondition).ToArray();
				if (bodyHighlight != null && bodyHighlight.Length > 0)
				{
					// All body values are highlighted; the second argument is true only when the
					// first body query uses Contains.
					this.controlMessageDetail.HighlightText(bodyHighlight.Select(bq => bq.Value), bodyHighlight[0].Match == QueryMatchType.Contains);
				}
			}
			else
			{
				// Leaving the search provider resets the flag, so returning to it applies the
				// search again.
				this.searchAppliedToMessageDetail = false;
			}
			this.RefreshCurrentContact();
		}

		/// <summary>
		/// Picks the contact to announce for the selection. In conversation mode that is the newest
		/// received mail of the current conversation (sorted descending, limit 1); otherwise it is
		/// the current message. For Sent, Outbox or Drafts folders, or mail flagged MailboxCopied,
		/// the contact is the first To recipient; otherwise it is the sender, if it has an address.
		/// Nothing is raised when no contact is found.
		/// </summary>
		private void RefreshCurrentContact()
		{
			MailItem currentMailInView = null;
			MailAddress contactToShow = null;
			if (!this.controlMessages.UseConversations)
			{
				currentMailInView = this.controlMessages.CurrentMessage;
			}
			else if (this.controlMessages.CurrentConversation != null && this.controlMessages.CurrentConversation.Folder != null)
				currentMailInView = this.controlMessages.CurrentConversation.Folder
					.CreateFilteredFolder(new MailClient.Storage.Mail.Query.ConversationIdQuery(this.controlMessages.CurrentConversation.ConversationId), false)
					.MailItems
					.OrderByAndLimit(new OrderModifier(MailClient.Storage.Mail.Query.MailSort.ReceivedDate.ReverseDirection()), 1)
					.FirstOrDefault();

			if (currentMailInView != null)
			{
				var type = currentMailInView.Folder == null ? SpecialFolderType.NotSpecial : currentMailInView.Folder.SpecialType;
				if (type == SpecialFolderType.Sent || type == SpecialFolderType.Outbox || type == SpecialFolderType.Drafts ||
					(currentMailInView.Flags & MailFlags.MailboxCopied) > 0)
				{
					if (currentMailInView.Envelope.To.Count > 0)
					{
						contactToShow = currentMailInView.Envelope.To[0];
					}
				}
				else
				{
					if (currentMailInView.Envelope.From.Address != null)
					{
						contactToShow = currentMailInView.Envelope.From;
					}
				}

				if (contactToShow != null)
				{
					this.OnEventOccurred(this, new MainViewControlEventArgs(ControlMainViewMail.Event_ContactChange, contactToShow));
				}
			}
		}

		/// <summary>
		/// Persists user drags only: moves made while the counter is above zero and moves of a
		/// hidden splitter are ignored. The position is stored in 96-DPI units, so 600 at 144 DPI
		/// becomes 400, and the control and its children are then repainted.
		/// </summary>
		private void splitterMail_SplitterMoved(object sender, SplitterEventArgs e)
		{
			if (this.settingSplitterPosition > 0)
			{
				return;
			}

			if (this.splitterMail.Visible)
			{
				var position = this.splitterMail.SplitPosition;

				Program.Settings.SetMailSplitterPosition(position * 96 / this.splitterMail.GetDeviceDpi());
				this.Invalidate(true);
			}
		}

		/// <summary>
		/// A different mail in the detail pane means the search expansion must be applied again on
		/// the next selection change.
		/// </summary>
		private void ControlMessageDetail1_CurrentMailChanged(object sender, EventArgs e)
		{
			searchAppliedToMessageDetail = false;
		}
		
		private void ControlMessageDetail1_SharingInvitationAccepted(object sender, Storage.Application.FolderEventArgs e)
		{
		}

		private void controlMessageDetail1_ContactAddressClicked(object sender, ControlMessageDetail.ControlMessageDetail.ContactAddressClickedEventArgs e)
		{
			this.OnEventOccurred(this, new MainViewControlEventArgs(ControlMainViewMail.Event_ContactChange, e.MailAddress));
		}

		/// <summary>
		/// The zoom is saved to settings and applied again on every selection change.
		/// </summary>
		private void controlMessageDetail_ZoomChanged(object sender, EventArgs e)
		{
			Program.Settings.EmailViewZoomFactor = this.controlMessageDetail.Zoom;
		}
		/// <summary>
		/// Forwards the count change to the host, then refreshes the header's folder count.
		/// </summary>
		private void controlMessages_ItemsCountChanged(object sender, ItemsCountChangedEventArgs e)
		{
			if (this.ItemsCountChanged != null)
			{
				this.ItemsCountChanged(sender, e);
			}
			this.setFolderNameAndCount();
		}

		private void ControlMessages_FolderChanged(object sender, ViewProviderEventArgs e)
		{
			OnFolderChanged(sender, e);
		}

		public void SetViewModifiers(Storage.ViewModifiers viewModifiers)
		{
			this.controlMessages.SetViewModifiers(viewModifiers);
		}

		/// <summary>
		/// This view supplies no sub-view query.
		/// </summary>
		public QueryCondition SubViewQuery
		{
			get { return null; }
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Creates the child controls and applies their resources. The ZoomChanged,
		/// ItemsCountChanged and panel Paint handlers are wired here; the constructor adds the rest
		/// of the wiring afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlMainViewMail));
			this.stripButton_Classification_All = new ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Primary = new ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Promotions = new ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Social = new ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Updates = new ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Forums = new ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Others = new ControlToolStripUnderlinedClassificationButton();
			this.controlMessageDetail = new ControlMailDetail();
			this.splitterMail = new SlimSplitter();
			this.panelMessages = new AutomationViewPanel();
			this.controlMessages = new controlMessagesContainer();
			this.filterAndFolderHeader = new ControlFilterAndFolderHeader();
			this.panelMessages.SuspendLayout();
			this.filterAndFolderHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// stripButton_Classification_All
			// 
			this.stripButton_Classification_All.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_All, "stripButton_Classification_All");
			this.stripButton_Classification_All.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_All.Name = "stripButton_Classification_All";
			this.stripButton_Classification_All.PreviewMode = false;
			this.stripButton_Classification_All.Style = ButtonDisplayStyle.Text;
			// 
			// stripButton_Classification_Primary
			// 
			this.stripButton_Classification_Primary.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_Primary, "stripButton_Classification_Primary");
			this.stripButton_Classification_Primary.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_Primary.Name = "stripButton_Classification_Primary";
			this.stripButton_Classification_Primary.PreviewMode = false;
			this.stripButton_Classification_Primary.Style = ButtonDisplayStyle.Text;
			// 
			// stripButton_Classification_Promotions
			// 
			this.stripButton_Classification_Promotions.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_Promotions, "stripButton_Classification_Promotions");
			this.stripButton_Classification_Promotions.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_Promotions.Name = "stripButton_Classification_Promotions";
			this.stripButton_Classification_Promotions.PreviewMode = false;
			this.stripButton_Classification_Promotions.Style = ButtonDisplayStyle.Text;
			// 
			// stripButton_Classification_Social
			// 
			this.stripButton_Classification_Social.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_Social, "stripButton_Classification_Social");
			this.stripButton_Classification_Social.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_Social.Name = "stripButton_Classification_Social";
			this.stripButton_Classification_Social.PreviewMode = false;
			this.stripButton_Classification_Social.Style = ButtonDisplayStyle.Text;
			// 
			// stripButton_Classification_Updates
			// 
			this.stripButton_Classification_Updates.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_Updates, "stripButton_Classification_Updates");
			this.stripButton_Classification_Updates.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_Updates.Name = "stripButton_Classification_Updates";
			this.stripButton_Classification_Updates.PreviewMode = false;
			this.stripButton_Classification_Updates.Style = ButtonDisplayStyle.Text;
			// 
			// stripButton_Classification_Forums
			// 
			this.stripButton_Classification_Forums.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_Forums, "stripButton_Classification_Forums");
			this.stripButton_Classification_Forums.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_Forums.Name = "stripButton_Classification_Forums";
			this.stripButton_Classification_Forums.PreviewMode = false;
			this.stripButton_Classification_Forums.Style = ButtonDisplayStyle.Text;
			// 
			// stripButton_Classification_Others
			// 
			this.stripButton_Classification_Others.AllowRoundedCorners = false;
			resources.ApplyResources(this.stripButton_Classification_Others, "stripButton_Classification_Others");
			this.stripButton_Classification_Others.FocusRingPadding = new Padding(0, 0, 0, 8);
			this.stripButton_Classification_Others.Name = "stripButton_Classification_Others";
			this.stripButton_Classification_Others.PreviewMode = false;
			this.stripButton_Classification_Others.Style = ButtonDisplayStyle.Text;
			// 
			// controlMessageDetail
			// 
			this.controlMessageDetail.AutoMarkAsRead = true;
			resources.ApplyResources(this.controlMessageDetail, "controlMessageDetail");
			this.controlMessageDetail.ExpandUnread = false;
			this.controlMessageDetail.HeaderRightPadding = 12;
			this.controlMessageDetail.IsSeparateWindow = false;
			this.controlMessageDetail.LeftPadding = 16;
			this.controlMessageDetail.Name = "controlMessageDetail";
			this.controlMessageDetail.ShowHeader = false;
			this.controlMessageDetail.ShowInAutomationControlView = false;
			this.controlMessageDetail.ZoomChanged += this.controlMessageDetail_ZoomChanged;
			// 
			// splitterMail
			// 
			resources.ApplyResources(this.splitterMail, "splitterMail");
			this.splitterMail.Name = "splitterMail";
			this.splitterMail.TabStop = false;
			// 
			// panelMessages
			// 
			this.panelMessages.Controls.Add(this.controlMessages);
			this.panelMessages.Controls.Add(this.filterAndFolderHeader);
			resources.ApplyResources(this.panelMessages, "panelMessages");
			this.panelMessages.Name = "panelMessages";
			this.panelMessages.Paint += this.tableLayoutMessages_Paint;
			// 
			// controlMessages
			// 
			this.controlMessages.AllowDrop = true;
			this.controlMessages.AllowFlagUndo = false;
			this.controlMessages.BoundMessageDetail = this.controlMessageDetail;
			resources.ApplyResources(this.controlMessages, "controlMessages");
			this.controlMessages.ForceMailView = false;
			this.controlMessages.HandleShortcuts = false;
			this.controlMessages.Name = "controlMessages";
			this.controlMessages.ShowInAutomationControlView = false;
			this.controlMessages.ItemsCountChanged += this.controlMessages_ItemsCountChanged;
			// 
			// filterAndFolderHeader
			// 
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_All);
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_Primary);
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_Promotions);
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_Social);
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_Updates);
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_Forums);
			this.filterAndFolderHeader.Controls.Add(this.stripButton_Classification_Others);
			resources.ApplyResources(this.filterAndFolderHeader, "filterAndFolderHeader");
			this.filterAndFolderHeader.Name = "filterAndFolderHeader";
			// 
			// ControlMainViewMail
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.splitterMail);
			this.Controls.Add(this.controlMessageDetail);
			this.Controls.Add(this.panelMessages);
			this.Name = "ControlMainViewMail";
			this.panelMessages.ResumeLayout(false);
			this.filterAndFolderHeader.ResumeLayout(false);
			this.filterAndFolderHeader.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
