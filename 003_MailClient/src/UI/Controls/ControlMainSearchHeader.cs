using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Themes;
using MailClient.Utils;
using MailClient.UI.Controls.TextBox;
using MailClient.Storage.Application;
using MailClient.Storage.Query.TextConversion;
using MailClient.Resources.UI;


namespace MailClient.UI.Controls {
   /// <summary>
   /// Control that can be used in top right corner of application
   /// to perform search queries and switch between search scopes for it
   /// </summary>
   public class ControlMainSearchHeader : ControlSearchHeader {
      /// <summary>
      /// How many pixels should be left for left folder selector box
      /// </summary>
      public const int LeftFolderSelectorWidth = 100;

      /// <summary>
      /// Default padding for search header.
      /// </summary>
      protected override Padding DefaultPadding => new Padding(0, 1, 0, 1);

      /// <summary>
      /// TextBox object of this search header.
      /// </summary>
      public new ControlMainSearchTextBox MainSearchTextBox => (ControlMainSearchTextBox)SearchTextBox;

      private bool displaySearchScope = false;
      /// <summary>
      /// True if we should display search scope box in the left part
      /// </summary>
      public bool DisplaySearchScope {
         get => this.displaySearchScope;
         set {
            // Layout and repaint only on an actual change, because focus handlers set this
            // repeatedly.
            if (this.displaySearchScope != value) {
               this.displaySearchScope = value;
               PerformLayout();
               Invalidate();
            }
         }
      }

      /// <summary>
      /// Called when we should check if reserving space to left for search scope box
      /// </summary>
      public event EventHandler SearchFocusChanged;

      /// <summary>
      /// The scope box stays visible while the search is focused, the advanced search is open, or a
      /// filter is active, so it does not disappear while a search result is still shown.
      /// </summary>
      internal bool SearchFocusedOrActive => SearchTextBox.ContainsFocus ||
                                             MainSearchTextBox.AdvancedSearchShown ||
                                             SearchTextBox.IsFiltered ||
                                             ActiveControl == SearchTextBox;

      /// <summary>
      /// Creates and returns ControlMainSearchTextBox
      /// </summary>
      protected override ControlSearchTextBox CreateSearchTextBox() {
         var box = new ControlMainSearchTextBox();
         box.CreateFilteredFolderNeeded += this.Box_CreateFilteredFolderNeeded;
         box.AdvancedSearchShownChanged += Box_AdvancedSearchShownChanged;
         box.Enter += Box_Enter;
         box.Leave += Box_Leave;
         return box;
      }

      void Box_Leave(object sender, EventArgs e) {
         // Leave can fire while the handle is being torn down; layout and invalidation are skipped
         // then.
         if (IsHandleCreated) {
            SearchFocusChanged?.Invoke(this, e);
            this.DisplaySearchScope = this.SearchFocusedOrActive;
         }
      }

      void Box_Enter(object sender, EventArgs e) {
         SearchFocusChanged?.Invoke(this, e);
         this.DisplaySearchScope = this.SearchFocusedOrActive;
      }

      void Box_AdvancedSearchShownChanged(object sender, EventArgs e) {
         SearchFocusChanged?.Invoke(this, e);
         this.DisplaySearchScope = this.SearchFocusedOrActive;
      }

      /// <summary>
      /// Called everytime we need to resize the search textbox
      /// </summary>
      protected override void LayoutBox() {
         if (displaySearchScope) {
            var box = (ControlMainSearchTextBox)this.SearchTextBox;
            // place the textbox a bit lower and to the right
            box.Top = Padding.Top;
            var folderWidth = ScaleUtils.Scale(this, LeftFolderSelectorWidth);
            // Leaves half the box height plus one pixel for the rounded left end, then the scaled
            // scope selector width; with a 20 px box and 100 px selector at 100% scale, Left is
            // Padding.Left + 111.
            box.Left = Padding.Left + box.Height / 2 + 1 + folderWidth;

            // and make it smaller
            box.Width = Width - 2 * (box.Height / 2 + 1) - Padding.Horizontal - folderWidth;

            // The suggestion list is positioned relative to the box, so it has to follow when the
            // box moves.
            if (box.SuggestionListShown) {
               box.RefreshSuggestionPosition();
            }
         } else {
            base.LayoutBox();
         }
      }

      private void Box_CreateFilteredFolderNeeded(object sender, CreateFilteredFolderArgs e) {
         OnCreateFilteredFolderNeeded(this, e);
      }

      /// <summary>
      /// Layouts the round rectangle containing the searchbox and the buttons and preset
      /// button if necessary.
      /// </summary>
      /// <returns>The Rect in which the round rectangle may be layed out</returns>
      protected override Rectangle GetRoundRect() {
         Rectangle r = base.GetRoundRect();
         if (displaySearchScope) {
            var folderWidth = ScaleUtils.Scale(this, LeftFolderSelectorWidth);
            // Widens the round rectangle leftwards by the same scaled width LayoutBox reserves, so
            // the scope label is enclosed by the rounded outline.
            r.X -= folderWidth;
            r.Width += folderWidth;
         }
         return r;
      }
      protected override void OnFilterChanged(EventArgs e) {
         base.OnFilterChanged(e);
         Invalidate();
      }

      protected override void OnSearchScopeChanged() {
         base.OnSearchScopeChanged();
         Invalidate();
      }

      /// <summary>
      /// Paints the leftsearch scope box when it should be painted
      /// </summary>
      /// <param name="e">Event args</param>
      protected override void OnPaint(PaintEventArgs e) {
         if (displaySearchScope) {
            // Separator drawn before the base paint so the round rectangle and text box paint over
            // its ends; it sits one pixel left of the text box, on the boundary between scope
            // label and search field.
            e.Graphics.DrawLine(borderPen, SearchTextBox.Left - 1, SearchTextBox.Top, SearchTextBox.Left - 1, SearchTextBox.Bottom - 1);
         }
         base.OnPaint(e);

         if (displaySearchScope) {
            var lineHeight = ScaleUtils.Scale(this, 16);
            var arrowRect = new Rectangle(SearchTextBox.Left - 1 - lineHeight, (Height - lineHeight) / 2 + 1, lineHeight, lineHeight);

            // The label ends half the control height before the arrow, matching the rounded end
            // inset on the left.
            var right = arrowRect.Left - Height / 2;
            var textRect = new Rectangle(Height / 2 - 2, 0, right, Height);

            var itemType = this.SearchedItemType;
            // Chat searches show channel wording; every scope other than the current one is
            // labelled as all channels for chats.
            var typeString =
                  GetFolderRestrictionType() switch {
                     FolderRestrictionType.CurrentFolder => itemType == ItemType.Chat ? MailClient.Resources.UI.Chat.SearchCurrentChannel : menuItem_Search_CurrentFolder.Text,
                     FolderRestrictionType.AllFolders => itemType == ItemType.Chat ? MailClient.Resources.UI.Chat.SearchAllChannels : menuItem_Search_AllFolder.Text,
                     FolderRestrictionType.CurrentFolderWithSubfolders => itemType == ItemType.Chat ? MailClient.Resources.UI.Chat.SearchAllChannels : Controls_base.Subfolders,
                     FolderRestrictionType.CustomFolderSelection => itemType == ItemType.Chat ? MailClient.Resources.UI.Chat.SearchAllChannels : MailClient.Resources.UI.Forms.Custom,
                     _ => string.Empty,
                  }
            ;
            TextRendererEx.DrawText(e.Graphics, typeString, Font, textRect, ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter);

            var arrowImage = ImageResources.ArrowDown.GetSuitableImageForSize(e.Graphics, new Size(lineHeight, lineHeight), ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme);
            e.Graphics.DrawImage(arrowImage, arrowRect);
         }
      }

      protected override void OnPaintBackground(PaintEventArgs e) {
         base.OnPaintBackground(e);

         if (this.ParentForm is BorderlessForm borderlessForm && !OperatingSystem.IsMacOS()) {
            Color backgroundColor;
            // An active header colour with zero alpha counts as unset, so the inactive colour is
            // used even while the form has focus.
            if (borderlessForm.ContainsFocus && borderlessForm.ActiveHeaderColor.A > 0) {
               backgroundColor = borderlessForm.ActiveHeaderColor;
            } else {
               backgroundColor = borderlessForm.InactiveHeaderColor;
            }

            if(!backgroundColor.IsTransparent()) {
               using (var roundedRectPath = ExtendedGraphics.GetRoundedRect(GetRoundRect(), Height / 2)) {
                  using (var clipRegion = new Region(roundedRectPath)) {
                     // Complementing against the client rectangle leaves the clip as everything
                     // outside the rounded box, so the header colour surrounds the search box
                     // without covering it.
                     clipRegion.Complement(ClientRectangle);
                     e.Graphics.Clip = clipRegion;

                     var headerHeight = borderlessForm.HeaderHeight;
                     // The fill height is the form header height minus this control's top, so only
                     // the part of the control lying inside the form header is coloured; below the
                     // header the base background stays.
                     var headerReact = new Rectangle(0, 0, this.Width, headerHeight - this.Top);
                     using (var headerBrush = new SolidBrush(backgroundColor)) {
                        e.Graphics.FillRectangle(headerBrush, headerReact);
                        e.Graphics.ResetClip();
                     }
                  }
               }
            }
         }
      }

      protected override void OnMouseDown(MouseEventArgs e) {
         base.OnMouseDown(e);

         // Only a click left of the text box, on the scope label, opens the scope menu, and only
         // while the scope is displayed.
         if (e.Location.X < SearchTextBox.Left && this.DisplaySearchScope) {
            this.contextMenu_SearchScope.Show(this, new Point(0, Height));
         }
      }
   }
}
