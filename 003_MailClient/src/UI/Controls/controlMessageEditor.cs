/*
 * Shows a mail or an HTML text in the embedded browser editor and applies the program's CSS once
 * each document has loaded. Every LoadDocument overload except the baseUrl one registers the
 * content with MsgProtocol under a message id, removing the earlier id first. Every overload
 * records the CSS type and clears cssApplied before loading. The first document change that is not
 * a selection then runs ResetCss with that type. Body changes run a style cleanup that spares the
 * internal styles collected in OnLoad. Colour-cache and theme events reapply internal CSS or
 * colours, and the copy and resource-load hooks make cid: and relative URLs absolute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CefGlue_sandbox = Xilium.CefGlue.WindowsForms;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using CefGlue = Xilium.CefGlue;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using InternetProtocol;
using CefGlue_WindowsForms = Xilium.CefGlue.WindowsForms;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Streams;
using MailClient.UI.Mail;

namespace MailClient.UI.Controls {
   public partial class controlMessageEditor : ControlHtmlEditor
   {
      /// <summary>
      /// The mail from the last LoadDocument(IMail) call; it is what gets registered with
      /// MsgProtocol.
      /// </summary>
      private IMail currentMail;
      /// <summary>
      /// Id under which MsgProtocol holds the loaded content; null before the first registered load
      /// and after Dispose, and replaced (old one removed) on each new registered load.
      /// </summary>
      private string messageId;
      /// <summary>
      /// CSS type recorded by the last load; applied once per document in
      /// WebBrowser_DocumentChange, and None also makes Shared_CacheUpdated do nothing.
      /// </summary>
      private CssAppendType resetCssType;
      /// <summary>
      /// Cleared on every load and on LoadStarted, set after ResetCss ran, so the CSS is applied
      /// once per document rather than on every change event.
      /// </summary>
      private bool cssApplied;
      private bool useImageEmoticons = true;
      /// <summary>
      /// True inserts emoticons as images, false inserts their HTML-escaped text.
      /// </summary>
      [DefaultValue(true)]
      public bool UseImageEmoticons
      {
         get { return this.useImageEmoticons; }
         set { this.useImageEmoticons = value; }
      }

      /// <summary>
      /// Read-only here; only the LoadDocument overloads and Dispose change the id.
      /// </summary>
      [Browsable(false)]
      public string MessageId
      {
         get { return this.messageId;}
      }

      /// <summary>
      /// Read only in OnLoad, so changing it after the control has loaded does not change the
      /// cleanup lists.
      /// </summary>
      [DefaultValue(false)]
      public bool CleanupAllStyles {
         get => this.cleanupAllStyles;
         set => this.cleanupAllStyles = value;
      }

      [DefaultValue(false)]
      public bool TextBoxMode {
         get => this.textBoxMode;
         // Colours are refreshed only when the value really changes: true uses the theme's
         // text-box colours, false its mail colours.
         set {
            if (this.textBoxMode != value) {
               this.textBoxMode = value;
               UpdateBackgound(value);
            }
         }
      }

      /// <summary>
      /// The browser handlers are attached always; the shared colour-cache and theme subscriptions
      /// and the themed default background only outside design mode, and Dispose detaches them.
      /// </summary>
      public controlMessageEditor() {
         this.InitializeComponent();

         this.WebBrowser.DocumentChange += WebBrowser_DocumentChange;
         this.WebBrowser.LoadStarted += this.WebBrowser_LoadStarted;
         this.WebBrowser.CopyNeeded += this.WebBrowser_CopyNeeded;
         this.WebBrowser.BeforeResourceLoad += this.WebBrowser_BeforeResourceLoad;

         if (!UIUtils.DesignMode) {
            ColorCache.Shared.CacheUpdated += Shared_CacheUpdated;
            ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;

            this.WebBrowser.DefaultBackColor = ThemeManager.Instance.GetActiveTheme(this).MailBackground;
         }
      }

      protected override void OnLoad(EventArgs e)
       {
         base.OnLoad(e);

         // SS-999: CefGlue bug - need to set table style, or it won't be removed completely, when MailCss is changed
         this.internalCssStyles = new[] { MailCss.InternalCssId, this.WebBrowser.TableDesignStyleName, this.WebBrowser.TransparentSelectionStyleName};
         foreach(var internalCssStyle in internalCssStyles) {
            this.WebBrowser.CustomCleanupCssIds.Add(internalCssStyle);
         }

         // The send style id goes into exactly one list: the cleanup list with CleanupAllStyles,
         // otherwise the non-cleanup list.
         if (this.cleanupAllStyles) {
            this.WebBrowser.CustomCleanupCssIds.Add(MailCss.SendCssId);
         } else {
            this.WebBrowser.CustomNonCleanupCssIds.Add(MailCss.SendCssId);
         }
      }

      protected override void OnEmoticonInsert(object sender, EmoticonInsertEventArgs e)
      {
         if (UseImageEmoticons)
         {
            // Only the first string form of the emoticon is used; images are scaled by this
            // control's scale factor and embedded as base64 when the browser is set to do so.
            e.InsertText = Program.EmoticonManager.ReplaceStringEmoticonsWithImages(e.Emoticon.StringRepresentations[0], ScaleUtils.GetScaleFactor(this),
               WebBrowser.InsertImagesAsBase64Encoded);
         }
         else
         {
            // HtmlEncode() will encode Unicode emoticons as well
            e.InsertText = HtmlConversion.HtmlConversion.HtmlEscape(e.Emoticon.StringRepresentations[0]);
         }

         base.OnEmoticonInsert(sender, e);
      }

      /// <summary>
      /// The first six values are 0 to 5; PlainText (0x40) is a flag bit that LoadContent masks
      /// off, and the aliases share values, so ResetCss treats HtmlMailStyle as InternalWithColor
      /// and Append or DefaultStyle as AllWithColor.
      /// </summary>
      public enum CssAppendType
      {
        None,
        All,
        Internal,
        AllWithColor,
        InternalWithColor,
        Composer,
        /// <summary>Added to another value: the document is shown as plain text (the load already
        /// asks for the plain view when the settings read mail as plain text).</summary>
        PlainText = 0x40,
        /// <summary>Names the notes editors of other versions use. A document with no styles of
        /// its own gets the program's styles and colours; one with its own styles (a mail's
        /// &lt;style&gt;) keeps them and gets only the internal styles and colours.</summary>
        Append = AllWithColor,
        DefaultStyle = AllWithColor,
        PreferCurrent = AllWithColor,
        PrependToHead = AllWithColor,
        ReplacePrepend = AllWithColor,
        HtmlMailStyle = InternalWithColor,
        DarkModeCssAsHead = InternalWithColor
      }

      public void LoadDocument(IMail mail)
      {
         // None means no CSS is applied after the load and colour-cache updates are ignored.
         LoadDocument(mail, CssAppendType.None);
      }

      public void LoadDocument(IMail mail, CssAppendType resetCssType)
      {
         this.currentMail = mail;

         if (this.messageId != null)
            MsgProtocol.RemoveMessage(this.messageId);

         this.messageId = MsgProtocol.AddMessage(this.currentMail, null);

         // We need to indicate in the URI that we want no CSS appended here
         // because we'll do this here according to the resetCssType parameter.
         // Don't ask why, it's history...
         string uri;
         // With ReadInPlaintext on, the plain view is asked for whatever resetCssType says.
         if (Program.Settings.ReadInPlaintext)
            uri = "msg://dummy_compose/" + this.messageId + "/viewable-plain-nocss";
         else
            uri = "msg://dummy_compose/" + this.messageId + "/viewable-nocss";

         this.cssApplied = false;
         this.resetCssType = resetCssType;
         this.WebBrowser.Load(uri);
      }

      public void LoadDocument(string html, bool sandbox = true) {
         LoadDocument(html, CssAppendType.None, sandbox);
      }

      public void LoadDocument(string html, CssAppendType resetCssType, bool sandbox = true) {
         // The text goes into a memory stream rewound to position 0 so AddMessage reads it from
         // the start; the writer is only flushed, since disposing a StreamWriter closes its
         // stream.
         var mem = new ScatteredMemoryStream();
         var streamWriter = new StreamWriter(mem);
         streamWriter.Write(html);
         streamWriter.Flush();
         mem.Position = 0;
         LoadDocument(mem, resetCssType, sandbox);
      }

      public void LoadDocument(ScatteredMemoryStream html, CssAppendType resetCssType, bool sandbox = true) {
         this.cssApplied = false;
         this.resetCssType = resetCssType; 

         if (this.messageId != null)
            MsgProtocol.RemoveMessage(this.messageId);

         // Unlike the IMail overload, this always asks for the HTML view and passes the sandbox
         // flag to AddMessage.
         messageId = MsgProtocol.AddMessage(html, sandbox);

         this.WebBrowser.Load("msg://dummy_compose/" + this.messageId + "/viewable-nocss");
      }

      public void LoadDocument(string html, string baseUrl)
      {
         // No MsgProtocol registration here: messageId stays as it was and the Internal CSS type
         // is always used.
         this.cssApplied = false;
         this.resetCssType = CssAppendType.Internal;
         WebBrowser.Load(html, baseUrl);
      }

      public void ResetCss()
      {
         ResetCss(CssAppendType.All);
      }

      /// <summary>
      /// </summary>
      /// <param name="type">Type of reset css</param>
      public void ResetCss(CssAppendType type)
      {
         // Each handled type maps to the MailCssType of the same name; None, PlainText and any
         // other value apply nothing.
         if(type == CssAppendType.All)
         {
            MailCss.ApplyCss(this.WebBrowser, MailCssType.All);
         }
         else if (type == CssAppendType.Composer)
         {
            MailCss.ApplyCss(this.WebBrowser, MailCssType.Composer);
         }
         else if(type == CssAppendType.AllWithColor)
         {
            MailCss.ApplyCss(this.WebBrowser, MailCssType.AllWithColor);
         }
         else if(type == CssAppendType.Internal)
         {
            MailCss.ApplyCss(this.WebBrowser, MailCssType.Internal);
         }
         else if (type == CssAppendType.InternalWithColor)
         {
            MailCss.ApplyCss(this.WebBrowser, MailCssType.InternalWithColor);
         }
      }

      protected override IImageHandler GetImageHandler(string uri) {
         string imgUri = uri;

         // cid: references are resolved against the main frame's msg URL before the base handler
         // sees them; other URIs pass unchanged.
         if (uri.StartsWith("cid:"))
            imgUri = MsgProtocol.CreateAbsoluteUrl(this.WebBrowser.Browser.GetMainFrame().Url, uri);

         return base.GetImageHandler(imgUri);
      }

      private void WebBrowser_CopyNeeded(object sender, CopyNeededEventArgs e) {
         using (var rewriter = new HtmlRewriter(e.Html)) {
            // Copied HTML gets its cid: image references rewritten to absolute URLs built from the
            // main frame's URL.
            rewriter.Rewrite(new HtmlImageCidRewriterHandler(this.WebBrowser.Browser.GetMainFrame().Url));
            e.Html = rewriter.GetRewrittenHtml();
         }
      }

      private void WebBrowser_LoadStarted(object sender, CefGlue_WindowsForms.LoadStartEventArgs e)
      {
         // Covers navigations not started through LoadDocument too, so the next document's first
         // change reapplies the CSS.
         this.cssApplied = false;
      }

      private void WebBrowser_DocumentChange(object sender, CefWebBrowserEx.DocumentChangeEventArgs e)
      {
         // Selection changes never trigger the CSS; modify events are suspended around the insert
         // so applying CSS is not reported as an edit.
         if (e.ChangeType != CefWebBrowserEx.DocumentChangeType.NodeSelected
             && !cssApplied)
         {
            this.WebBrowser.SuspendModifyEvents(e.Frame);
            ResetCss(this.resetCssType);
            this.WebBrowser.ResumeModifyEvents(e.Frame);
            this.cssApplied = true;
         }

         if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.BodyChanged)
         {
            this.WebBrowser.SuspendModifyEvents(e.Frame);
            // The internal ids are spared only during this cleanup and removed again afterwards;
            // before OnLoad the array is empty and nothing is spared.
            foreach (var internalCssStyle in internalCssStyles) {
               this.WebBrowser.CustomNonCleanupCssIds.Add(internalCssStyle);
            }
            this.WebBrowser.CleanupStyles();
            foreach (var internalCssStyle in internalCssStyles) {
               this.WebBrowser.CustomNonCleanupCssIds.Remove(internalCssStyle);
            }
            this.WebBrowser.ResumeModifyEvents(e.Frame);
         }
      }

      private class HtmlImageCidRewriterHandler : HtmlImageRewriterHandler {
         private string baseUrl;

         public HtmlImageCidRewriterHandler(string baseUrl) {
            this.baseUrl = baseUrl;
         }

         protected override bool OnProcessImage(string url, Size size, out string newUrl) {
            // Only cid: URLs that are not active content are rewritten; a null result becomes an
            // empty string, and returning true marks the URL as changed.
            if (url.StartsWith("cid:") && !MsgProtocol.IsActiveContent(url)) {
               newUrl = MsgProtocol.CreateAbsoluteUrl(this.baseUrl, url) ?? string.Empty;
               return true;
            }

            newUrl = url;
            return false;
         }
      }

      /// <summary>
      /// Empty until OnLoad fills it.
      /// </summary>
      private string[] internalCssStyles = Array.Empty<string>();
      private bool cleanupAllStyles = false;
      private string loadingFrameUrl;
      private bool textBoxMode = false;

      private void WebBrowser_BeforeResourceLoad(object sender, ResourceLoadEventArgs e)
      {
         // SS-684: iframes crash browser
         if(string.IsNullOrEmpty(e.Frame.Url)) {

            // The prefix check is case-insensitive; a relative request such as "img.png" after
            // that URL is rewritten through CreateAbsoluteUrl.
            if (e.Request.Url.ToLower().StartsWith("msg://dummy_compose/"))
            {
               this.loadingFrameUrl = e.Request.Url;
            }
            else if(!string.IsNullOrEmpty(this.loadingFrameUrl))
            {
               var url = MsgProtocol.CreateAbsoluteUrl(this.loadingFrameUrl, e.Request.Url);
               e.Request.Url = url;
            }
         }
      }

      private void Shared_CacheUpdated(object sender, EventArgs e) {
         // The internal style is removed and appended again: AllWithColor and InternalWithColor
         // (and their aliases) get the coloured variant, All, Internal and Composer the plain one.
         if (this.resetCssType != CssAppendType.None) {
            var containsColors = resetCssType == CssAppendType.AllWithColor || resetCssType == CssAppendType.InternalWithColor;
            this.WebBrowser.RemoveStyleWithTitle(MailCss.InternalCssId);
            MailCss.AppendCss(this.WebBrowser, containsColors ? MailCssType.InternalWithColor : MailCssType.Internal);
         }
      }

      private void ThemeManager_ThemeChanged(object sender, EventArgs e) {
         // Only text-box mode reapplies colours here; mail mode keeps what was set.
         if (this.TextBoxMode) {
            UpdateBackgound(this.TextBoxMode);
         }
      }

      private void UpdateBackgound(bool textBoxMode) {
         var theme = ThemeManager.Instance.GetActiveTheme(this);
         var backColor = textBoxMode ? theme.TextBoxBackground : theme.MailBackground;
         var foreColor = textBoxMode ? theme.TextBoxForeground : theme.MailForeground;
         // Control colours and the browser's default background are set together so both match the
         // theme.
         BackColor = backColor;
         ForeColor = foreColor;
         WebBrowser.DefaultBackColor = backColor;
      }

      /// <summary>
      /// The message the loaded content answers or forwards (its images and parts), or null.
      /// </summary>
      public IMail OriginalMail { get; private set; }

      /// <summary>
      /// Loads composed content (an answer or forward made from <paramref name="originalMail"/>).
      /// With <paramref name="composerCss"/> and no CSS asked for, the composer's CSS (the send font)
      /// is applied.
      /// </summary>
      public void LoadContent(IMail originalMail, bool composerCss, IMail content, CssAppendType cssAppend)
      {
         this.OriginalMail = originalMail;
         // The PlainText bit is stripped first: PlainText alone becomes None, which turns into
         // Composer when composerCss is true; AllWithColor|PlainText stays AllWithColor and
         // composerCss is ignored.
         CssAppendType css = cssAppend & ~CssAppendType.PlainText;
         if (css == CssAppendType.None && composerCss)
            css = CssAppendType.Composer;
         LoadDocument(content, css);
      }

      private Panel warningPanel;

      /// <summary>
      /// Shows a warning above the editor, with links that open the given parts (saved to a
      /// temporary file first). A new warning replaces the one shown.
      /// </summary>
      public void ShowWarning(string text, MailClient.UI.Forms.HtmlExportableAttachmentPart[] parts)
      {
         // The earlier panel is removed and disposed before the new one is built.
         if (this.warningPanel != null) {
            this.Controls.Remove(this.warningPanel);
            this.warningPanel.Dispose();
         }
         var panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = System.Drawing.SystemColors.Info, Padding = new Padding(4) };
         panel.Controls.Add(new Label { Text = text, AutoSize = true, ForeColor = System.Drawing.SystemColors.InfoText, Margin = new Padding(2) });
         // With null parts only the text and the close link are shown.
         foreach (var part in parts ?? Array.Empty<MailClient.UI.Forms.HtmlExportableAttachmentPart>()) {
            var link = new LinkLabel { Text = part.DisplayName ?? part.FileName ?? string.Empty, AutoSize = true, Margin = new Padding(2) };
            link.LinkClicked += (s, e) => {
               // Each click saves the part to a new temporary file name, "part.html" when it has
               // no file name, and then opens that file.
               string path = MailClient.Utils.TemporaryFilesManager.GetTemporaryFileName(string.IsNullOrEmpty(part.FileName) ? "part.html" : part.FileName);
               part.Save(path);
               UIUtils.OpenUrl(path);
            };
            panel.Controls.Add(link);
         }
         var close = new LinkLabel { Text = "\u2715", AutoSize = true, Margin = new Padding(2) };
         // Removes and disposes this panel and clears the field.
         close.LinkClicked += (s, e) => { this.Controls.Remove(panel); panel.Dispose(); this.warningPanel = null; };
         panel.Controls.Add(close);
         this.warningPanel = panel;
         this.Controls.Add(panel);
         // For docked controls the z-order also sets the docking order, so bringing the panel to
         // the front changes where it docks.
         panel.BringToFront();
      }
   }
}
