/*
 * Hosts the attachment settings page, which has two grids: one lists per-extension default actions
 * (open or save) that can be changed through a combo or removed, and one lists configured cloud
 * storage providers with buttons to add, remove or mark a default. LoadSettings fills both lists,
 * and OnLoad builds the grid columns, sizes the buttons, binds images and subscribes to the
 * manager's provider collection. SaveSettingsInternal writes the edited attachment actions back
 * through AttachmentDefaultActions. Cloud storage changes go straight to
 * Program.CloudStorageManager, and ReloadCloudStorageProviders rebuilds the provider rows and the
 * Add drop-down from it. The subscription made in OnLoad is removed in OnHandleDestroyed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Authentication;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Forms;
using MailClient.Protocols.CloudStorage;
using MailClient.Protocols.CloudStorage.GoogleDrive;
using MailClient.Protocols.CloudStorage.ZaltaVex;
using MailClient.Protocols.CloudStorage.DropBox;
using MailClient.Protocols.CloudStorage.LeitzCloud;
using MailClient.Protocols.CloudStorage.NextCloud;
using MailClient.Protocols.CloudStorage.OneDrive;
using MailClient.Protocols.CloudStorage.OwnCloud;
using MailClient.Protocols.CloudStorage.VBoxxCloud;
using MailClient.Protocols.ZaltaVex.Settings;
using MailClient.Resources.UI;
using MailClient.UI.Forms;
using MailClient.Utils;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.SettingsControls;

using Forms = MailClient.Resources.UI.Forms;

public partial class ControlSettingsAttachments : ControlSettingsBase
{
    /// <summary>
    /// The last column of the attachments grid; it is kept here so setImages can bind the cross
    /// image to it after each rebuild of the columns.
    /// </summary>
    private DataGridColumn removeColumn;
    /// <summary>
    /// One row per extension in the attachments grid; SaveSettingsInternal writes whatever rows
    /// remain back as the default actions.
    /// </summary>
    private readonly BindableList<UIAttachment> attachmentActions = new();
    /// <summary>
    /// The choices shown in the action combo's detail grid.
    /// </summary>
    private readonly BindableList<UIAttachmentAction> uiAttachmentActions = new();
    /// <summary>
    /// Row wrappers for the provider grid; each may own a composed badge bitmap, so they are
    /// disposed before the list is cleared.
    /// </summary>
    private readonly BindableList<UICloudStorageProvider> cloudStorageProviders = new();

    #region Forms

    public ControlSettingsAttachments()
    {
        InitializeComponent();
    }

    #endregion

    #region Inherited Methods

    /// <summary>
    /// Only Open and Save are offered in the combo, although UIAttachmentAction can also display
    /// None for an action loaded with that type.
    /// </summary>
    public override void LoadSettings()
    {
        uiAttachmentActions.Add(new UIAttachmentAction(AttachmentDefaultActions.AttachmentActionType.Open));
        uiAttachmentActions.Add(new UIAttachmentAction(AttachmentDefaultActions.AttachmentActionType.Save));

        // Each stored action is wrapped so the grid can edit it through
        // UIAttachment.UIAttachmentAction.
        foreach (AttachmentDefaultActions.AttachmentAction attach in AttachmentDefaultActions.GetAttachmentActions())
        {
            attachmentActions.Add(new UIAttachment(attach));
        }

        dataGrid_Confirmations_Attachments.SetDataSource(attachmentActions);
        ReloadCloudStorageProviders();
    }

    /// <summary>
    /// Collects DefaultAction from every remaining row; because the UIAttachment setter writes the
    /// chosen type into that action, combo edits are included without further copying.
    /// </summary>
    public override void SaveSettingsInternal()
    {
        var defActions = new List<AttachmentDefaultActions.AttachmentAction>();
        foreach (UIAttachment action in attachmentActions)
        {
            defActions.Add(action.DefaultAction);
        }

        AttachmentDefaultActions.SetAttachmentActions(defActions);
    }

    /// <summary>
    /// Rebuilding the columns creates a new remove column, so callers that also need the cross
    /// image must call setImages afterwards.
    /// </summary>
    public override void Reload()
    {
        defineConfirmationsDataGridColumns();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Skipped in the designer, so neither the columns nor the subscription to
        // Program.CloudStorageManager exist there.
        if (!UIUtils.DesignMode)
        {
            BorderlessForm.EqualizeButtonWidths(new ControlButton[] { controlButton_Add, controlButton_Remove, controlButton_SetDefault });

            defineConfirmationsDataGridColumns();
            SetCloudStorageProvidersColumns();

            setImages();

            // Keeps the provider grid and the Add drop-down in step with changes made elsewhere;
            // it is removed again in OnHandleDestroyed.
            Program.CloudStorageManager.CloudStorageProvidersConfigurations.CollectionChanged += CloudStorageProvidersConfigurations_CollectionChanged;
        }
    }

    /// <summary>
    /// Columns and the cross image are rebuilt for the new scale, and each cached badge icon is
    /// disposed so the next Icon read composes it at the new size.
    /// </summary>
    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
        base.ScaleControl(factor, specified);

        defineConfirmationsDataGridColumns();
        setImages();
        foreach (var provider in cloudStorageProviders)
        {
            provider.ClearIcon();
        }
    }

    protected override void OnBackColorChanged(EventArgs e)
    {
        base.OnBackColorChanged(e);

        // Reload runs first because it replaces removeColumn; setImages then binds the image
        // suited to the new background to the new column.
        Reload();
        setImages();
    }

    #endregion

    #region ImageResources

    /// <summary>
    /// Picks a cross image for the 16 px size scaled to this control, choosing the dark variant
    /// when the background is dark.
    /// </summary>
    private void setImages()
    {
        // Images only for 16x16 px for now
        Size imageSize = ScaleUtils.Scale(this, new Size(16, 16));
        bool isDark = this.BackColor.IsDarkColor();

        Image? crossImage = ImageResources.Cross.GetSuitableImageForSize(imageSize, isDark);

        // Before the columns are first defined, removeColumn is null and nothing is bound.
        removeColumn?.SetBindingImage(crossImage);
    }

    #endregion

    #region Control attachments

    /// <summary>
    /// Builds the three columns between BeginUpdate and EndUpdate, clearing any earlier set so
    /// repeated calls never duplicate columns.
    /// </summary>
    private void defineConfirmationsDataGridColumns()
    {
        dataGrid_Confirmations_Attachments.BeginUpdate();

        dataGrid_Confirmations_Attachments.Columns.Clear();
        var column = new DataGridColumn(Forms.AttachmentExtension, 70) { AllowSelection = false, Binding = "DefaultAction.Extension" };
        dataGrid_Confirmations_Attachments.Columns.Add(column);

        // The name "action" is what NeedMasterDetailDataSource matches to supply the combo's
        // choices.
        column = new DataGridColumn("action", Forms.DefaultAction, 50);

        var combocolumns = new List<DataGridColumn>();
        var cm0 = new DataGridColumn("action", 200) { Binding = "DisplayAs" };
        combocolumns.Add(cm0);

        column.EditMode = EditModeType.Combo;
        column.Binding = "UIAttachmentAction";
        column.DisplayMode = DataGridColumn.DisplayModeType.MasterDetail;
        // The cell is bound to the row's UIAttachmentAction object and shows its DisplayAs text,
        // while the drop-down grid lists the DisplayAs of each choice.
        column.SetMasterDetailMode(combocolumns, "", "UIAttachmentAction.DisplayAs");
        column.MasterDetailMinimumComboWidth = 80;
        dataGrid_Confirmations_Attachments.Columns.Add(column);

        // The fixed 24 px remove column always ends up last, which CellClicked relies on.
        column = new DataGridColumn("", 24) { UseFixedWidth = true, ContentVerticalAlign = VerticalAlignment.Center };
        removeColumn = column;
        dataGrid_Confirmations_Attachments.Columns.Add(column);

        dataGrid_Confirmations_Attachments.EndUpdate();
    }

    /// <summary>
    /// With the extension, action and remove columns, the last index is 2, so only clicks on the
    /// cross column remove a row.
    /// </summary>
    private void dataGrid_Confirmations_Attachments_CellClicked(object? sender, DataGridCellClickedEventArgs e)
    {
        if (e.Column!.Index == dataGrid_Confirmations_Attachments.Columns.Count - 1)
        {
            // Guards against header rows or stale indices, for example a row index of -1, before
            // removing from the bound list.
            if (e.RowIndex >= 0 && e.RowIndex < attachmentActions.Count)
            {
                attachmentActions.RemoveAt(e.RowIndex);
            }
        }
    }

    /// <summary>
    /// Called when the combo opens; only the column named "action" gets the list of choices.
    /// </summary>
    private void dataGrid_Confirmations_Attachments_NeedMasterDetailDataSource(object? sender, DataGridNeedMasterDetailDataSourceEventArgs e)
    {
        if (e.Column.Name == "action")
        {
            e.MasterDetailDataGrid.SetDataSource(uiAttachmentActions);
        }
    }

    #endregion

    #region Cloud Storage

    /// <summary>
    /// Any change to the configured providers, from this page or elsewhere, rebuilds the rows and
    /// the Add menu.
    /// </summary>
    private void CloudStorageProvidersConfigurations_CollectionChanged(object? sender,
        NotifyCollectionChangedEventArgs<ICloudStorageAccountConfiguration> e)
    {
        ReloadCloudStorageProviders();
    }

    /// <summary>
    /// Rebuilds the provider rows from the manager, then works out which detected providers are not
    /// yet configured and fills the Add drop-down with one item for each.
    /// </summary>
    private void ReloadCloudStorageProviders()
    {
        // We need to proper dispose all items
        foreach (UICloudStorageProvider cloudStorageProvider in cloudStorageProviders)
        {
            cloudStorageProvider.Dispose();
        }

        // Disposal above must come before Clear, as after it the wrappers and their cached bitmaps
        // are no longer reachable from here.
        cloudStorageProviders.Clear();

        foreach (var cloudStorageProvidersConfiguration in Program.CloudStorageManager.CloudStorageProvidersConfigurations)
        {
            cloudStorageProviders.Add(new UICloudStorageProvider(cloudStorageProvidersConfiguration, this));
        }

        dataGrid_CloudStorage_Providers.SetDataSource(cloudStorageProviders);
        dataGrid_CloudStorage_Providers.SelectFirst();

        // Starts from the defaults the manager detects, to which entries built from mail accounts
        // are added below.
        List<ICloudStorageAccountConfiguration> availableCloudStorageProviders =
            Program.CloudStorageManager.FindDefaultConfigurations().ToList();
        var configuredProviders = Program.CloudStorageManager.CloudStorageProvidersConfigurations.ToList();

        // ZaltaVex file sync accounts
        foreach (var account in Program.AccountManager.AllAccounts.OfType<ZaltaVexSettingsAccount>())
        {
            // Accounts without a client credential are skipped, so they never appear in the Add
            // menu.
            ClientCredential? clientCredential = account.Credentials?.GetClientCredential();
            var configuration = (ZaltaVexSettingsAccountConfiguration)account.Configuration;

            if (clientCredential != null)
            {
                // Only the host of the account's server is kept; path and port are dropped and the
                // scheme is always https.
                Uri serverWithoutPath = new(configuration.Server);

                var accountConfiguration = new ZaltaVexAccountConfiguration()
                {
                    ServerHost = $"https://{serverWithoutPath.Host}",
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    Credentials = new CredentialsConfiguration(SecretType.Password, clientCredential.AuthenticationIdWithDomain, Sensitive.From(clientCredential.Password), true)
                };

                // Each reload creates a new ConfigurationUID, so this check and the one below
                // depend on how the configuration type defines equality.
                if (!availableCloudStorageProviders.Contains(accountConfiguration))
                {
                    availableCloudStorageProviders.Add(accountConfiguration);
                }
            }
        }

        // Cleared on every reload; if nothing is left to add, the drop-down stays empty and
        // DropDownOpening opens the custom dialog instead.
        controlButton_Add.DropDownItems.Clear();
        var possibleStorageProviders = new List<ICloudStorageAccountConfiguration>();
        // Removes providers already configured, so each detected provider is offered at most once.
        foreach (var availableCloudStorageProvider in availableCloudStorageProviders)
        {
            if (!configuredProviders.Contains(availableCloudStorageProvider))
            {
                possibleStorageProviders.Add(availableCloudStorageProvider);
            }
        }

        if (possibleStorageProviders.Any())
        {
            foreach (var configuration in possibleStorageProviders)
            {
                // ZaltaVex entries already carry credentials from the mail account. Every other
                // detected provider has to ask for credentials when it is added.
                if (configuration is not ZaltaVexAccountConfiguration)
                {
                    configuration.AcquireCredentialsOnProviderAdd = true;
                }

                // The menu text is the account name and root path, with the server host added for
                // OwnCloud and the user name for ZaltaVex entries.
                string message = $"{configuration.AccountName} - {configuration.ProviderRootPath}";
                if (configuration is OwnCloudAccountConfiguration ownCloudAccountConfiguration)
                {
                    message += $" ({ownCloudAccountConfiguration.ServerHost})";
                }

                if (configuration is ZaltaVexAccountConfiguration zaltaVexAccountConfiguration)
                {
                    message += $" ({zaltaVexAccountConfiguration.Credentials.Username})";
                    // The password is taken from the first ZaltaVexSettingsAccount whose user name
                    // matches; SetPassword returns the credentials that are stored back.
                    var account = Program.AccountManager.AllAccounts
                        .OfType<ZaltaVexSettingsAccount>()
                        .FirstOrDefault(i => i.Credentials.UserName == zaltaVexAccountConfiguration.Credentials.Username);

                    if (account != null)
                    {
                        zaltaVexAccountConfiguration.Credentials = zaltaVexAccountConfiguration.Credentials.SetPassword(account.Credentials.Password);
                    }
                }

                var menuItem = new ToolStripMenuItemEx(message);
                // The lambda captures the loop variable, which C# creates anew for each iteration,
                // so each item adds its own configuration.
                menuItem.Click += (sender, e) =>
                {
                    Program.CloudStorageManager.CloudStorageProvidersConfigurations.Add(configuration);
                    var parentForm = FindForm();
                    if (parentForm != null)
                    {
                        CommonUIUtils.Restore(parentForm);
                    }

                    ReloadCloudStorageProviders();
                };
                controlButton_Add.DropDownItems.Add(menuItem);
            }

            if (possibleStorageProviders.Any())
            {
                controlButton_Add.DropDownItems.Add(new ToolStripSeparator());
            }

            // The custom entry is appended only when there are detected providers; otherwise
            // DropDownOpening calls its handler directly.
            controlButton_Add.DropDownItems.Add(menuItem_Add_Custom);
        }
        // Forces the button to re-measure and repaint after its items were replaced.
        controlButton_Add.PerformLayout();
        controlButton_Add.Invalidate();
    }

    private void SetCloudStorageProvidersColumns()
    {
        dataGrid_CloudStorage_Providers.BeginUpdate();

        dataGrid_CloudStorage_Providers.Columns.Clear();
        // The column name "Icon" is what CellNeedImage matches; it shows images rather than text.
        var column = new DataGridColumn("Icon", string.Empty, 45) { UseBindingImages = true, HorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center };
        dataGrid_CloudStorage_Providers.Columns.Add(column);

        column = new DataGridColumn(Forms.SettingsAttachmentCloudStorageProvidersProviderName, 250) { Binding = "Name" };
        dataGrid_CloudStorage_Providers.Columns.Add(column);

        column = new DataGridColumn(Forms.SettingsAttachmentCloudStorageProvidersLocalPath, 200) { Binding = "LocalPath" };
        dataGrid_CloudStorage_Providers.Columns.Add(column);

        dataGrid_CloudStorage_Providers.EndUpdate();
    }

    /// <summary>
    /// Supplies the wrapper's Icon, which may be a cached badge bitmap or null for an unknown
    /// provider type.
    /// </summary>
    private void dataGrid_CloudStorage_Providers_CellNeedImage(object? sender, DataGridCellNeedValueEventArgs e)
    {
        if (e.Column?.Name == "Icon")
        {
            e.Value = ((UICloudStorageProvider)e.BoundObject!).Icon;
        }
    }

    /// <summary>
    /// Only a column named PrivacyPolicy receives text, and only when the provider has a policy
    /// link; otherwise the value is left unset.
    /// </summary>
    private void dataGrid_CloudStorage_Providers_CellNeedText(object? sender, DataGridCellNeedValueEventArgs e)
    {
        if (e.Column?.Name == "PrivacyPolicy")
        {
            if (((UICloudStorageProvider)e.BoundObject!).PrivacyPolicyLink != null)
            {
                e.Value = "Policy";
            }
        }
    }

    /// <summary>
    /// Opens the provider's privacy policy link when a cell in a column named PrivacyPolicy is
    /// clicked and a link exists.
    /// </summary>
    private void dataGrid_CloudStorage_Providers_CellClicked(object? sender, DataGridCellClickedEventArgs e)
    {
        if (e.Column?.Name == "PrivacyPolicy")
        {
            var uiCloudStorageProvider = (UICloudStorageProvider)e.BoundObject!;

            if (uiCloudStorageProvider.PrivacyPolicyLink != null)
            {
                UIUtils.OpenUrl(uiCloudStorageProvider.PrivacyPolicyLink);
            }
        }
    }

    /// <summary>
    /// With no detected providers the drop-down has no items, so opening it goes straight to the
    /// custom provider dialog.
    /// </summary>
    private void controlButton_Add_DropDownOpening(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        if (this.controlButton_Add.DropDownItems.Count == 0)
        {
            this.menuItem_Add_Custom_Click(sender, e);
        }
    }

    /// <summary>
    /// Shows the add dialog and, on OK, builds a configuration whose type is chosen by the combo's
    /// selected index.
    /// </summary>
    private void menuItem_Add_Custom_Click(object? sender, EventArgs e)
    {
        using var frm = new FormAddCloudStorageProvider();
        if (frm.ShowDialog() == DialogResult.OK)
        {
            // The indices 0 to 7 must follow the order of entries in the dialog's combo; only
            // NextCloud, OwnCloud and ZaltaVex take a server host.
            ICloudStorageAccountConfiguration? newProvider = frm.comboBoxProvider.SelectedIndex switch
            {
                0 => new DropboxAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text
                },
                1 => new GoogleDriveAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text
                },
                2 => new NextCloudAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text,
                    ServerHost = frm.textServerHost.Text
                },
                3 => new OneDriveAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text
                },
                4 => new OwnCloudAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text,
                    ServerHost = frm.textServerHost.Text
                },
                5 => new ZaltaVexAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text,
                    ServerHost = frm.textServerHost.Text
                },
                6 => new LeitzCloudAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text
                },
                7 => new VboxxCloudAccountConfiguration()
                {
                    ConfigurationUID = Guid.NewGuid().ToString(),
                    ProviderRootPath = frm.textLocalPath.Text
                },
                _ => null
            };

            // An index outside 0 to 7 yields null, and nothing is added.
            if (newProvider == null)
            {
                return;
            }

            newProvider.AcquireCredentialsOnProviderAdd = true;

            // A blank root path is always added; otherwise the configuration is added only if no
            // equal one is already configured.
            if (string.IsNullOrWhiteSpace(newProvider.ProviderRootPath) ||
                !Program.CloudStorageManager.CloudStorageProvidersConfigurations.ToList().Contains(newProvider))
            {
                Program.CloudStorageManager.CloudStorageProvidersConfigurations.Add(newProvider);

                var parentForm = FindForm();
                if (parentForm != null)
                {
                    CommonUIUtils.Restore(parentForm);
                }

                ReloadCloudStorageProviders();
            }
        }
    }

    /// <summary>
    /// Removes every selected provider after a Yes in the confirmation box, then rebuilds the rows.
    /// </summary>
    private void controlButton_Remove_Click(object? sender, EventArgs e)
    {
        if (!dataGrid_CloudStorage_Providers.SelectedItems.Any())
        {
            return;
        }

        if (MessageBox.Show(this, Controls_base.RemoveSettingsItemsDescription,
                Controls_base.RemoveSettingsItemsTItle,
                MessageBoxButtons.YesNo) != DialogResult.Yes)
        {
            return;
        }

        // The selection is copied to a list first, so the loop is not enumerating the grid's
        // selection while the collection it shows is changed.
        foreach (UICloudStorageProvider uiProvider in dataGrid_CloudStorage_Providers.SelectedItems
                     .Cast<UICloudStorageProvider>().ToList())
        {
            Program.CloudStorageManager.CloudStorageProvidersConfigurations.Remove(uiProvider.Configuration);
        }

        ReloadCloudStorageProviders();
    }

    /// <summary>
    /// Makes the first selected provider the default and clears cached icons so the badge is drawn
    /// on the new default at the next repaint.
    /// </summary>
    private void controlButton_SetDefault_Click(object? sender, EventArgs e)
    {
        UICloudStorageProvider? provider =
            dataGrid_CloudStorage_Providers.SelectedItems.OfType<UICloudStorageProvider>().FirstOrDefault();

        if (provider != null)
        {
            Program.CloudStorageManager.DefaultConfiguration = provider.Configuration;

            foreach (UICloudStorageProvider cloudStorageProvider in cloudStorageProviders)
            {
                cloudStorageProvider.ClearIcon();
            }

            // The selected row is now the default, which is the state in which
            // SelectedIndicesChanged would also disable the button.
            controlButton_SetDefault.Enabled = false;
            dataGrid_CloudStorage_Providers.Invalidate();
        }
    }

    private void dataGrid_CloudStorage_Providers_SelectedIndicesChanged(object? sender, EventArgs e)
    {
        UICloudStorageProvider? provider =
            dataGrid_CloudStorage_Providers.SelectedItems.OfType<UICloudStorageProvider>().FirstOrDefault();

        // Enabled only when a provider is selected and its ConfigurationUID differs from the
        // default's; with no default set, any selection enables it.
        controlButton_SetDefault.Enabled = provider != null &&
                                           provider.Configuration.ConfigurationUID !=
                                           Program.CloudStorageManager.DefaultConfiguration?.ConfigurationUID;
    }

    #endregion

    #region Clean up

    /// <summary>
    /// Unsubscribes from the manager's collection, which otherwise would keep calling into this
    /// control after its handle is gone.
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
        Program.CloudStorageManager.CloudStorageProvidersConfigurations.CollectionChanged -= CloudStorageProvidersConfigurations_CollectionChanged;
        base.OnHandleDestroyed(e);
    }

    #endregion

    /// <summary>
    /// Pairs a stored default action with the combo value shown for it.
    /// </summary>
    private class UIAttachment
    {
        private AttachmentDefaultActions.AttachmentAction defaultAction;
        private UIAttachmentAction uiAction;

        public AttachmentDefaultActions.AttachmentAction DefaultAction => defaultAction;

        public UIAttachmentAction UIAttachmentAction
        {
            get => uiAction;
            set
            {
                uiAction = value;
                // Setting the combo value also writes its type into the held action, so the action
                // collected by SaveSettingsInternal carries the user's choice.
                defaultAction.Action = uiAction.Action;
            }
        }

        public UIAttachment(AttachmentDefaultActions.AttachmentAction action)
        {
            defaultAction = action;
            uiAction = new UIAttachmentAction(action.Action);
        }
    }

    /// <summary>
    /// A combo choice for one action type, with a display text from the resources; an unknown type
    /// displays an empty string.
    /// </summary>
    private class UIAttachmentAction
    {
        private readonly AttachmentDefaultActions.AttachmentActionType action;

        public AttachmentDefaultActions.AttachmentActionType Action => action;

        public string DisplayAs
        {
            get
            {
                return action switch
                {
                    AttachmentDefaultActions.AttachmentActionType.None => Forms.None,
                    AttachmentDefaultActions.AttachmentActionType.Open => Forms.Open,
                    AttachmentDefaultActions.AttachmentActionType.Save => Forms.Save,
                    _ => ""
                };
            }
        }

        public UIAttachmentAction(AttachmentDefaultActions.AttachmentActionType action)
        {
            this.action = action;
        }

        /// <summary>
        /// Two instances with the same action type compare equal, such as the one UIAttachment
        /// builds for a stored Open action and the Open entry in the choices list.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is UIAttachmentAction attachment)
            {
                return attachment.Action.Equals(Action);
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Uses the enum value so that instances equal by Equals also get equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)action;
        }
    }

    /// <summary>
    /// Row wrapper for one provider configuration; the parent control supplies the scale used for
    /// icon sizes.
    /// </summary>
    private class UICloudStorageProvider : IDisposable
    {
        private readonly Control parentControl;
        private Image? icon;

        public ICloudStorageAccountConfiguration Configuration { get; }

        /// <summary>
        /// The account name, with " (host)" appended for OwnCloud configurations.
        /// </summary>
        public string Name
        {
            get
            {
                string providerName = Configuration.AccountName;
                if (Configuration is OwnCloudAccountConfiguration ownCloudAccountConfiguration)
                {
                    providerName += " (" + ownCloudAccountConfiguration.ServerHost + ")";
                }

                return providerName;
            }
        }

        public string? PrivacyPolicyLink => Configuration.PrivacyPolicyLink;

        /// <summary>
        /// Trailing directory separators are trimmed, so a root path ending in a separator shows
        /// without it; a blank path shows as "---".
        /// </summary>
        public string LocalPath => !string.IsNullOrWhiteSpace(Configuration.ProviderRootPath)
            ? Configuration.ProviderRootPath.TrimEnd(System.IO.Path.DirectorySeparatorChar)
            : "---";

        public Image? Icon
        {
            get
            {
                // Only the composed badge bitmap is cached; icons of non-default providers are
                // looked up again on each read.
                if (icon != null) return icon;

                // A LeitzCloud configuration whose host contains "vboxx.nl", in any case, shows
                // the VboxxCloud icon; unrecognised types have no icon.
                MailClient.Common.UI.ImageList.ImageList? multiResIcons = Configuration switch
                {
                    DropboxAccountConfiguration => MultiResImageResources.Dropbox,
                    OneDriveAccountConfiguration => MultiResImageResources.OneDrive,
                    GoogleDriveAccountConfiguration => MultiResImageResources.GoogleDrive,
                    NextCloudAccountConfiguration => MultiResImageResources.NextCloud,
                    OwnCloudAccountConfiguration => MultiResImageResources.OwnCloud,
                    ZaltaVexAccountConfiguration => MultiResImageResources.ZaltaVexFileSync,
                    VboxxCloudAccountConfiguration => MultiResImageResources.VboxxCloud,
                    LeitzCloudAccountConfiguration leitzCloudAccountConfiguration => 
                        leitzCloudAccountConfiguration.ServerHost.Contains("vboxx.nl", StringComparison.OrdinalIgnoreCase)
                            ? MultiResImageResources.VboxxCloud
                            : MultiResImageResources.LeitzCloud,
                    _ => null
                };

                if (multiResIcons == null)
                {
                    return null;
                }

                // The 24 px target is scaled to the parent control before the closest image is
                // chosen.
                var desiredSize = new Size(24, 24);
                Image? iconImage = multiResIcons.GetSuitableImageForSize(ScaleUtils.Scale(parentControl, desiredSize), false);
                if (Program.CloudStorageManager.DefaultConfiguration?.ConfigurationUID == Configuration.ConfigurationUID)
                {
                    // The chosen image is copied into a new bitmap so the badge is drawn on the
                    // copy rather than on the resource image.
                    Bitmap bm = new Bitmap(iconImage);
                    using (Graphics graphics = Graphics.FromImage(bm))
                    {
                        Size badgeSize = ScaleUtils.Scale(parentControl, new Size(12, 12));
                        Image? image = MultiResImageResources.Badge.GetSuitableImageForSize(badgeSize, false);

                        // The badge goes to the bottom-right corner: with scaled sizes of 24x24
                        // and 12x12 it is drawn at (12, 12), and with 36x36 and 18x18 at (18, 18).
                        graphics.DrawImage(image,
                            new Point(bm.Size - badgeSize));
                    }

                    // Cached until ClearIcon disposes it, after scaling, after a default change,
                    // or on reload.
                    icon = bm;
                    return icon;
                }

                return iconImage;
            }
        }

        public UICloudStorageProvider(ICloudStorageAccountConfiguration configuration, Control parentControl)
        {
            Configuration = configuration;
            this.parentControl = parentControl;
        }

        /// <summary>
        /// Disposes only the cached badge bitmap and resets the field, so the next Icon read
        /// rebuilds it; calling it twice has no further effect.
        /// </summary>
        public void ClearIcon()
        {
            if (icon != null)
            {
                icon.Dispose();
                icon = null;
            }
        }

        public void Dispose()
        {
            // no need for Dispose(bool disposing), this is not a base class
            ClearIcon();
        }
    }
}
