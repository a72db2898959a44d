using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using InternetProtocol;
#pragma warning disable 109

namespace MailClient.UI.Controls
{
    public partial class controlMessageEditor
    {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         ColorCache.Shared.CacheUpdated -= Shared_CacheUpdated;
         ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;

         if (disposing && (components != null))
         {
            this.WebBrowser.DocumentChange -= WebBrowser_DocumentChange;
            this.WebBrowser.LoadStarted -= this.WebBrowser_LoadStarted;
            this.WebBrowser.CopyNeeded -= this.WebBrowser_CopyNeeded;
            this.WebBrowser.BeforeResourceLoad -= this.WebBrowser_BeforeResourceLoad;
            components.Dispose();
         }

         if (this.messageId != null)
         {
            MsgProtocol.RemoveMessage(this.messageId);
            this.messageId = null;
         }

         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(components))]
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // controlMessageEditor
            // 
            this.Name = "controlMessageEditor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
