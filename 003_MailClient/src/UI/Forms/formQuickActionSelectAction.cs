/*
 * Shows a dialog that lists the available quick action types, grouped by ActionType group, with an
 * icon beside each name. When the user confirms a row, it asks formQuickAction.GetActionData for
 * that type's parameters. The result is then exposed as SelectedActionWithData and the dialog
 * closes with DialogResult.OK. The constructor builds the grid rows from the ActionType enum and
 * drops two types when their feature is off. CellNeedImage supplies each row's icon at the pixel
 * size held in scaled16, which OnDpiChanged keeps current. Escape closes the dialog.
 */
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.ImageList;
using MailClient.QuickActions;
using MailClient.UI.Forms;
using MailClient.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FormsStrings = MailClient.Resources.UI.Forms;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI.Forms
{
    public class formQuickActionSelectAction : BorderlessBaseForm
    {
        public formQuickActionSelectAction()
        {
            InitializeComponent();

            if (!UIUtils.DesignMode)
            {
                // Computed only at run time; in the designer scaled16 stays 0.
                scaled16 = ScaleUtils.Scale(this, 16);
            }


            // BeginUpdate and EndUpdate bracket the whole column and data rebuild, so the grid is
            // refreshed once at the end.
            controlDataGridActions.BeginUpdate();

            controlDataGridActions.Columns.Clear();

            // Fixed 24-wide image column; its images are supplied by
            // controlDataGridActions_CellNeedImage.
            DataGridColumn colIcon = new(name: "icon", binding: "icon", size: 24)
            {
                UseFixedWidth = true,
                UseBindingImages = true,
                UseCustomBinding = true,
                ContentVerticalAlign = VerticalAlignment.Center
            };

            controlDataGridActions.Columns.Add(colIcon);

            DataGridColumn colActionName = new(FormsStrings.QuickActionType, 100) { Binding = nameof(UIAction.ActionName) };

            controlDataGridActions.Columns.Add(colActionName);

            // Rows are grouped by the ActionGroup string that ActionTypeConvert returns for each
            // type.
            controlDataGridActions.GroupBinding = nameof(UIAction.ActionGroup);

            var supportedActionTypes = new BindableList<UIAction>();

            // Rows follow the order that Enum.GetValues returns, which is ascending by underlying
            // value.
            foreach (ActionType actionType in Enum.GetValues<ActionType>())
            {
                // Translation and reclassification rows appear only when their feature is enabled.
                // Every other enum value always gets a row.
                if (actionType == ActionType.TranslateSelectedText &&
                    !BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport)) continue;
                if (actionType == ActionType.ReclassifyMail && !Program.MailClassificationFeature.ReclassificationEnabled) continue;

                // Each row keeps the raw ActionType for buttonOk_Click, plus the display name and
                // group used by the grid bindings.
                supportedActionTypes.Add(new UIAction(actionType, ActionTypeConvert.GetActionName(actionType), ActionTypeConvert.GetActionGroup(actionType)));
            }

            controlDataGridActions.SetDataSource(supportedActionTypes);
            controlDataGridActions.EndUpdate();
        }

        /// <summary>
        /// Escape closes the form and returns true, so the key is not processed any further. All
        /// other keys go to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData is Keys.Escape)
            {
                this.Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Pixel edge length of the 16-unit icons, used as the requested size in CellNeedImage.
        /// </summary>
        private int scaled16;

        protected override void OnDpiChanged(DpiChangedEventArgs e)
        {
            base.OnDpiChanged(e);

            // Recomputed after the base DPI handling, so icons requested later match the new
            // scale.
            scaled16 = ScaleUtils.Scale(this, 16);
        }

        /// <summary>
        /// Row model bound to the grid. Its properties are init-only, so a row cannot change after
        /// it is built.
        /// </summary>
        private class UIAction
        {
            public UIAction(ActionType actionType, string actionName, string actionGroup)
            {
                ActionType = actionType;
                ActionName = actionName;
                ActionGroup = actionGroup;
            }

            public ActionType ActionType { get; init; }

            public string ActionName { get; init; }

            public string ActionGroup { get; init; }
        }

        private void controlDataGridActions_CellNeedImage(object sender, DataGridCellNeedValueEventArgs e)
        {
            // Cells whose bound object is not a UIAction get no image.
            if (!(e.BoundObject is UIAction action)) return;

            // A dark or light image variant is chosen from the background the row shows. The
            // focused row in a focused grid uses FocusedItemBackColor; every other row uses
            // BackColor. Types with no icon leave e.Value null.
            e.Value = GetActionIcon(action.ActionType)
                ?.GetSuitableImageForSize(new Size(scaled16, scaled16),
                    e.RowIndex == controlDataGridActions.FocusedRow && controlDataGridActions.Focused
                        ? controlDataGridActions.FocusedItemBackColor.IsDarkColor()
                        : controlDataGridActions.BackColor.IsDarkColor());
        }

        private void controlDataGridActions_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
        {
            // A double-click takes the same path as the OK button, including the action data
            // prompt.
            buttonOk_Click(sender, e);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // With no focused row it returns without setting a result or closing.
            if (!(controlDataGridActions.FocusedItem is UIAction uiAction)) return;

            ActionType type = uiAction.ActionType;

            // No existing data is passed in, and this form is passed as the owner.
            object data = formQuickAction.GetActionData(type, null, this);

            // A null result is accepted unless the type is listed in RequiresActionData. In that
            // case the dialog stays open and SelectedActionWithData is unchanged.
            if (data == null && ActionTypeConvert.RequiresActionData.Contains(type)) return;

            SelectedActionWithData = new QuickActions.Action
            {
                ActionType = type,
                ActionData = data
            };

            DialogResult = DialogResult.OK;

            this.Close();
        }

        /// <summary>
        /// Stays null until a confirmed selection sets it.
        /// </summary>
        public QuickActions.Action SelectedActionWithData { get; private set; }

        /// <summary>
        /// Maps each action type to its multi-resolution icon. Any type not listed yields null, and
        /// its grid cell stays empty.
        /// </summary>
        public static ImageList? GetActionIcon(ActionType actionType) => actionType switch
        {
            ActionType.NewMail => MultiResImageResources.New,
            ActionType.ReplyToSender => MultiResImageResources.Reply,
            ActionType.ReplyToAll => MultiResImageResources.ReplyAll,
            ActionType.Forward => MultiResImageResources.Forward,
            ActionType.ForwardAsAttachment => MultiResImageResources.ForwardAsAttachment,
            ActionType.ForwardAsOriginal => MultiResImageResources.ForwardAsOriginal,
            ActionType.AddToRecipients => MultiResImageResources.AddTo,
            ActionType.AddCcRecipients => MultiResImageResources.AddCc,
            ActionType.AddBccRecipients => MultiResImageResources.AddBcc,
            ActionType.AddReplyToRecipients => MultiResImageResources.AddReplyTo,
            ActionType.InsertQuicktext => MultiResImageResources.Quicktext,
            ActionType.InsertTemplate => MultiResImageResources.Template,
            ActionType.InsertSignature => MultiResImageResources.Signature,
            ActionType.InsertAttachment => MultiResImageResources.Attachment,
            ActionType.AddSubject => MultiResImageResources.AddSubject,
            ActionType.ToggleMessageFormat => MultiResImageResources.MessageFormat,
            ActionType.ToggleMessagePriority => MultiResImageResources.Importance,
            ActionType.MoveToFolder => MultiResImageResources.MoveToFolder,
            ActionType.CopyToFolder => MultiResImageResources.CopyToFolder,
            ActionType.DeleteToTrash => MultiResImageResources.Trash,
            ActionType.DeletePermanently => MultiResImageResources.DeletePermanently,
            ActionType.Archive => MultiResImageResources.Archive,
            ActionType.TranslateSelectedText => MultiResImageResources.Translate,
            ActionType.AddTag => MultiResImageResources.Tag,
            ActionType.ReclassifyMail => MultiResImageResources.Categories,
            ActionType.RemoveTag => MultiResImageResources.TagOutline,
            ActionType.AddFlag => MultiResImageResources.FlagBlack,
            ActionType.RemoveFlag => MultiResImageResources.FlagOutline,
            ActionType.MarkAsRead => MultiResImageResources.Read,
            ActionType.MarkAsUnread => MultiResImageResources.Unread,
            ActionType.AddFollowUpReminder => MultiResImageResources.WatchOutline,
            ActionType.AddFollowUpReminderIfNotReplied => MultiResImageResources.WatchNotreplied,
            ActionType.SnoozeEmail => MultiResImageResources.Snooze,
            ActionType.Send => MultiResImageResources.Send,
            ActionType.SendLater => MultiResImageResources.SendLater,
            ActionType.SaveDraft => MultiResImageResources.FolderDraft,
            ActionType.CreateEvent => MultiResImageResources.CreateEvent,
            ActionType.CreateTask => MultiResImageResources.CreateTask,
            _ => null
        };

        #region Clean up code
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent in this form never assigns components, so the null check skips
            // this branch here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formQuickActionSelectAction));
            controlDataGridActions = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            tableLayoutPanel1 = new MailClient.Common.UI.Controls.OkSaveCancelTableLayoutPanel();
            labelPleaseSelect = new MailClient.Common.UI.Controls.LabelEx();
            buttonOk = new MailClient.Common.UI.Controls.ControlButton();
            buttonCancel = new MailClient.Common.UI.Controls.ControlButton();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // controlDataGridActions
            // 
            controlDataGridActions.AutomaticallyResizeColumnsToFit = true;
            resources.ApplyResources(controlDataGridActions, "controlDataGridActions");
            controlDataGridActions.BorderStyle = BorderStyle.FixedSingle;
            tableLayoutPanel1.SetColumnSpan(controlDataGridActions, 3);
            controlDataGridActions.HandleGroupsAutomatically = true;
            controlDataGridActions.Name = "controlDataGridActions";
            controlDataGridActions.ShowColumnHeader = false;
            controlDataGridActions.SortGroups = false;
            controlDataGridActions.UseGroups = true;
            controlDataGridActions.UseVirtualModeForAccessibility = true;
            controlDataGridActions.CellDoubleClicked += controlDataGridActions_CellDoubleClicked;
            controlDataGridActions.CellNeedImage += controlDataGridActions_CellNeedImage;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(labelPleaseSelect, 0, 1);
            tableLayoutPanel1.Controls.Add(controlDataGridActions, 0, 2);
            tableLayoutPanel1.Controls.Add(buttonOk, 1, 3);
            tableLayoutPanel1.Controls.Add(buttonCancel, 2, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelPleaseSelect
            // 
            resources.ApplyResources(labelPleaseSelect, "labelPleaseSelect");
            tableLayoutPanel1.SetColumnSpan(labelPleaseSelect, 3);
            labelPleaseSelect.Name = "labelPleaseSelect";
            // 
            // buttonOk
            // 
            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Name = "buttonOk";
            buttonOk.Click += buttonOk_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            // 
            // formQuickActionSelectAction
            // 
            resources.ApplyResources(this, "$this");
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.Add(tableLayoutPanel1);
            DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "formQuickActionSelectAction";
            ShowIcon = false;
            ShowInTaskbar = false;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid controlDataGridActions;
        private MailClient.Common.UI.Controls.OkSaveCancelTableLayoutPanel tableLayoutPanel1;
        private MailClient.Common.UI.Controls.LabelEx labelPleaseSelect;
        private MailClient.Common.UI.Controls.ControlButton buttonOk;
        private MailClient.Common.UI.Controls.ControlButton buttonCancel;

        #endregion
        #endregion
    }
}
