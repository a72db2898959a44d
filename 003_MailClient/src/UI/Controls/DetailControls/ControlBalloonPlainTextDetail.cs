using System.ComponentModel;
using MailClient.Common.UI.Controls;
using System.Windows.Forms;

namespace MailClient.UI.Controls.DetailControls
{
	/// <summary>
	/// Control displaying a single value for balloon fields
	/// </summary>
	public class ControlBalloonPlainTextDetail : ControlBalloonTextDetail
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer? components;

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlBalloonPlainTextDetail"/> class.
		/// </summary>
		public ControlBalloonPlainTextDetail()
		{
			InitializeComponent();
			LimitLeftColumnWidth = false;
		}

		/// <summary>
		/// Sets a value
		/// </summary>
		/// <param name="value">Value</param>
		public override void SetValue(object value)
		{
			// Reference comparison: the same object set twice skips the reset, but an equal string
			// in a different instance still goes through.
			if (Value == value)
				return;
			base.SetValue(value);

			// A plain value has no caption; only the value itself is shown as text, and a
			// non-string value shows as empty.
			Caption = string.Empty;
			Text = value as string ?? string.Empty;
		}

		protected override TextFormatFlags GetTextFormatFlags(TextRecordCache records)
		{
			// TextBoxControl is added to the base flags so the text is laid out the way a text box
			// would lay it out.
			return base.GetTextFormatFlags(records) | TextFormatFlags.TextBoxControl;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlBalloonPlainTextDetail));
			this.SuspendLayout();
			// 
			// $this
			// 
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this, "$this");
			this.Name = "ControlBalloonPlainTextDetail";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
