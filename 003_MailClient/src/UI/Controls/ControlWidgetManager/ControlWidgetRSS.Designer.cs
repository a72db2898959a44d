namespace MailClient.UI.Controls.ControlWidgetManager;

partial class ControlWidgetRSS
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">
	/// true if managed resources should be disposed; otherwise, false.
	/// </param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlWidgetRSS));
		panel1 = new System.Windows.Forms.Panel();
		webBrowser1 = new MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx();
		controlWaiting1 = new Common.UI.Controls.ControlWaiting();
		panel1.SuspendLayout();
		SuspendLayout();
		// 
		// panel1
		// 
		panel1.BackColor = System.Drawing.SystemColors.ControlDark;
		panel1.Controls.Add(controlWaiting1);
		panel1.Controls.Add(webBrowser1);
		resources.ApplyResources(panel1, "panel1");
		panel1.Name = "panel1";
		// 
		// webBrowser1
		// 
		webBrowser1.ContinuousSpellCheckingEnabled = false;
		resources.ApplyResources(webBrowser1, "webBrowser1");
		webBrowser1.IgnoreConsoleMessages = true;
		webBrowser1.IgnoreJSExceptions = true;
		webBrowser1.ChangeColorsWhenDark = true;
		webBrowser1.Name = "webBrowser1";
		// 
		// controlWaiting1
		// 
		resources.ApplyResources(controlWaiting1, "controlWaiting1");
		controlWaiting1.ImageAlignment = Common.UI.Controls.ControlWaiting.ImageAlignmentType.Left;
		controlWaiting1.Name = "controlWaiting1";
		controlWaiting1.TabStop = false;
		// 
		// ControlWidgetRSS
		// 
		Controls.Add(panel1);
		Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
		MinimumSize = new System.Drawing.Size(100, 70);
		Name = "ControlWidgetRSS";
		resources.ApplyResources(this, "$this");
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}

	#endregion

	private System.Windows.Forms.Panel panel1;
	private MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx webBrowser1;
	private Common.UI.Controls.ControlWaiting controlWaiting1;
}
