/*
 * Backs an HTML editor control. It rotates or flips the selected image, shows floating paste,
 * image and table popups next to the selection, keeps toolbar buttons in step with the formatting
 * at the caret, and lets the user add or remove toolbar buttons. The browser reports attributes
 * and selection geometry through callbacks. Those callbacks then update WinForms controls that sit
 * over the browser. Each popup is placed by scaling the page coordinates by the DPI factor and the
 * zoom, then offsetting them by the browser's bounds. A popup is shown only when it lands below
 * the edit toolbar.
 */
using HtmlEditorControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using HtmlOperations = MailClient.HtmlOperations;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.Resources.UI;
using MailClient.UI.DataObjects;
using MailClient.Utils;
using MailClient.Attachments;
using Licensing.Zaltavex;
using MailClient.UI.Controls.ToolStripButtons;
using CefGlue = Xilium.CefGlue;
using Microsoft.Extensions.DependencyInjection;
using System.IO;
using System.Runtime.InteropServices;
using MailClient.Common.UI.Forms;
using MailClient.Settings;
using System.Text.Encodings.Web;
using System.Text;
using Xilium.CefGlue;

namespace MailClient.UI.Controls
{
    public partial class ControlHtmlEditor
    {
        private void transformImage(RotateFlipType rotateFlip)
        {
            htmlEditorBrowser.GetImageAttributes(delegate (HtmlImageProperty imageProp)
            {
                // Declared outside the try so the finally block can hand it back to the same
                // handler that opened it.
                Stream stream = null;
                IImageHandler imageHandler = GetImageHandler(imageProp.Src);
                try
                {
                    if (imageHandler != null)
                    {
                        // Remote images need the user's consent first. Declining returns before a
                        // stream is opened, so the finally block finds a null stream and does
                        // nothing.
                        if ((imageHandler is RemoteImageHandler) && (MailClient.Common.UI.MessageBox.Show(this, Controls_base.TheImageIsStoredRemotely, Controls_base.TransformImage, MessageBoxButtons.YesNo) != DialogResult.Yes))
                        {
                            return;
                        }
                        stream = imageHandler.GetDataStream();
                        string ext = Path.GetExtension(imageHandler.GetName());
                        if (stream != null)
                        {
                            // A random base name is kept with the original extension, so
                            // Image.Save picks the encoder from that extension and the file type
                            // matches the source.
                            string newFileName = TemporaryFilesManager.GetTemporaryFileName(Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ext, false);
                            
                            // Recorded before decoding, so the bytes consumed by Image.FromStream
                            // can be measured afterwards.
                            long streamPosition = stream.Position;
                            using (Image image = Image.FromStream(stream))
                            {
                                // Captured before RotateFlip so a change of orientation can be
                                // detected below.
                                Size realSize = image.Size;

                                image.RotateFlip(rotateFlip);

                                if (WebBrowser.InsertImagesAsBase64Encoded)
                                {
                                    // The difference in stream position from before to after
                                    // decoding. It is passed on as the length of the image data.
                                    long length = stream.Position - streamPosition;
                                    htmlEditorBrowser.SetImageSrcNoValidation(sb =>
                                    {
                                        sb.GetBase64EncodedImageSource(image, newFileName, length);
                                    });
                                }
                                else
                                {
                                    image.Save(newFileName);
                                    string formatForImageTag = "file://" + newFileName.Replace("\\", @"/");

                                    htmlEditorBrowser.SetImageSrc(formatForImageTag);
                                }

                                // The size changes only when a 90 or 270 degree rotation is
                                // applied to a non-square image. For example, 200x100 becomes
                                // 100x200. Flips, 180 degree rotations and square images skip
                                // this, and the displayed size stays as it was.
                                if (image.Size != realSize)
                                {
                                    // Swaps the height and width of the size reported by the
                                    // browser, so the displayed box follows the new orientation.
                                    htmlEditorBrowser.SetImageSize(new Size(imageProp.RealSize.Height, imageProp.RealSize.Width));
                                }
                            }
                        }

                        htmlEditorBrowser.RaiseModified();
                    }
                }
                catch { }
                finally
                {
                    // Both must be non-null because only the handler that produced the stream
                    // closes it. Streams from declined remote images or failed lookups are never
                    // opened.
                    if (stream != null && imageHandler != null)
                    {
                        imageHandler.CloseDataStream(stream);
                    }
                }
            }, true);
        }

        /// <summary>
        /// Virtual, so a subclass can return its own handler for a URI. The default asks
        /// ImageHandlerFactory. A null result makes transformImage do nothing.
        /// </summary>
        protected virtual IImageHandler GetImageHandler(string uri)
        {
            return ImageHandlerFactory.GetImageHandler(uri);
        }

        private void createImageDropDown()
        {
            // Cleared first so that repeated calls rebuild the submenu instead of appending
            // duplicates.
            menuItem_Context_Image.DropDownItems.Clear();
            copyMenuItems(buttonImageOptions.DropDownItems, menuItem_Context_Image.DropDownItems);
        }

        /// <summary>
        /// Recursively mirrors a menu tree into another collection. Each copy gets the original's
        /// text, Tag and Checked state, but no image. Clicking a copy calls PerformClick on the
        /// original, so all behaviour stays in the original items' handlers. Checked is a snapshot
        /// taken at copy time, so the copies must be rebuilt to reflect later changes.
        /// </summary>
        private void copyMenuItems(ToolStripItemCollection source, ToolStripItemCollection destination)
        {
            foreach (ToolStripItem item in source)
            {
                if (item is ToolStripSeparator)
                {
                    // A new separator is created instead of adding the original, because a
                    // ToolStripItem can belong to only one collection, and adding it elsewhere
                    // would take it out of the source menu.
                    destination.Add(new ToolStripSeparator());
                }
                else
                {
                    ToolStripItem copy = destination.Add(item.Text, null, (a, b) => item.PerformClick());
                    copy.Tag = item.Tag;
                    if (item is ToolStripMenuItem)
                    {
                        ((ToolStripMenuItem)copy).Checked = ((ToolStripMenuItem)item).Checked;
                        if (((ToolStripMenuItem)item).HasDropDownItems)
                        {
                            copyMenuItems(((ToolStripMenuItem)item).DropDownItems, ((ToolStripMenuItem)copy).DropDownItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the align button show the icon and text of the first checked alignment item. An
        /// ImageList takes precedence over a single Image. If no item is checked, the button keeps
        /// its previous look.
        /// </summary>
        private void setTextAlignButton()
        {
            foreach (ToolStripMenuItemEx item in stripButton_TextAlign.DropDownItems)
            {
                if (item.Checked)
                {
                    if (item.ImageList != null)
                    {
                        stripButton_TextAlign.ImageList = item.ImageList;
                    }
                    else
                    {
                        stripButton_TextAlign.Image = item.Image;
                    }
                    stripButton_TextAlign.Text = item.Text;
                    break;
                }
            }
        }

        /// <summary>
        /// Decides whether the paste options popup is worth showing, by counting the choices the
        /// clipboard offers. HTML or RTF adds two (with and without formatting). Plain text adds
        /// two more, even though WithoutFormat may already be set. A bitmap adds one.
        /// </summary>
        private void updatePastePopupButton()
        {
            PasteFormat availableFormats = PasteFormat.None;
            int numOfFormats = 0;
            try
            {
                IDataObject clipboardData = MailClient.UI.DataObjects.BaseDataObject.GetClipboardDataObject();
                if (clipboardData.GetDataPresent("HTML Format") || clipboardData.GetDataPresent("Rich Text Format"))
                {
                    availableFormats |= PasteFormat.WithFormat;
                    availableFormats |= PasteFormat.WithoutFormat;
                    numOfFormats += 2;
                }

                if (clipboardData.GetDataPresent("Text"))
                {
                    availableFormats |= PasteFormat.Plain;
                    availableFormats |= PasteFormat.WithoutFormat;
                    numOfFormats += 2;
                }

                if (clipboardData.GetDataPresent("Bitmap"))
                {
                    availableFormats |= PasteFormat.Image;
                    numOfFormats++;
                }
            }
            catch (ExternalException)
            {
                // DataObject not available
            }

            // A single option needs no popup. For example, a bitmap-only clipboard counts 1 and is
            // hidden, while text alone counts 2 and shows the button.
            if (numOfFormats <= 1)
            {
                hidePastePopup();
            }
            else
            {
                updatePasteButtonPosition();
                buttonPaste.AvailableFormats = availableFormats;
            }
        }

        /// <summary>
        /// Asks the page for the caret coordinates and moves the paste button there. With
        /// showIfNotAlreadyVisible set to false, the call only repositions a button that is already
        /// shown, for example after scrolling. OnShowPasteOptions is raised only when the button
        /// was hidden.
        /// </summary>
        private void updatePasteButtonPosition(bool showIfNotAlreadyVisible = true)
        {
            if (!showIfNotAlreadyVisible && !buttonPaste.Visible)
            {
                return;
            }

            if (!buttonPaste.Visible)
            {
                htmlEditorBrowser.OnShowPasteOptions();
            }

            // The page replies with a string of the form "x|y". A null reply gives index 0, and a
            // reply without a separator gives -1. Both fall through to hidePastePopup.
            WebBrowser.EvaluateJavaScript($"if (typeof(getSelectionCoords) !== 'undefined') getSelectionCoords();", (message) =>
            {
                using CefListValue arguments = message.Arguments;
                string posStr = arguments.GetString(0);
                int index = posStr?.IndexOf('|') ?? 0;
                if (index > 0)
                {
                    int.TryParse(posStr.AsSpan(0, index), out int x);
                    int.TryParse(posStr.AsSpan(index + 1), out int y);

                    float scaleFactor = ScaleUtils.GetScaleFactor(this).Width;
                    // Page pixels become control pixels. For example, with a 1.5 scale factor and
                    // 200 zoom, x = 100 becomes 1.5 * 100 * 200 / 100 = 300.
                    x = (int)(scaleFactor * x * Zoom / 100f);
                    y = (int)(scaleFactor * y * Zoom / 100f);

                    // Clamped so the button never extends past the right or bottom edge of the
                    // browser area.
                    Point buttonPastePosition = new Point(
                        Math.Min(x + WebBrowser.Left, WebBrowser.Right - buttonPaste.Width),
                        Math.Min(y + WebBrowser.Top, WebBrowser.Bottom - buttonPaste.Height));

                    // When only repositioning, the button's state at the moment the callback runs
                    // is checked. A popup hidden meanwhile by hidePastePopup, which also clears
                    // Enabled, therefore stays hidden.
                    bool shouldBeVisible = showIfNotAlreadyVisible || (buttonPaste.Visible && buttonPaste.Enabled);
                    // A position at or above the bottom of the edit toolbar would cover it, so the
                    // button is hidden there.
                    buttonPaste.Visible = shouldBeVisible && buttonPastePosition.Y > toolStrip_Edit.Bottom;
                    buttonPaste.Location = buttonPastePosition;
                    // Re-enabled even when hidden, so a later call with showIfNotAlreadyVisible
                    // set to false still treats the popup as active.
                    buttonPaste.Enabled = true;
                    if (buttonPaste.Visible)
                    {
                        buttonPaste.BringToFront();
                    }
                    // An open format dropdown must not stay floating once its button has been
                    // hidden.
                    if (buttonPaste.DropDown != null && buttonPaste.DropDown.Visible && !buttonPaste.Visible)
                    {
                        buttonPaste.DropDown.Close();
                    }
                }
                else
                {
                    hidePastePopup();
                }
            });
        }

        /// <summary>
        /// Places the image options button at the selected image. It returns at once while the
        /// button is disabled, which hideImagePopup does. The page reports the bounds as a list of
        /// x, y, width and height.
        /// </summary>
        private void updateImageButtonPosition()
        {
            if (!buttonImageOptions.Enabled)
            {
                return;
            }

            string getPositionJs = $"if (typeof(getSelectedNodeBounds) !== 'undefined') getSelectedNodeBounds();";
            WebBrowser.EvaluateJavaScript(getPositionJs, (message) =>
            {
                using var arguments = message.Arguments;
                using var list = arguments.GetList(0);
                if (list is null)
                {
                    return;
                }

                float scaleFactor = ScaleUtils.GetScaleFactor(this).Width;

                int posX = (int)(scaleFactor * list.GetInt(0) * Zoom / 100f);
                int posY = (int)(scaleFactor * list.GetInt(1) * Zoom / 100f);
                int width = (int)(scaleFactor * list.GetInt(2) * Zoom / 100f);
                int height = (int)(scaleFactor * list.GetInt(3) * Zoom / 100f);

                int x = posX + WebBrowser.Left;

                // A large image gets the button at its top-left corner. A small one gets it below
                // the image so the image stays visible. For example, with a 24x24 button, a 40x30
                // image is not larger than 48 in either direction, so y = posY + 30.
                int y = width > buttonImageOptions.Width * 2 || height > buttonImageOptions.Height * 2 ? posY : posY + height;
                y += WebBrowser.Top;

                // If the button would extend past the bottom of the control, it moves to just
                // above the image instead.
                if (y + buttonImageOptions.Height > Height)
                {
                    y = WebBrowser.Top + posY - buttonImageOptions.Height;
                }

                buttonImageOptions.Visible = y > toolStrip_Edit.Bottom;
                buttonImageOptions.Location = new Point(x, y);
                buttonImageOptions.BringToFront();
            });
        }

        /// <summary>
        /// Places the floating table toolbar under the selected cells, or above them when there is
        /// no room below. It then refreshes the toolbar's shading colour and menus from the table
        /// selection. It does nothing while the toolbar is disabled, or when the selection is not
        /// inside a table.
        /// </summary>
        private void updateTableToolbarPosition()
        {
            if (!toolStrip_TableEdit.Enabled)
            {
                return;
            }

            string getPositionJs = $"if (typeof(getSelectionBounds) !== 'undefined') getSelectionBounds();";
            WebBrowser.EvaluateJavaScript(getPositionJs, (message) =>
            {
                using var arguments = message.Arguments.EnsureNotNull();
                using var list = arguments.GetList(0);
                if (list is null)
                {
                    return;
                }

                float scaleFactor = ScaleUtils.GetScaleFactor(this).Width;

                int posX = (int)(scaleFactor * list.GetInt(0) * Zoom / 100f);
                int posY = (int)(scaleFactor * list.GetInt(1) * Zoom / 100f);
                int selectedWidth = (int)(scaleFactor * list.GetInt(2) * Zoom / 100f);
                int selectedHeight = (int)(scaleFactor * list.GetInt(3) * Zoom / 100f);

                htmlEditorBrowser.GetTableSelectionAttributes(delegate (HtmlSelectionProperty selection)
                {
                    if (!selection.TableSelection.TableSelected)
                    {
                        return;
                    }

                    // An unbounded constraint gives the toolbar's natural size, so the layout math
                    // below uses its full width and height.
                    Size toolstripSize = toolStrip_TableEdit.GetPreferredSize(new Size(int.MaxValue, int.MaxValue));

                    // The 15 pixel gap is scaled for DPI, so it keeps the same physical size on
                    // high-DPI screens.
                    int margin = ScaleUtils.Scale(this, 15);
                    // Keeps the right edge inside the control, and shifts the toolbar left when
                    // the selection sits near the right side.
                    int x = Math.Min(Width - toolstripSize.Width, posX + WebBrowser.Left + margin);
                    int y = posY + WebBrowser.Top + selectedHeight + margin;
                    if (y + toolstripSize.Height > Height)
                    {
                        // Flipped above the selection, keeping the same margin, when placing it
                        // below would overflow the control's height.
                        y = WebBrowser.Top + posY - toolstripSize.Height - margin;
                    }

                    stripButton_Table_Shading.Color = selection.TableSelection.CellBgColor;
                    setTableMenuItemsTo(stripButton_Table_Align.DropDownItems,
                        stripButton_Table_Border.DropDownItems,
                        stripButton_Table_Insert.DropDownItems,
                        stripButton_Table_Delete.DropDownItems);
                    updateTableMenuItems(selection.TableSelection);

                    toolStrip_TableEdit.Visible = y > toolStrip_Edit.Bottom;
                    // The Math.Max with 0 keeps the left edge from going negative when the toolbar
                    // is wider than the control.
                    toolStrip_TableEdit.Location = new Point(Math.Min(Math.Max(Width - toolstripSize.Width, 0), x), y);
                    toolStrip_TableEdit.BringToFront();
                }
                );
            });
        }

        /// <summary>
        /// The browser is notified only when the button actually goes from visible to hidden, so
        /// repeated calls do not raise OnHidePasteOptions again.
        /// </summary>
        private void hidePastePopup()
        {
            bool pasteButtonWasVisible = buttonPaste.Visible;
            // Clearing Enabled is what makes updatePasteButtonPosition(false) treat the popup as
            // dismissed.
            buttonPaste.Visible = buttonPaste.Enabled = false;
            if (pasteButtonWasVisible && !buttonPaste.Visible)
            {
                htmlEditorBrowser.OnHidePasteOptions();
            }
        }

        private void hideImagePopup()
        {
            // With Enabled cleared, updateImageButtonPosition returns early until the button is
            // enabled again.
            buttonImageOptions.Visible = buttonImageOptions.Enabled = false;
        }

        private void hideTablePopup()
        {
            // With Enabled cleared, updateTableToolbarPosition returns early until the toolbar is
            // enabled again.
            toolStrip_TableEdit.Visible = toolStrip_TableEdit.Enabled = false;
        }

        private void htmlEditor_SelectionChanged(object sender, EventArgs e)
        {
            updateToolStripBySelection();
        }

        /// <summary>
        /// Nests three browser queries: font attributes, then colours, then list type. That way
        /// every value is in hand before SafeBeginInvoke applies them all together to the toolbar
        /// on the UI thread.
        /// </summary>
        private void updateToolStripBySelection()
        {
            htmlEditorBrowser.GetFontAttributes(delegate (HtmlFontProperty prop)
            {
                htmlEditorBrowser.GetFontColor(delegate (Color textClr, Color backClr)
                {
                    htmlEditorBrowser.GetListAttributes(delegate (string listType)
                    {
                        this.SafeBeginInvoke(delegate ()
                        {
                            // Takes the first family from a CSS font list. For example, "'Segoe
                            // UI', Arial" has a comma at index 10. The slice "'Segoe UI'" is then
                            // trimmed of spaces and single quotes, giving Segoe UI. A
                            // double-quoted family is stripped by the next trim.
                            var name = prop.Name.AsSpan();
                            int comma = name.IndexOf(',');
                            if (comma > 0)
                            {
                                name = name[..comma].Trim(" '");
                            }
                            name = name.Trim('"');
                            stripButton_Font.SelectedFont = name.ToString();

                            // A zero point size means the size is unknown, and the size box keeps
                            // its last value.
                            if (prop.RealSizePoint != 0)
                            {
                                // If the document's unit matches the UI unit, RealSize is used
                                // as-is. If the UI works in points, the point size is used.
                                // Otherwise points are converted to pixels at 96/72. For example,
                                // 12pt becomes 16. Each result is rounded to one decimal place.
                                if (CommonUIUtils.UIFontUnit == prop.RealSizeUnit)
                                {
                                    stripButton_Font.FontSize = (float)Math.Round(prop.RealSize * 10) / 10;
                                }
                                else if (CommonUIUtils.UIFontUnit == HtmlOperations.GraphicsUnit.Point)
                                {
                                    stripButton_Font.FontSize = (float)Math.Round(prop.RealSizePoint * 10) / 10;
                                }
                                else
                                {
                                    stripButton_Font.FontSize = (float)Math.Round(prop.RealSizePoint * 96 / 72 * 10) / 10;
                                }
                            }

                            stripButton_Bold.Checked = prop.Bold;
                            stripButton_Italic.Checked = prop.Italic;
                            stripButton_Underline.Checked = prop.Underline;
                            stripButton_Strikeout.Checked = prop.Strikeout;
                            stripButton_Font.TextColor = textClr;
                            stripButton_Font.BackgroundColor = backClr;
                            stripButton_LeftToRight.Checked = prop.Direction == HtmlTextDirection.LeftToRight;
                            stripButton_RightToLeft.Checked = prop.Direction == HtmlTextDirection.RightToLeft;

                            menuItem_TextAlign_Left.Checked = prop.TextAlignment == HtmlTextAlignment.Left;
                            menuItem_TextAlign_Center.Checked = prop.TextAlignment == HtmlTextAlignment.Center;
                            menuItem_TextAlign_Right.Checked = prop.TextAlignment == HtmlTextAlignment.Right;
                            menuItem_TextAlign_Justify.Checked = prop.TextAlignment == HtmlTextAlignment.Justify;
                            setTextAlignButton();

                            setCheckedListType(listType);
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Ticks the list style matching the caret across the four list menus on the toolbar and in
        /// the context menu. An item is checked when its Tag string equals listType. A null
        /// listType matches every item whose Tag is not a string.
        /// </summary>
        private void setCheckedListType(string listType)
        {
            List<ToolStripItem> menuItems = new List<ToolStripItem>();
            menuItems.AddRange(stripButton_OrderedList.DropDownItems.Cast<ToolStripItem>());
            menuItems.AddRange(stripButton_UnorderedList.DropDownItems.Cast<ToolStripItem>());
            menuItems.AddRange(menuItem_Context_Format_OrderedList.DropDownItems.Cast<ToolStripItem>());
            menuItems.AddRange(menuItem_Context_Format_UnorderedList.DropDownItems.Cast<ToolStripItem>());
            foreach (ToolStripItem item in menuItems)
            {
                if (item is ToolStripMenuItem)
                {
                    ((ToolStripMenuItem)item).Checked = item.Tag as string == listType;
                }
            }
        }

        private void toolStrip_Edit_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel separator in the theme's LightLine colour along the bottom row of
            // the edit toolbar.
            using (Pen pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
            {
                e.Graphics.DrawLine(pen, 0, toolStrip_Edit.Height - 1, Width, toolStrip_Edit.Height - 1);
            }
        }

        private void toolStrip_buttons_Paint(object sender, PaintEventArgs e)
        {
            // Same bottom separator line for the buttons toolbar.
            using (Pen pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
            {
                e.Graphics.DrawLine(pen, 0, toolStrip_buttons.Height - 1, Width, toolStrip_buttons.Height - 1);
            }
        }


        /// <summary>
        /// Prepares the customize menu for the item under the mouse. Subscribers to
        /// ToolBarEditContextMenuOpening decide through RemoveButtonEnabled whether removal is
        /// allowed. The item is stored in the menu's Tag for the add and remove handlers.
        /// </summary>
        private void toolStrip_Edit_BeforeContextMenuOpen(object sender, MailClient.Common.UI.Controls.ControlToolStrip.BeforeContextMenuOpenEventArgs e)
        {
            ToolBarEditContextMenuOpeningEventArgs args = new ToolBarEditContextMenuOpeningEventArgs(e.SelectedItem);
            ToolBarEditContextMenuOpening?.Invoke(this, args);

            contextMenu_ToolStripCustomize.Tag = e.SelectedItem;

            // Only a real button can be removed. Separators, the overflow "more" button and empty
            // space cannot.
            menuItem_RemoveButton.Visible = e.SelectedItem != null
                && !(e.SelectedItem is MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator)
                && !toolStrip_Edit.IsMoreButton(e.SelectedItem as MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton);
            menuItem_RemoveButton.Enabled = args.RemoveButtonEnabled;

            menuItem_Context_PasteAsQuote.Visible = ShowPasteAsQuote;

            menuItem_AddButton.DropDownItems.Clear();

            // The Add submenu lists the visible items that were moved to BottomLeft by
            // menuItem_RemoveButton_Click. Items in the "customize" group are left out.
            foreach (MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem item in Toolbar.GetGroupedItems().Where(item => item.Position == MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.BottomLeft && item.Visibility == MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Visible))
            {
                if (item.GroupKey == "customize")
                {
                    continue;
                }
                ToolStripItem dropDownItem;
                if (item is MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator)
                {
                    // A separator is skipped while the submenu is still empty, so the list never
                    // starts with one.
                    if (menuItem_AddButton.DropDownItems.Count == 0)
                    {
                        continue;
                    }
                    dropDownItem = new ToolStripSeparator();
                }
                else
                {

                    var menuItem = new ToolStripMenuItemEx(!string.IsNullOrEmpty(item.DisplayText) ? item.DisplayText : item.Text);
                    if (item is MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button)
                    {
                        menuItem.ImageList = button.ImageList;
                    }
                    dropDownItem = menuItem;
                }
                dropDownItem.Tag = item;
                menuItem_AddButton.DropDownItems.Add(dropDownItem);
            }

            // The customize button, separator and menu entry are shown only when something handles
            // ToolBarCustomizeNeeded. Otherwise their Visibility is Never.
            bool hasCustomizeEvent = ToolBarCustomizeNeeded != null;
            stripSeparator_Customize.Visible = stripButton_Customize.Visible = menuItem_Customize.Visible = menuItem_Separator.Visible = hasCustomizeEvent;
            stripSeparator_Customize.Visibility = stripButton_Customize.Visibility = hasCustomizeEvent ? MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Visible : MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Never;

            menuItem_AddButton.Enabled = menuItem_AddButton.DropDownItems.Count > 0;
        }

        /// <summary>
        /// Moves the chosen item back onto the top toolbar. It takes the place of the right-clicked
        /// item, or otherwise goes into its own group. The index of the right-clicked item is read
        /// before the removal. For example, with [A,B,C,X], right-clicking B (1) and adding X (3)
        /// gives [A,X,B,C]. With X at 0 and C at 2, X lands after C.
        /// </summary>
        private void menuItem_AddButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem is ToolStripSeparator)
            {
                return; // cannot add separator since user doesn't know its position anyway
            }
            object tag = e.ClickedItem?.Tag;
            if (tag is MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem item)
            {
                MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem contextItem = contextMenu_ToolStripCustomize.Tag as MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem;
                int insertIndex = Toolbar.Items.IndexOf(contextItem);
                int removeIndex = Toolbar.Items.IndexOf(item);
                Toolbar.SuspendLayout();
                Toolbar.Items.RemoveAt(removeIndex);

                if (insertIndex >= 0)
                {
                    Toolbar.Items.Insert(insertIndex, item);
                }
                else if (!string.IsNullOrEmpty(item.GroupKey))
                {
                    MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem lastItemInGroup = Toolbar.Items.LastOrDefault(i => i is MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator && i.GroupKey == item.GroupKey && i.Position == MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Top);
                    if (lastItemInGroup != null)
                    {
                        int lastInGroupIndex = Toolbar.Items.IndexOf(lastItemInGroup);
                        if (lastInGroupIndex < removeIndex)
                        {
                            Toolbar.Items.Insert(lastInGroupIndex + 1, item);
                        }
                        else
                        {
                            Toolbar.Items.Insert(lastInGroupIndex, item);
                        }
                    }
                    else
                    {
                        Toolbar.Items.Add(item);
                    }
                }
                else
                {
                    Toolbar.Items.Add(item);
                }

                // Setting the Position to Top is what makes the item a toolbar button again and
                // takes it out of the Add list.
                item.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Top;
                Toolbar.ResumeLayout();
                Toolbar.PerformLayout();

                // The click arguments are passed on so listeners can persist the new layout.
                if (ToolBarChanged != null)
                {
                    ToolBarChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Removing only moves the item to BottomLeft. It stays in Toolbar.Items, which lets the
        /// Add submenu offer it again.
        /// </summary>
        private void menuItem_RemoveButton_Click(object sender, EventArgs e)
        {
            if (contextMenu_ToolStripCustomize.Tag is MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem item)
            {
                item.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.BottomLeft;
                if (ToolBarChanged != null)
                {
                    ToolBarChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Same action as the toolbar's customize button; both just raise ToolBarCustomizeNeeded.
        /// </summary>
        private void menuItem_Customize_Click(object sender, EventArgs e)
        {
            if (ToolBarCustomizeNeeded != null)
            {
                ToolBarCustomizeNeeded(this, e);
            }
        }

        private void stripButton_Customize_Click(object sender, EventArgs e)
        {
            if (ToolBarCustomizeNeeded != null)
            {
                ToolBarCustomizeNeeded(this, e);
            }
        }

        /// <summary>
        /// Forwards the format chosen in the floating paste button to the shared paste routine,
        /// with the flag set to true.
        /// </summary>
        private void buttonPaste_FormatSelected(object sender, ControlToolStripButtonPasteOptions.FormatSelectedEventArgs e)
        {
            Paste_FormatSelected(e.Format, true);
        }
    }
}
