/*
 * Shows a scrolling strip of attachment boxes, each an AttachmentInfo wrapping an attachment of
 * type T with an icon, title and progress, drawn by DrawItem and sized by GetItemWidth. Hovering
 * an item shows a detail balloon through BalloonManager, keys and mouse input call virtual hooks
 * that subclasses override, and the context menu is rebuilt from the current selection each time
 * it opens. Cloud operations (uploading to a storage provider, turning a cloud link back into a
 * regular file, and changing a link's password, expiry or edit rights) run as background tasks.
 * These tasks share one cancellation token source, are stored in the attachment's UpdateTask, and
 * marshal repaint and layout back to the UI thread. Subclasses must supply GetAttachmentTitle for
 * the upload and conversion paths to work.
 */
using AttachmentType = MailClient.Attachments.AttachmentType;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Preview;
using MailClient.Common.UI.Themes;
using MailClient.Mail;
using MailClient.Protocols.CloudStorage;
using MailClient.Protocols.CloudStorage.LeitzCloud;
using MailClient.Protocols.CloudStorage.OwnCloud;
using MailClient.Resources.UI;
using MailClient.Storage.Application.Mail;
using MailClient.Streams;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Controls.DetailControls;
using MailClient.UI.Forms;
using static MailClient.UI.Forms.formDateTimeSelect;
using MailClient.UI.Mail;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using static MailClient.UI.Forms.formDateTimeSelect;
namespace MailClient.UI.Controls;

/// <summary>
/// Generic over the attachment object; the cloud code tests at runtime whether a T value is an
/// Attachment, CloudAttachment or IAttachment. It casts results back with 'as T', so a T that
/// cannot hold the new object gives the replacement item a null Attachment.
/// </summary>
public class ControlAttachments<T> : ControlItemClouds<ControlAttachments<T>.AttachmentInfo> where T : class
{
    /// <summary>
    /// One item in the strip; the base cloud control lays these out and tracks selection, while
    /// this class reads Icon, Title and UploadProgress when drawing.
    /// </summary>
    public class AttachmentInfo
    {
        public readonly T Attachment;

        public Image Icon
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Percent from 0 to 100 that DrawItem uses to fill part of the box while the attachment
        /// has a running UpdateTask; the cloud menu handlers set it to 50 and 100 to mark the start
        /// and end of a change.
        /// </summary>
        public byte UploadProgress
        {
            get;
            set;
        }

        public AttachmentInfo(T attachment, string displayName, Image icon)
        {
            Attachment = attachment;
            Title = displayName;
            Icon = icon;
        }
    }

    /// <summary>
    /// Set by ShowLoadingAttachments; OnPaint draws the loading text only while it is set and the
    /// strip has no items.
    /// </summary>
    private bool showLoadingAttachments;

    /// <summary>
    /// Item last seen under the pointer. checkMousePositionToShowBalloon compares against it, so a
    /// balloon is shown or hidden only when the hovered item changes. Clearing it on leave lets the
    /// same item show its balloon again on re-entry.
    /// </summary>
    protected AttachmentInfo mouseOverAttachment;

    protected ContextMenuStripEx contextMenuStripAttachment;

    protected BalloonManager balloonManager;

    private IContainer components;

    /// <summary>
    /// Point of the last mouse press, used by OnMouseMove to decide when movement exceeds the
    /// system drag threshold.
    /// </summary>
    private Point mouseDownPos;

    /// <summary>
    /// Icon side length in pixels, rescaled from 16 by ScaleControl so drawing and width
    /// measurement follow the display scale.
    /// </summary>
    private int scaled16 = 16;

    /// <summary>
    /// Streams behind attachments converted from cloud links; the control owns them and disposes
    /// them in Dispose.
    /// </summary>
    private List<Stream> temporaryStreams = new List<Stream>();

    /// <summary>
    /// Single source shared by every background cloud operation in this control;
    /// ResetUpdateCancellationToken cancels all of them at once and installs a fresh source for
    /// later work.
    /// </summary>
    public CancellationTokenSource CloudAttachmentUpdateCancellationTokenSource { get; private set; } = new CancellationTokenSource();

    protected override Padding DefaultPadding => new Padding(0, 3, 0, 3);

    protected override Color ActiveArrowsColor => base.ActiveArrowsColor;

    protected override Color InactiveArrowsColor => ThemeManager.Instance.GetActiveTheme(this).AttachmentsInactiveArrows;

    /// <summary>
    /// True only while StartDrag runs from OnMouseMove, so code reacting to the drag can tell it
    /// was started here.
    /// </summary>
    public bool Dragging => dragged;

    /// <summary>
    /// Yields attachments in strip order, skipping items whose Attachment is null.
    /// </summary>
    public IEnumerable<T> Attachments
    {
        get
        {
            foreach (AttachmentInfo item in base.Items)
            {
                if (item.Attachment != null)
                {
                    yield return item.Attachment;
                }
            }
        }
    }

    /// <summary>
    /// Unlike Attachments, this does not filter out null attachments.
    /// </summary>
    protected IEnumerable<T> SelectedAttachments
    {
        get
        {
            foreach (AttachmentInfo item in SelectedItems)
            {
                yield return item.Attachment;
            }
        }
    }

    /// <summary>
    /// Raised from AddAttachmentInfo and ItemsRemoved, carrying the attachments that were added or
    /// removed.
    /// </summary>
    public event EventHandler<AttachmentEventArgs<T>> AttachmentsAdded;

    public event EventHandler<AttachmentEventArgs<T>> AttachmentsRemoved;

    protected virtual void OnAttachmentsAdded(AttachmentEventArgs<T> e)
    {
        this.AttachmentsAdded?.Invoke(this, e);
    }

    protected virtual void OnAttachmentsRemoved(AttachmentEventArgs<T> e)
    {
        this.AttachmentsRemoved?.Invoke(this, e);
    }

    /// <summary>
    /// After the item list changes, a different item may be under the pointer, so the hover balloon
    /// is re-evaluated. PointToClient needs a window handle, hence the IsHandleCreated check.
    /// </summary>
    protected override void OnItemsChanged(EventArgs e)
    {
        base.OnItemsChanged(e);
        if (base.IsHandleCreated)
        {
            checkMousePositionToShowBalloon(PointToClient(Control.MousePosition));
        }
    }

    /// <summary>
    /// Forwards each removal reported by the base class as an AttachmentsRemoved event carrying the
    /// removed attachments.
    /// </summary>
    protected override void ItemsRemoved(List<AttachmentInfo> removedItems)
    {
        base.ItemsRemoved(removedItems);
        OnAttachmentsRemoved(new AttachmentEventArgs<T>(removedItems.Select((AttachmentInfo i) => i.Attachment)));
    }

    /// <summary>
    /// InitializeComponent must run first because it creates the context menu; the separator added
    /// here is cleared when the menu opens and its items are rebuilt.
    /// </summary>
    public ControlAttachments()
    {
        InitializeComponent();
        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
        balloonManager = new BalloonManager(this);
    }

    /// <summary>
    /// Repaints so OnPaint can show the loading text while the strip is still empty.
    /// </summary>
    public void ShowLoadingAttachments()
    {
        showLoadingAttachments = true;
        Invalidate();
    }

    public void HideLoadingAttachments()
    {
        showLoadingAttachments = false;
        Invalidate();
    }

    /// <summary>
    /// Cancels any cloud operations still running and disposes the streams kept for converted
    /// attachments, along with the balloon manager and components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            balloonManager.Dispose();
            components.Dispose();
            CloudAttachmentUpdateCancellationTokenSource.CancelSafelyAndDispose();
            foreach (Stream temporaryStream in temporaryStreams)
            {
                temporaryStream.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Draws one rounded box with the icon centered vertically and the title cut with an ellipsis
    /// to the remaining width; the horizontal layout here must match GetItemWidth.
    /// </summary>
    protected override void DrawItem(AttachmentInfo item, Graphics gr, Rectangle itemBounds)
    {
        IColorTheme activeTheme = ThemeManager.Instance.GetActiveTheme(this);
        RectangleF itemRectangle = new RectangleF(itemBounds.Location, itemBounds.Size);
        // Only an Attachment with a running UpdateTask counts as uploading; every other T value
        // takes the plain background path.
        bool uploading = item.Attachment is Attachment attachment && attachment.UpdateTask != null;
        bool selected = SelectedItems.Contains(item);
        var (foreColor, backgroundColor, borderColor) = GetColors(activeTheme, Focused, selected, uploading);
        if (uploading)
        {
            // Fills only the completed fraction by clipping. With a 120 px item and UploadProgress
            // 50, the clip is 60 px wide, so the left half shows the selected background. The clip
            // is reset before the border is drawn, so the border covers the whole box.
            float width = itemRectangle.Width * (float)(int)item.UploadProgress / 100f;
            gr.SetClip(new RectangleF(itemRectangle.X, itemRectangle.Y, width, itemRectangle.Height));
            using (Brush brush = new SolidBrush(activeTheme.AttachmentSelectedBackground))
            {
                ExtendedGraphics.FillRoundRectangle(gr, brush, itemRectangle.X, itemRectangle.Y, itemRectangle.Width - 1f, itemRectangle.Height - 1f, activeTheme.AttachmentCornerRadius);
            }
            gr.ResetClip();
        }
        else
        {
            using Brush brush = new SolidBrush(backgroundColor);
            ExtendedGraphics.FillRoundRectangle(gr, brush, itemRectangle.X, itemRectangle.Y, itemRectangle.Width - 1f, itemRectangle.Height - 1f, activeTheme.AttachmentCornerRadius);
        }
        using (Pen pen = new Pen(borderColor))
        {
            ExtendedGraphics.DrawRoundRectangle(gr, pen, itemRectangle.X, itemRectangle.Y, itemRectangle.Width - 1f, itemRectangle.Height - 1f, activeTheme.AttachmentCornerRadius);
        }
        // Layout from the left: padding, icon, half a padding, text, then a full padding on the
        // right.
        int iconLeft = itemBounds.Left + cloudTextPadding;
        gr.DrawImage(item.Icon, new RectangleF(iconLeft, itemBounds.Y + (itemBounds.Height - scaled16) / 2, scaled16, scaled16));
        int textLeft = iconLeft + scaled16 + (int)(0.5f * (float)cloudTextPadding);
        Rectangle bounds = new Rectangle(textLeft, itemBounds.Y, itemBounds.Right - textLeft - cloudTextPadding, itemBounds.Height);
        TextRendererEx.DrawText(gr, item.Title, Font, bounds, foreColor, TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
    }

    /// <summary>
    /// Uploading takes precedence over selection. A selected item is highlighted only while the
    /// control has focus, which is why OnLostFocus repaints.
    /// </summary>
    private (Color TextColor, Color BackgroundColor, Color BorderColor) GetColors(IColorTheme theme, bool focused, bool selected, bool uploading)
    {
        if (uploading)
        {
            return (TextColor: theme.AttachmentText, BackgroundColor: theme.AttachmentSelectedBackground, BorderColor: theme.AttachmentSelectedBorder);
        }
        if (selected && focused)
        {
            return (TextColor: theme.AttachmentSelectedText, BackgroundColor: theme.AttachmentSelectedBackground, BorderColor: theme.AttachmentSelectedBorder);
        }
        return (TextColor: theme.AttachmentText, BackgroundColor: theme.AttachmentBackground, BorderColor: theme.AttachmentBorder);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (showLoadingAttachments && ItemsCount == 0)
        {
            // The loading text starts after the scroll button width plus spacing on the left and
            // stops one button width short of the right edge.
            TextRendererEx.DrawText(e.Graphics, Controls_base.LoadingAttachments, Font, new Rectangle(upDownButtonsWidth + 3 * cloudHorizontalSpacing, 0, base.Width - 2 * upDownButtonsWidth - 3 * cloudHorizontalSpacing, base.Height), ForeColor, TextFormatFlags.VerticalCenter);
        }
    }

    protected override int GetItemWidth(AttachmentInfo item)
    {
        // Adds up the same parts DrawItem uses: with text 80 px, icon 16 px and cloudTextPadding
        // 6, the width is 80 + 16 + 15 = 111. Measuring uses the same NoPrefix and NoPadding flags
        // as the drawing call.
        return TextRenderer.MeasureText(item.Title, Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width + scaled16 + (int)(2.5f * (float)cloudTextPadding);
    }

    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
        base.ScaleControl(factor, specified);
        scaled16 = MailClient.Common.UI.ScaleUtils.Scale(this, 16);
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        Invalidate();
    }

    /// <summary>
    /// Hides any balloon left over when the pointer comes back into the control; the next mouse
    /// move decides whether to show one.
    /// </summary>
    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        balloonManager.HideBalloon();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        mouseOverAttachment = null;
        balloonManager.HideBalloon();
    }

    /// <summary>
    /// Double-clicking an item opens or saves it unless the click is on a scroll button or
    /// interaction is disabled; a double-click on empty space does nothing.
    /// </summary>
    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        base.OnMouseDoubleClick(e);
        if (!mouseOverButtonUp && !mouseOverButtonDown && !NoInteraction)
        {
            ItemWithBounds itemAtPosition = GetItemAtPosition(e.Location);
            if (itemAtPosition != null)
            {
                OpenOrSave(itemAtPosition.Item.Attachment);
            }
        }
    }

    /// <summary>
    /// Handles the copy shortcut and the context-menu keys before normal key processing. F10 with a
    /// modifier in keyData and the Applications key open the item menu below the focused item, with
    /// its X clamped to the control width. A plain F10 returns false without reaching the base
    /// class. Handled keys return true even when no item has focus.
    /// </summary>
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
    {
        if (!NoInteraction)
        {
            bool handled = false;
            if (KeysExtensions.IsCopy(keyData))
            {
                handled = true;
                CopyToClipboard();
            }
            else if (KeysExtensions.Code(keyData) == Keys.F10 || KeysExtensions.Code(keyData) == Keys.Apps)
            {
                if (keyData == Keys.F10 && ModifierKeys != Keys.Shift)
                {
                    return false;
                }
                handled = true;
                if (focusedItem != null)
                {
                    ((ToolStripDropDown)contextMenuStripAttachment).Show(this, new Point(Math.Max(0, Math.Min(focusedItem.Bounds.Right, base.Width)), focusedItem.Bounds.Bottom));
                }
            }
            if (handled)
            {
                return true;
            }
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Enter opens or saves the focused item and is consumed even when nothing has focus. Space
    /// previews the selection and is consumed only if PreviewAttachments returns true.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        if ((keyData & Keys.KeyCode) == Keys.Return && !NoInteraction)
        {
            if (focusedItem != null)
            {
                OpenOrSave(focusedItem.Item.Attachment);
            }
            return true;
        }
        if ((keyData & Keys.KeyCode) == Keys.Space && !NoInteraction && SelectedItems.Count() != 0)
        {
            return PreviewAttachments(all: false);
        }
        return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// Hooks for subclasses. The base versions do nothing, and PreviewAttachments reports the key
    /// as unhandled by returning false.
    /// </summary>
    protected virtual void OpenOrSave(T attachment)
    {
    }

    protected virtual void StartDrag()
    {
    }

    protected virtual void CopyToClipboard()
    {
    }

    protected virtual void OpenAttachments(bool all)
    {
    }

    protected virtual void SaveAttachments(bool all)
    {
    }

    protected virtual bool PreviewAttachments(bool all)
    {
        return false;
    }

    /// <summary>
    /// Starts a drag once the pointer has moved at least the system drag size from the press point,
    /// with the button held and a selection present. dragged is true only while StartDrag runs, and
    /// mouseDown is cleared afterwards, so one press starts at most one drag.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (!mouseOverButtonUp && !mouseOverButtonDown)
        {
            MouseMoveOverClientArea(e);
        }
        else
        {
            MouseMoveOverButtonArea(e);
        }
        if (mouseDown && SelectedItems.Count() > 0 && (Math.Abs(e.Location.X - mouseDownPos.X) >= SystemInformation.DragSize.Width || Math.Abs(e.Location.Y - mouseDownPos.Y) >= SystemInformation.DragSize.Height))
        {
            dragged = true;
            StartDrag();
            dragged = false;
            mouseDown = false;
        }
    }

    /// <summary>
    /// The press point is saved before the event arguments are replaced by the value from
    /// CompatibleEvent. A right press opens the context menu at the click point, where the Opening
    /// handler builds its items.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        mouseDownPos = e.Location;
        e = CommonUIUtils.CompatibleEvent(e);
        if (e.Button == MouseButtons.Right)
        {
            ((ToolStripDropDown)contextMenuStripAttachment).Show(this, e.Location);
        }
    }

    /// <summary>
    /// Scrolling moves items under a stationary pointer, so the hovered item is checked again.
    /// </summary>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        checkMousePositionToShowBalloon(e.Location);
    }

    protected void MouseMoveOverClientArea(MouseEventArgs e)
    {
        checkMousePositionToShowBalloon(e.Location);
    }

    /// <summary>
    /// Over the scroll buttons no item is hovered, so the balloon is hidden and the hover state
    /// cleared.
    /// </summary>
    protected void MouseMoveOverButtonArea(MouseEventArgs e)
    {
        balloonManager.HideBalloon();
        mouseOverAttachment = null;
    }

    /// <summary>
    /// Shows a detail balloon below the hovered item only when the hovered item changes and
    /// interaction is allowed; moving within the same item does nothing.
    /// </summary>
    protected void checkMousePositionToShowBalloon(Point mouseLocation)
    {
        AttachmentInfo attachment = GetItemAtPosition(mouseLocation)?.Item;
        if (mouseOverAttachment != attachment && !NoInteraction)
        {
            mouseOverAttachment = attachment;
            if (attachment != null)
            {
                // The bounds come from the laid-out list; if the item has none there, the hover
                // state still changes but no balloon is shown.
                ItemWithBounds itemWithBounds = itemsWithBounds.FirstOrDefault((ItemWithBounds i) => i.Item == attachment);
                UIUtils.FileItemType fileType = UIUtils.FileItemType.Unknown;
                bool isRegularAttachment = true;
                if (attachment.Attachment is Attachment mailAttachment)
                {
                    fileType = CommonOperations.GetAttachmentType(mailAttachment);
                }
                // For an IAttachment, the type taken from its file name replaces any type found by
                // the check above. A non-regular attachment type keeps it from getting the mail
                // balloon.
                if (attachment.Attachment is IAttachment fileAttachment)
                {
                    isRegularAttachment = fileAttachment.AttachmentType == AttachmentType.Regular;
                    fileType = UIUtils.GetItemType(fileAttachment.Filename);
                }
                if (itemWithBounds != null)
                {
                    // Balloon choice: a regular attachment typed Email or OutlookMessage gets the
                    // mail detail, otherwise a PDF gets the PDF detail, and anything else gets the
                    // generic detail.
                    if (isRegularAttachment && (fileType == UIUtils.FileItemType.Email || fileType == UIUtils.FileItemType.OutlookMessage))
                    {
                        balloonManager.ShowBalloon<ControlBalloonMailDetail>(attachment.Attachment, this, itemWithBounds.Bounds, BalloonAlignment.Bottom);
                    }
                    else if (ControlBalloonPdfAttachmentDetail.IsPdf(attachment.Attachment))
                    {
                        balloonManager.ShowBalloon<ControlBalloonPdfAttachmentDetail>(attachment.Attachment, this, itemWithBounds.Bounds, BalloonAlignment.Bottom);
                    }
                    else
                    {
                        balloonManager.ShowBalloon<ControlBalloonAttachmentDetail>(attachment.Attachment, this, itemWithBounds.Bounds, BalloonAlignment.Bottom);
                    }
                }
            }
            else
            {
                balloonManager.HideBalloon();
            }
            Invalidate();
        }
        else if (attachment == null && balloonManager.IsBalloonShown)
        {
            balloonManager.HideBalloon();
        }
    }

    /// <summary>
    /// Selects every laid-out item, then removes them through the same call the Remove menu command
    /// uses.
    /// </summary>
    public void ClearAttachments()
    {
        selectedItemsWithBounds = new List<ItemWithBounds>(itemsWithBounds);
        removeSelectedItems();
    }

    protected void AddAttachmentInfo(AttachmentInfo info)
    {
        AddAttachmentInfo(new AttachmentInfo[1] { info });
    }

    /// <summary>
    /// Adds the items, then raises AttachmentsAdded with their attachments, then calls
    /// OnItemsChanged so the hover balloon is checked again, and finally repaints.
    /// </summary>
    protected void AddAttachmentInfo(IEnumerable<AttachmentInfo> infos)
    {
        AddItemsRange(infos);
        OnAttachmentsAdded(new AttachmentEventArgs<T>(infos.Select((AttachmentInfo i) => i.Attachment)));
        OnItemsChanged(EventArgs.Empty);
        Invalidate();
    }

    /// <summary>
    /// Rebuilds the whole menu from the current selection each time it opens; with interaction
    /// disabled the opening is cancelled. Order: open and quick look, an upload section, a section
    /// for cloud links or running uploads, then save, copy and remove, then the three commands that
    /// act on all items. With nothing selected, only those last three appear.
    /// </summary>
    private void contextMenuStripAttachment_Opening(object sender, CancelEventArgs e)
    {
        if (NoInteraction)
        {
            e.Cancel = true;
            return;
        }
        balloonManager.HideBalloon();
        ((Control)contextMenuStripAttachment).SuspendLayout();
        ((ToolStrip)contextMenuStripAttachment).Items.Clear();
        if (selectedItemsWithBounds.Count > 0)
        {
            // Records that the upload section already added its separator, so the
            // several-cloud-attachments section below does not add a second leading one.
            bool providerMenuAdded = false;
            ((ToolStrip)contextMenuStripAttachment).Items.Add((selectedItemsWithBounds.Count == 1) ? Controls_base.OpenAttachment : Controls_base.OpenAttachments, null, menuItemOpenAttachments_Click);
            if (PreviewPanel.IsSupported)
            {
                ((ToolStrip)contextMenuStripAttachment).Items.Add((selectedItemsWithBounds.Count == 1) ? Controls_base.QuickLookAttachment : Controls_base.QuickLookAttachments, null, PreviewAttachments_Click);
            }
            // Three views of the selection: idle regular attachments that may be uploaded, cloud
            // attachments, and regular attachments with a running UpdateTask, which only get a
            // cancel item.
            List<ItemWithBounds> uploadableAttachments = selectedItemsWithBounds.Where((ItemWithBounds a) => a.Item.Attachment is Attachment attachment && attachment.CanBeUploadedToCloud && attachment.UpdateTask == null).ToList();
            List<ItemWithBounds> selectedCloudAttachments = selectedItemsWithBounds.Where((ItemWithBounds i) => i.Item.Attachment is CloudAttachment).ToList();
            List<ItemWithBounds> downloadableCloudAttachments = selectedItemsWithBounds.Where((ItemWithBounds a) => a.Item.Attachment is Attachment attachment && attachment.UpdateTask != null).ToList();
            if (uploadableAttachments.Any())
            {
                ToolStripMenuItemEx sendAsCloudLinkMenuItem = null;
                // Providers are read once and used for both the direct link item and the provider
                // list.
                List<ICloudStorageProvider> providers = Program.CloudStorageManager.GetCloudStorageProviders().ToList();
                try
                {
                    // With exactly one uploadable attachment whose content is a file already
                    // inside a provider's storage, a single item offers sending it as a link from
                    // that provider instead of the provider list. IOException and
                    // UnauthorizedAccessException from opening the stream are caught, so the
                    // provider list is shown instead.
                    if (uploadableAttachments.Count == 1)
                    {
                        if (uploadableAttachments[0].Item.Attachment is Attachment singleAttachment)
                        {
                            // The stream is opened only to read its file name and is disposed
                            // before the menu appears.
                            using (Stream stream = singleAttachment.ContentStream)
                            {
                                if (stream is FileStream fileStream)
                                {
                                    ICloudStorageProvider selectedProvider = providers.FirstOrDefault((ICloudStorageProvider p) => p.IsFileInCloudStorage(fileStream.Name));
                                    if (selectedProvider != null)
                                    {
                                        sendAsCloudLinkMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsSendAsCloudStorageLinkContextMenuTitle);
                                        ((ToolStripItem)sendAsCloudLinkMenuItem).Click += delegate
                                        {
                                            UploadAttachments(selectedProvider, uploadableAttachments);
                                        };
                                        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                                        ((ToolStrip)contextMenuStripAttachment).Items.Add(sendAsCloudLinkMenuItem);
                                        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                                    }
                                }
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                // The provider list is built when no direct link item was made; it is disabled
                // while the account manager reports being offline.
                if (sendAsCloudLinkMenuItem == null)
                {
                    ToolStripMenuItemEx contextMenuProviders = new ToolStripMenuItemEx(Controls_base.AttachmentsUploadAttachmentContextMenuTitle);
                    ((ToolStripItem)contextMenuProviders).Enabled = Program.AccountManager.IsOnline;
                    foreach (ICloudStorageProvider cloudStorageProvider in providers)
                    {
                        ((ToolStripDropDownItem)contextMenuProviders).DropDownItems.Add(cloudStorageProvider.ContextMenuDisplayName, null, delegate
                        {
                            UploadAttachments(cloudStorageProvider, uploadableAttachments);
                        });
                    }
                    // With several providers the entry becomes a submenu, and clicking the entry
                    // itself uses the first provider, which is marked with the default suffix.
                    // With one provider, its item goes straight onto the menu with a title naming
                    // it. With none, the section is left out.
                    if (((ToolStripDropDownItem)contextMenuProviders).DropDownItems.Count > 1)
                    {
                        ((ToolStripItem)contextMenuProviders).Click += delegate
                        {
                            ((ToolStripDropDownItem)contextMenuProviders).DropDownItems[0].PerformClick();
                        };
                        ToolStripItem defaultProviderItem = ((ToolStripDropDownItem)contextMenuProviders).DropDownItems[0];
                        defaultProviderItem.Text = defaultProviderItem.Text + " - " + Controls_base.AttachmentsUploadDefaultProviderContextMenuSuffix;
                        providerMenuAdded = true;
                        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(contextMenuProviders);
                        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                    }
                    else if (((ToolStripDropDownItem)contextMenuProviders).DropDownItems.Count == 1)
                    {
                        providerMenuAdded = true;
                        ((ToolStripDropDownItem)contextMenuProviders).DropDownItems[0].Text = string.Format(Controls_base.AttachmentsUploadToSingleProviderTitle, providers.First().ContextMenuDisplayName);
                        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(((ToolStripDropDownItem)contextMenuProviders).DropDownItems[0]);
                        ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                    }
                }
            }
            // A lone selected cloud attachment gets a full link section, but only if a provider is
            // still found for its configuration uid.
            if (selectedItemsWithBounds.Count == 1 && selectedCloudAttachments.Count == 1 && selectedCloudAttachments[0].Item.Attachment is CloudAttachment cloudAttachment)
            {
                ICloudStorageProvider provider = Program.CloudStorageManager.GetCloudStorageProviderForConfigurationUid(cloudAttachment.SharedLink.ConfigurationUid);
                if (provider != null)
                {
                    // Shown checked because the attachment is currently a link; clicking it
                    // converts it back to a regular attachment.
                    ToolStripMenuItemEx sendAsCloudLinkLaunchersContextMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsSendAsCloudStorageLinkContextMenuTitle)
                    {
                        Checked = true
                    };
                    ((ToolStripItem)sendAsCloudLinkLaunchersContextMenuItem).Enabled = Program.AccountManager.IsOnline;
                    ((ToolStripItem)sendAsCloudLinkLaunchersContextMenuItem).Click += delegate
                    {
                        ChangeCloudAttachmentToRegularAttachment(selectedItemsWithBounds[0]);
                    };
                    // Password and expiration items appear only when no operation is running on
                    // the link and the provider declares the matching capability.
                    ToolStripMenuItemEx passwordMenuItem = null;
                    if (cloudAttachment.UpdateTask == null && provider.SupportedCapabilities.HasFlag(Capabilities.PasswordProtection))
                    {
                        // Each of these handlers marks the item half filled, runs the change, then
                        // marks it full. Dialog-based changes block here while the dialog is open.
                        // The change itself then runs as a background task, so the full mark is
                        // set once the task has started, not when it ends.
                        passwordMenuItem = new ToolStripMenuItemEx(cloudAttachment.SharedLink.PasswordProtected ? Controls_base.AttachmentsCloudAttachmentChangePassword : Controls_base.AttachmentsCloudAttachmentSetPassword, null, delegate
                        {
                            selectedCloudAttachments[0].Item.UploadProgress = 50;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                            SetPasswordForCloudAttachment(provider, cloudAttachment);
                            selectedCloudAttachments[0].Item.UploadProgress = 100;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                        });
                        ((ToolStripItem)passwordMenuItem).Enabled = Program.AccountManager.IsOnline;
                        // For a protected link, the set or change item is replaced by one that
                        // removes the password by passing an empty string.
                        if (cloudAttachment.SharedLink.PasswordProtected)
                        {
                            passwordMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentRemovePassword, null, delegate
                            {
                                selectedCloudAttachments[0].Item.UploadProgress = 50;
                                MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                                {
                                    Invalidate();
                                });
                                SetPasswordForCloudAttachment(provider, cloudAttachment, string.Empty);
                                selectedCloudAttachments[0].Item.UploadProgress = 100;
                                MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                                {
                                    Invalidate();
                                });
                            });
                            ((ToolStripItem)passwordMenuItem).Enabled = Program.AccountManager.IsOnline;
                        }
                    }
                    ToolStripMenuItemEx expirationDateMenuItem = null;
                    if (cloudAttachment.UpdateTask == null && provider.SupportedCapabilities.HasFlag(Capabilities.ExpirationDateProtection))
                    {
                        // The label shows the current expiry in local time in the short general
                        // date and time format, or the set label when the link has none.
                        string expirationDateText = ((!cloudAttachment.SharedLink.ExpirationDate.HasValue) ? Controls_base.AttachmentsCloudAttachmentSetExpirationDate : (Controls_base.AttachmentsCloudAttachmentChangeExpirationDate + " (" + cloudAttachment.SharedLink.ExpirationDate.Value.ToLocalTime().ToString("g") + ")"));
                        expirationDateMenuItem = new ToolStripMenuItemEx(expirationDateText, null, delegate
                        {
                            selectedCloudAttachments[0].Item.UploadProgress = 50;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                            SetExpirationDateForCloudAttachmentFromForm(provider, cloudAttachment);
                            selectedCloudAttachments[0].Item.UploadProgress = 100;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                        });
                        ((ToolStripItem)expirationDateMenuItem).Enabled = Program.AccountManager.IsOnline;
                    }
                    ToolStripMenuItemEx allowEditMenuItem = null;
                    // CanEditDocument gets an empty string when FileName is null. A
                    // NullReferenceException from this block is reported with the file name and
                    // provider type attached, and the menu is built without the edit item.
                    try
                    {
                        if (cloudAttachment.UpdateTask == null && provider.CanEditDocument(cloudAttachment.FileName ?? string.Empty))
                        {
                            allowEditMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentAllowEdit, null, delegate
                            {
                                selectedCloudAttachments[0].Item.UploadProgress = 50;
                                MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                                {
                                    Invalidate();
                                });
                                SetAllowEditForCloudAttachment(provider, cloudAttachment);
                                selectedCloudAttachments[0].Item.UploadProgress = 100;
                                MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                                {
                                    Invalidate();
                                });
                            });
                            ((ToolStripItem)allowEditMenuItem).Enabled = Program.AccountManager.IsOnline;
                            ((ToolStripMenuItem)allowEditMenuItem).Checked = cloudAttachment.SharedLink.CanEdit;
                        }
                    }
                    catch (NullReferenceException ex)
                    {
                        ex.Data["filename"] = cloudAttachment.FileName;
                        ex.Data["provder"] = provider.GetType().ToString();
                        Program.ErrorReporterFactory.Create().ReportException(ex);
                    }
                    ToolStripMenuItemEx clearExpirationDateMenuItem = null;
                    // Clearing is offered only when an expiry exists; it sends null as the new
                    // date.
                    if (cloudAttachment.UpdateTask == null && provider.SupportedCapabilities.HasFlag(Capabilities.ExpirationDateProtection) && cloudAttachment.SharedLink.ExpirationDate.HasValue)
                    {
                        clearExpirationDateMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentClearExpirationDate, null, delegate
                        {
                            selectedCloudAttachments[0].Item.UploadProgress = 50;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                            SetExpirationDateForCloudAttachment(provider, cloudAttachment, null);
                            selectedCloudAttachments[0].Item.UploadProgress = 100;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                        });
                        ((ToolStripItem)clearExpirationDateMenuItem).Enabled = Program.AccountManager.IsOnline;
                    }
                    ToolStripMenuItemEx cancelUploadMenuItem = null;
                    // While an operation is running, the only extra link action is cancelling. It
                    // cancels every cloud operation in the control through the shared token and
                    // marks this item full.
                    if (cloudAttachment.UpdateTask != null)
                    {
                        cancelUploadMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentCancelUpload);
                        ((ToolStripItem)cancelUploadMenuItem).Click += delegate
                        {
                            ResetUpdateCancellationToken();
                            selectedCloudAttachments[0].Item.UploadProgress = 100;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                        };
                    }
                    ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                    ((ToolStrip)contextMenuStripAttachment).Items.Add(sendAsCloudLinkLaunchersContextMenuItem);
                    // Items follow the checked link item in a fixed order; each is skipped when
                    // its conditions above were not met.
                    if (passwordMenuItem != null)
                    {
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(passwordMenuItem);
                    }
                    if (expirationDateMenuItem != null)
                    {
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(expirationDateMenuItem);
                    }
                    if (clearExpirationDateMenuItem != null)
                    {
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(clearExpirationDateMenuItem);
                    }
                    if (allowEditMenuItem != null)
                    {
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(allowEditMenuItem);
                    }
                    if (cancelUploadMenuItem != null)
                    {
                        ((ToolStrip)contextMenuStripAttachment).Items.Add(cancelUploadMenuItem);
                    }
                    ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                }
            }
            else if (selectedCloudAttachments.Any())
            {
                // With several cloud attachments, the idle ones can be converted back to regular
                // attachments together. Any running one adds a cancel item, which again cancels
                // all operations through the shared token.
                List<ItemWithBounds> downloadable = selectedCloudAttachments.Where((ItemWithBounds a) => (a.Item.Attachment as CloudAttachment).UpdateTask == null).ToList();
                List<ItemWithBounds> pending = selectedCloudAttachments.Where((ItemWithBounds a) => (a.Item.Attachment as CloudAttachment).UpdateTask != null).ToList();
                ToolStripMenuItemEx sendAsRegularMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentSendAsRegularAttachmentContextMenuTitle);
                ((ToolStripItem)sendAsRegularMenuItem).Enabled = Program.AccountManager.IsOnline;
                ((ToolStripItem)sendAsRegularMenuItem).Click += delegate
                {
                    foreach (ItemWithBounds item in downloadable)
                    {
                        ChangeCloudAttachmentToRegularAttachment(item);
                    }
                };
                ToolStripMenuItemEx cancelUploadMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentCancelUpload);
                ((ToolStripItem)cancelUploadMenuItem).Click += delegate
                {
                    ResetUpdateCancellationToken();
                };
                if (!providerMenuAdded)
                {
                    ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                }
                if (downloadable.Any())
                {
                    ((ToolStrip)contextMenuStripAttachment).Items.Add(sendAsRegularMenuItem);
                }
                if (pending.Any())
                {
                    ((ToolStrip)contextMenuStripAttachment).Items.Add(cancelUploadMenuItem);
                }
                ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
            }
            else if (downloadableCloudAttachments.Any())
            {
                // Regular attachments with a running upload get only a cancel item.
                ToolStripMenuItemEx cancelUploadMenuItem = new ToolStripMenuItemEx(Controls_base.AttachmentsCloudAttachmentCancelUpload);
                ((ToolStripItem)cancelUploadMenuItem).Click += delegate
                {
                    ResetUpdateCancellationToken();
                };
                ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
                ((ToolStrip)contextMenuStripAttachment).Items.Add(cancelUploadMenuItem);
                ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
            }
            ((ToolStrip)contextMenuStripAttachment).Items.Add(Controls_base.SaveAs, null, menuItemSaveAttachments_Click);
            ((ToolStrip)contextMenuStripAttachment).Items.Add(Controls_base.Copy, null, menuItemCopyAttachments_Click);
            // Remove is left out in read-only mode.
            if (!ReadOnly)
            {
                ((ToolStrip)contextMenuStripAttachment).Items.Add(Controls_base.Remove, null, menuItemRemove_Click);
            }
            ((ToolStrip)contextMenuStripAttachment).Items.Add("-");
        }
        ((ToolStrip)contextMenuStripAttachment).Items.Add(Controls_base.SelectAll, null, menuItemSelectAll_Click);
        ((ToolStrip)contextMenuStripAttachment).Items.Add(Controls_base.SaveAllAttachments, null, menuItemSaveAllAttachments_Click);
        ((ToolStrip)contextMenuStripAttachment).Items.Add(Controls_base.OpenAllAttachments, null, menuItemOpenAllAttachments_Click);
        ((Control)contextMenuStripAttachment).ResumeLayout();
    }

    /// <summary>
    /// Cancels and disposes the shared source, then installs a new one so operations started
    /// afterwards get a token that is not cancelled.
    /// </summary>
    public void ResetUpdateCancellationToken()
    {
        CloudAttachmentUpdateCancellationTokenSource.CancelSafelyAndDispose();
        CloudAttachmentUpdateCancellationTokenSource = new CancellationTokenSource();
    }

    /// <summary>
    /// Starts one background upload per selected regular attachment. Each item's title names the
    /// provider while it runs, and the original title is kept to restore on failure. The task is
    /// stored in the attachment's UpdateTask, which makes DrawItem draw progress and keeps the item
    /// out of later upload menus.
    /// </summary>
    protected void UploadAttachments(ICloudStorageProvider cloudStorageProvider, List<ItemWithBounds> uploadableAttachments)
    {
        foreach (ItemWithBounds itemWithBounds in uploadableAttachments)
        {
            AttachmentInfo attachmentInfo = itemWithBounds.Item;
            if (attachmentInfo.Attachment is Attachment attachment)
            {
                string originalTitle = attachmentInfo.Title;
                string text = attachment.DisplayName ?? Controls_base.UnnamedAttachment;
                attachmentInfo.Title = $"{text} ({Controls_base.CloudAttachmentsUploadingLabel} {cloudStorageProvider.ProviderName})";
                // SizeDirty makes the base control measure the item again, since the longer title
                // changes its width.
                itemWithBounds.SizeDirty = true;
                OnItemsChanged(EventArgs.Empty);
                PerformLayout();
                Invalidate();
                Task updateTask = Task.Run(async () =>
                {
                    try
                    {
                        CloudStorageActionProgress progress = new CloudStorageActionProgress();
                        // Progress events arrive off the UI thread; the percent is stored there
                        // and only the repaint is marshalled.
                        progress.OnProgressUpdated += delegate(object sender, CloudStorageActionProgressEventArgs e)
                        {
                            attachmentInfo.UploadProgress = e.PercentCompleted;
                            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                            {
                                Invalidate();
                            });
                        };
                        MailClient.Attachments.CloudAttachment.SharedLink result = null;
                        // A temporary copy registered in TempAttachmentTable is read through a new
                        // shared stream; otherwise the attachment's own content stream is used.
                        Stream stream = (TempAttachmentTable.TryGetValue(attachment, out var temporaryAttachment) ? new SharedFileInputStream(temporaryAttachment.TempFileName) : attachment.ContentStream);
                        try
                        {
                            // When the file already lies in the provider's storage, only a
                            // shareable link is created, and progress jumps from 50 to 100
                            // percent.
                            if (stream is FileStream fileStream && cloudStorageProvider.IsFileInCloudStorage(fileStream.Name))
                            {
                                progress.PercentCompleted = 50m;
                                result = await cloudStorageProvider.CreateShareableLinkAsync(fileStream.Name, CloudAttachmentUpdateCancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
                                progress.PercentCompleted = 100m;
                            }
                            // No link, or a link carrying an error, falls back to a full upload
                            // that restarts progress from 0.
                            if (result == null || !string.IsNullOrEmpty(result.LastErrorMessage))
                            {
                                progress.PercentCompleted = 0m;
                                result = await cloudStorageProvider.UploadAsync(attachment.FileName ?? string.Empty, stream, progress, CloudAttachmentUpdateCancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
                            }
                            // The failure text comes from the result's error, or a generic message
                            // when there is no result. A cancellation seen here also takes this
                            // branch, and the original title is restored.
                            if (result == null || !string.IsNullOrEmpty(result.LastErrorMessage) || CloudAttachmentUpdateCancellationTokenSource.IsCancellationRequested)
                            {
                                CompleteUploading(itemWithBounds, originalTitle, result?.LastErrorMessage ?? MailClient.Protocols.CloudStorage.Resources.Base.FailedToUploadToCloudStorage);
                            }
                            else
                            {
                                // On success the strip item is replaced by a new one wrapping a
                                // CloudAttachment built from the link. It keeps the icon and is
                                // drawn as complete; the original attachment's UpdateTask is
                                // cleared and layout updates run on the UI thread.
                                CloudAttachment cloudAttachment = new CloudAttachment(result);
                                AttachmentInfo item = new AttachmentInfo(cloudAttachment as T, GetAttachmentTitle(cloudAttachment as T), attachmentInfo.Icon)
                                {
                                    UploadProgress = 100
                                };
                                itemWithBounds.Item = item;
                                itemWithBounds.SizeDirty = true;
                                attachment.UpdateTask = null;
                                MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, UpdateAfterSuccessfulUpload);
                            }
                        }
                        finally
                        {
                            // The stream is disposed whatever the outcome.
                            if (stream != null)
                            {
                                await stream.DisposeAsync();
                            }
                        }
                    }
                    catch (NotDownloadedException)
                    {
                        // If the content could not be fetched, a message is shown only when no
                        // cancellation was requested.
                        string errorMessage = (CloudAttachmentUpdateCancellationTokenSource.IsCancellationRequested ? null : Resources.UI.Mail.TheAttachmentCannotBeDownloaded);
                        CompleteUploading(itemWithBounds, originalTitle, errorMessage);
                    }
                    catch (Exception ex) when (ex is TaskCanceledException || ex is OperationCanceledException)
                    {
                        // Cancellation restores the item without a message.
                        CompleteUploading(itemWithBounds, originalTitle, null);
                    }
                    catch (Exception ex)
                    {
                        // Other failures go to the error reporter, then the item is restored
                        // without a message.
                        Program.ErrorReporterFactory.Create().ReportException(ex);
                        CompleteUploading(itemWithBounds, originalTitle, null);
                    }
                });
                attachment.UpdateTask = updateTask;
            }
        }
        // Shared failure path. It clears UpdateTask, restores the title and marks the size for
        // measuring again on the worker thread, then shows any message and refreshes layout on the
        // UI thread. The message box caption is the cancel upload text.
        void CompleteUploading(ItemWithBounds uploadedItem, string title, string errorMessage = null)
        {
            (uploadedItem.Item.Attachment as Attachment).UpdateTask = null;
            uploadedItem.Item.Title = title;
            uploadedItem.SizeDirty = true;
            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
            {
                if (errorMessage != null)
                {
                    MailClient.Common.UI.MessageBox.Show(this, errorMessage, Controls_base.AttachmentsCloudAttachmentCancelUpload);
                }
                PerformLayout();
                Invalidate();
            });
        }
        // Runs on the UI thread after a successful upload so hover, layout and paint see the
        // replaced item.
        void UpdateAfterSuccessfulUpload()
        {
            OnItemsChanged(EventArgs.Empty);
            PerformLayout();
            Invalidate();
        }
    }

    /// <summary>
    /// Converts a cloud link item back to a regular attachment in the background. Only a
    /// ControlAttachmentsMail can create the attachment, so any other subclass gets
    /// NotImplementedException; a non-cloud item is ignored.
    /// </summary>
    private void ChangeCloudAttachmentToRegularAttachment(ItemWithBounds itemWithBounds)
    {
        if (this is ControlAttachmentsMail controlAttachmentsMail)
        {
            AttachmentInfo attachmentInfo = itemWithBounds.Item;
            if (!(attachmentInfo.Attachment is CloudAttachment cloudAttachment))
            {
                return;
            }
            Task updateTask = Task.Run(async () =>
            {
                try
                {
                    // A link pointing at an existing local file is used as is. Otherwise the file
                    // is downloaded into a new temporary subfolder under a name made valid for the
                    // file system and copied with a 64 KiB buffer, with progress at half until the
                    // copy finishes.
                    string path = cloudAttachment.SharedLink.FullFilePath;
                    if (!File.Exists(path))
                    {
                        attachmentInfo.UploadProgress = 50;
                        MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                        {
                            Invalidate();
                        });
                        string temporaryFolder = TemporaryFilesManager.CreateTemporarySubfolder();
                        path = Path.Combine(temporaryFolder, PathUtils.CreateValidFilename(cloudAttachment.FileName ?? string.Empty));
                        using FileStream streamToCopyInto = File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                        await (await Program.CloudStorageManager.GetCloudStorageProviderForConfigurationUid(cloudAttachment.SharedLink.ConfigurationUid).DownloadAsync(cloudAttachment.SharedLink, CloudAttachmentUpdateCancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false)).CopyToAsync(streamToCopyInto, 65536).ConfigureAwait(continueOnCapturedContext: false);
                        streamToCopyInto.Close();
                        attachmentInfo.UploadProgress = 100;
                    }
                    (Attachment, SharedFileInputStream) tuple = controlAttachmentsMail.CreateAttachmentFromFileName(path);
                    Attachment regularAttachment = tuple.Item1;
                    SharedFileInputStream sharedStream = tuple.Item2;
                    AttachmentInfo regularAttachmentInfo = new AttachmentInfo(regularAttachment as T, GetAttachmentTitle(regularAttachment as T), attachmentInfo.Icon);
                    temporaryStreams.Add(sharedStream);
                    itemWithBounds.Item = regularAttachmentInfo;
                    itemWithBounds.SizeDirty = true;
                    MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                    {
                        OnItemsChanged(EventArgs.Empty);
                        PerformLayout();
                        Invalidate();
                    });
                }
                catch (TaskCanceledException)
                {
                    // Cancellation clears the running marker and leaves the cloud item in place.
                    cloudAttachment.UpdateTask = null;
                }
            });
            // Stored after the task starts; the menu checks UpdateTask to hide link actions and
            // offer cancelling.
            cloudAttachment.UpdateTask = updateTask;
            return;
        }
        throw new NotImplementedException();
    }

    /// <summary>
    /// Asks for a password in a modal dialog and applies it only when the dialog ends with OK.
    /// </summary>
    private void SetPasswordForCloudAttachment(ICloudStorageProvider provider, CloudAttachment cloudAttachment)
    {
        using FormPasswordInputDialog formPasswordInputDialog = new FormPasswordInputDialog(Controls_base.AttachmentsCloudAttachmentPasswordDialogDescription);
        if (formPasswordInputDialog.ShowDialog() == DialogResult.OK)
        {
            SetPasswordForCloudAttachment(provider, cloudAttachment, formPasswordInputDialog.Password);
        }
    }

    /// <summary>
    /// Applies a password to the shared link in the background; the remove item passes an empty
    /// string. When the provider returns a link, it replaces the old one, and any error message on
    /// it is shown once and then cleared so it is not shown again.
    /// </summary>
    private void SetPasswordForCloudAttachment(ICloudStorageProvider provider, CloudAttachment cloudAttachment, string password)
    {
        Task updateTask = Task.Run(async () =>
        {
            try
            {
                var sharedLink = await provider.SetPasswordProtection(cloudAttachment.SharedLink, password, CloudAttachmentUpdateCancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
                if (sharedLink != null)
                {
                    cloudAttachment.SharedLink = sharedLink;
                    cloudAttachment.UpdateTask = null;
                    MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                    {
                        if (!string.IsNullOrEmpty(cloudAttachment.SharedLink.LastErrorMessage))
                        {
                            MailClient.Common.UI.MessageBox.Show(this, cloudAttachment.SharedLink.LastErrorMessage, Controls_base.AttachmentsCloudAttachmentSetPassword);
                            cloudAttachment.SharedLink.LastErrorMessage = null;
                        }
                        OnItemsChanged(EventArgs.Empty);
                    });
                }
            }
            catch (TaskCanceledException)
            {
                cloudAttachment.UpdateTask = null;
            }
        });
        cloudAttachment.UpdateTask = updateTask;
    }

    /// <summary>
    /// Two provider types are given a date-only dialog; all others are asked for date and time.
    /// Nothing changes unless the dialog ends with OK.
    /// </summary>
    private void SetExpirationDateForCloudAttachmentFromForm(ICloudStorageProvider provider, CloudAttachment cloudAttachment)
    {
        DateTimeSelectFormMode dateTimeSelectFormMode = DateTimeSelectFormMode.CloudAttachmentExpirationDateTime;
        if (provider is OwnCloudCloudStorageProvider || provider is LeitzCloudCloudStorageProvider)
        {
            dateTimeSelectFormMode = DateTimeSelectFormMode.CloudAttachmentExpirationDate;
        }
        using formDateTimeSelect formDateTimeSelect = new formDateTimeSelect(dateTimeSelectFormMode);
        if (formDateTimeSelect.ShowDialog() == DialogResult.OK)
        {
            SetExpirationDateForCloudAttachment(provider, cloudAttachment, formDateTimeSelect.SelectedDate);
        }
    }

    /// <summary>
    /// Same pattern as setting a password: a null date clears the expiry, a returned link replaces
    /// the old one, and its error, if any, is shown once and then cleared.
    /// </summary>
    private void SetExpirationDateForCloudAttachment(ICloudStorageProvider provider, CloudAttachment cloudAttachment, DateTime? dateToSet)
    {
        Task updateTask = Task.Run(async () =>
        {
            try
            {
                var sharedLink = await provider.SetExpirationDate(cloudAttachment.SharedLink, dateToSet, CloudAttachmentUpdateCancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
                if (sharedLink != null)
                {
                    cloudAttachment.SharedLink = sharedLink;
                    cloudAttachment.UpdateTask = null;
                    MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                    {
                        if (!string.IsNullOrEmpty(cloudAttachment.SharedLink.LastErrorMessage))
                        {
                            MailClient.Common.UI.MessageBox.Show(this, cloudAttachment.SharedLink.LastErrorMessage, Controls_base.AttachmentsCloudAttachmentSetExpirationDate);
                            cloudAttachment.SharedLink.LastErrorMessage = null;
                        }
                        OnItemsChanged(EventArgs.Empty);
                    });
                }
            }
            catch (TaskCanceledException)
            {
                cloudAttachment.UpdateTask = null;
            }
        });
        cloudAttachment.UpdateTask = updateTask;
    }

    private void SetAllowEditForCloudAttachment(ICloudStorageProvider provider, CloudAttachment cloudAttachment)
    {
        // A link with a password or an expiry asks for confirmation first; choosing Cancel leaves
        // the link unchanged.
        if ((cloudAttachment.SharedLink.PasswordProtected || cloudAttachment.SharedLink.ExpirationDate.HasValue) && MailClient.Common.UI.MessageBox.Show(this, Controls_base.AttachmentsCloudAttachmentAllowEditLostSettingsDetail, Controls_base.AttachmentsCloudAttachmentAllowEditLostSettingsCaption, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
        {
            return;
        }
        Task updateTask = Task.Run(async () =>
        {
            try
            {
                // Requests the opposite of the current edit right, so each click toggles it.
                var sharedLink = await provider.SetFileEditRights(cloudAttachment.SharedLink, !cloudAttachment.SharedLink.CanEdit, CloudAttachmentUpdateCancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
                if (sharedLink != null)
                {
                    cloudAttachment.SharedLink = sharedLink;
                    cloudAttachment.UpdateTask = null;
                    MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
                    {
                        if (!string.IsNullOrEmpty(cloudAttachment.SharedLink.LastErrorMessage))
                        {
                            MailClient.Common.UI.MessageBox.Show(this, cloudAttachment.SharedLink.LastErrorMessage, Controls_base.AttachmentsCloudAttachmentAllowEdit);
                            cloudAttachment.SharedLink.LastErrorMessage = null;
                        }
                        OnItemsChanged(EventArgs.Empty);
                    });
                }
            }
            catch (TaskCanceledException)
            {
                cloudAttachment.UpdateTask = null;
            }
        });
        cloudAttachment.UpdateTask = updateTask;
    }

    private void menuItemOpenAttachments_Click(object sender, EventArgs e)
    {
        OpenAttachments(all: false);
    }

    private void PreviewAttachments_Click(object sender, EventArgs e)
    {
        PreviewAttachments(all: false);
    }

    private void menuItemSaveAttachments_Click(object sender, EventArgs e)
    {
        SaveAttachments(all: false);
    }

    private void menuItemCopyAttachments_Click(object sender, EventArgs e)
    {
        CopyToClipboard();
    }

    private void menuItemRemove_Click(object sender, EventArgs e)
    {
        removeSelectedItems();
    }

    private void menuItemSelectAll_Click(object sender, EventArgs e)
    {
        selectAll();
    }

    private void menuItemOpenAllAttachments_Click(object sender, EventArgs e)
    {
        OpenAttachments(all: true);
    }

    private void menuItemSaveAllAttachments_Click(object sender, EventArgs e)
    {
        SaveAttachments(all: true);
    }

    /// <summary>
    /// Inside a FormPopup, message boxes are owned by the popup's owner rather than by this
    /// control.
    /// </summary>
    protected IWin32Window getMessageBoxOwner()
    {
        IWin32Window messageBoxOwner = this;
        if (base.ParentForm is FormPopup formPopup)
        {
            messageBoxOwner = formPopup.Owner.EnsureNotNull();
        }
        return messageBoxOwner;
    }

    /// <summary>
    /// Creates the component container and the context menu, and hooks up the Opening handler that
    /// builds the menu's items. The MemberNotNull attributes tell nullable analysis that both
    /// fields are set once it returns.
    /// </summary>
    [MemberNotNull("components")]
    [MemberNotNull("contextMenuStripAttachment")]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        contextMenuStripAttachment = new MailClient.Common.UI.Controls.ContextMenuStripEx(components);
        SuspendLayout();
        contextMenuStripAttachment.Name = "contextMenuStripAttachment";
        contextMenuStripAttachment.Size = new System.Drawing.Size(153, 26);
        contextMenuStripAttachment.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripAttachment_Opening);
        base.Name = "ControlAttachments";
        ResumeLayout(performLayout: false);
    }

    /// <summary>
    /// Subclasses must override this. The upload and conversion paths call it to title the
    /// replacement item, and the base version throws.
    /// </summary>
    protected virtual string GetAttachmentTitle(T attachment)
    {
        throw new NotImplementedException();
    }
}
