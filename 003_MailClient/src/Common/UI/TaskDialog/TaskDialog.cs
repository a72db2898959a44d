using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.TaskDialog;

/// <summary>
/// A message dialog with a main instruction, a content text, custom and standard buttons and an
/// optional verification check box. Show displays it as a modal Windows Forms dialog and returns
/// the id of the pressed button (TaskDialogResults / the custom button ids).
/// </summary>
public class TaskDialog
{
	/// <summary>
	/// The ids Show returns for the standard buttons.
	/// </summary>
	public enum CommonButtonCode
	{
		Ok = 1,
		Cancel = 2,
		Abort = 3,
		Retry = 4,
		Ignore = 5,
		Yes = 6,
		No = 7,
		Close = 8,
	}

	public string WindowTitle { get; set; }

	public string MainInstruction { get; set; }

	public string Content { get; set; }

	public MessageBoxIcon MainIcon { get; set; }

	/// <summary>
	/// When set, its image is shown instead of MainIcon.
	/// </summary>
	public ImageList.ImageList CustomMainIconList { get; set; }

	public Icon FormIcon { get; set; }

	public bool ShowInTaskbar { get; set; }

	public TaskDialogButton[] Buttons { get; set; }

	public TaskDialogCommonButtons CommonButtons { get; set; }

	/// <summary>
	/// Id of the button that has the focus and answers Enter.
	/// </summary>
	public int DefaultButton { get; set; }

	/// <summary>
	/// Text of the check box under the content; no check box without it.
	/// </summary>
	public string VerificationText { get; set; }

	public bool VerificationFlagChecked { get; set; }

	/// <summary>
	/// Whether the user may change the check box.
	/// </summary>
	public bool VerificationFlagChangeEnabled { get; set; } = true;

	/// <summary>
	/// Shows the dialog owned by the active form.
	/// </summary>
	public int Show()
	{
		return Show(null);
	}

	public int Show(IWin32Window owner)
	{
		using (var form = new TaskDialogForm(this))
		{
			owner ??= MessageBox.GetDefaultOwner();
			if (owner == null)
			{
				form.StartPosition = FormStartPosition.CenterScreen;
			}
			form.ShowDialog(owner);
			VerificationFlagChecked = form.VerificationChecked;
			return form.Result;
		}
	}

	public int Show(IWin32Window owner, out bool verificationFlagChecked)
	{
		int result = Show(owner);
		verificationFlagChecked = VerificationFlagChecked;
		return result;
	}

	/// <summary>
	/// The buttons to show, custom ones first, each with its id and text.
	/// </summary>
	internal IEnumerable<TaskDialogButton> GetAllButtons()
	{
		if (Buttons != null)
		{
			foreach (TaskDialogButton button in Buttons)
			{
				yield return button;
				// The choices of a button's menu are offered after it.
				foreach (TaskDialogButton subButton in button.SubButtons ?? Array.Empty<TaskDialogButton>())
				{
					yield return subButton;
				}
			}
		}
		foreach (var common in new[]
		{
			(TaskDialogCommonButtons.Ok, CommonButtonCode.Ok, "OK"),
			(TaskDialogCommonButtons.Yes, CommonButtonCode.Yes, "&Yes"),
			(TaskDialogCommonButtons.No, CommonButtonCode.No, "&No"),
			(TaskDialogCommonButtons.Abort, CommonButtonCode.Abort, "&Abort"),
			(TaskDialogCommonButtons.Retry, CommonButtonCode.Retry, "&Retry"),
			(TaskDialogCommonButtons.Ignore, CommonButtonCode.Ignore, "&Ignore"),
			(TaskDialogCommonButtons.Cancel, CommonButtonCode.Cancel, "Cancel"),
			(TaskDialogCommonButtons.Close, CommonButtonCode.Close, "&Close"),
		})
		{
			if ((CommonButtons & common.Item1) != 0)
			{
				yield return new TaskDialogButton((int)common.Item2, common.Item3);
			}
		}
	}

	/// <summary>
	/// The form that shows a task dialog.
	/// </summary>
	private sealed class TaskDialogForm : Form
	{
		private readonly CheckBox verificationBox;

		public int Result { get; private set; } = (int)CommonButtonCode.Cancel;

		public bool VerificationChecked => verificationBox != null ? verificationBox.Checked : false;

		public TaskDialogForm(TaskDialog dialog)
		{
			Text = dialog.WindowTitle ?? Application.ProductName;
			Font = FontManager.UIFont;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = dialog.ShowInTaskbar;
			StartPosition = FormStartPosition.CenterParent;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			KeyPreview = true;
			if (dialog.FormIcon != null)
			{
				Icon = dialog.FormIcon;
			}
			else
			{
				ShowIcon = false;
			}

			int textWidth = ScaleUtils.Scale(this, 380);
			var layout = new TableLayoutPanel
			{
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				ColumnCount = 2,
				Padding = ScaleUtils.Scale(this, new Padding(12)),
			};
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

			Image icon = GetIconImage(dialog);
			if (icon != null)
			{
				var picture = new PictureBox
				{
					Image = icon,
					SizeMode = PictureBoxSizeMode.AutoSize,
					Margin = new Padding(0, 0, ScaleUtils.Scale(this, 10), 0),
				};
				layout.Controls.Add(picture, 0, 0);
				layout.SetRowSpan(picture, 3);
			}

			if (!string.IsNullOrEmpty(dialog.MainInstruction))
			{
				layout.Controls.Add(new Label
				{
					Text = dialog.MainInstruction,
					AutoSize = true,
					MaximumSize = new Size(textWidth, 0),
					Font = FontCache.CreateFont(Font.FontFamily, Font.SizeInPoints * 1.25f, FontStyle.Bold),
					Margin = new Padding(0, 0, 0, ScaleUtils.Scale(this, 8)),
				}, 1, 0);
			}

			if (!string.IsNullOrEmpty(dialog.Content))
			{
				layout.Controls.Add(new Label
				{
					Text = dialog.Content,
					AutoSize = true,
					MaximumSize = new Size(textWidth, 0),
					Margin = new Padding(0, 0, 0, ScaleUtils.Scale(this, 8)),
				}, 1, 1);
			}

			if (!string.IsNullOrEmpty(dialog.VerificationText))
			{
				verificationBox = new CheckBox
				{
					Text = dialog.VerificationText,
					Checked = dialog.VerificationFlagChecked,
					Enabled = dialog.VerificationFlagChangeEnabled,
					AutoSize = true,
					MaximumSize = new Size(textWidth, 0),
				};
				layout.Controls.Add(verificationBox, 1, 2);
			}

			var buttonPanel = new FlowLayoutPanel
			{
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				FlowDirection = FlowDirection.LeftToRight,
				WrapContents = false,
				Anchor = AnchorStyles.Right,
				Margin = new Padding(0, ScaleUtils.Scale(this, 8), 0, 0),
			};
			Button first = null;
			foreach (TaskDialogButton definition in dialog.GetAllButtons())
			{
				var button = new Button
				{
					Text = definition.ButtonText,
					AutoSize = true,
					MinimumSize = new Size(ScaleUtils.Scale(this, 80), 0),
					Tag = definition.ButtonId,
				};
				button.Click += Button_Click;
				buttonPanel.Controls.Add(button);
				first ??= button;
				if (definition.ButtonId == dialog.DefaultButton)
				{
					AcceptButton = button;
				}
				if (definition.ButtonId == (int)CommonButtonCode.Cancel || (definition.ButtonId == (int)CommonButtonCode.Close && CancelButton == null))
				{
					CancelButton = button;
				}
			}
			if (first == null)
			{
				first = new Button { Text = "OK", AutoSize = true, MinimumSize = new Size(ScaleUtils.Scale(this, 80), 0), Tag = (int)CommonButtonCode.Ok };
				first.Click += Button_Click;
				buttonPanel.Controls.Add(first);
			}
			AcceptButton ??= first;
			layout.Controls.Add(buttonPanel, 1, 3);
			Controls.Add(layout);

			Shown += (sender, e) => ((Control)AcceptButton).Focus();
		}

		private void Button_Click(object sender, EventArgs e)
		{
			Result = (int)((Button)sender).Tag;
			DialogResult = DialogResult.OK;
			Close();
		}

		private Image GetIconImage(TaskDialog dialog)
		{
			if (dialog.CustomMainIconList != null)
			{
				return dialog.CustomMainIconList.GetSuitableImageForSize(ScaleUtils.Scale(this, new Size(32, 32)));
			}
			switch (dialog.MainIcon)
			{
				case MessageBoxIcon.Error:
					return SystemIcons.Error.ToBitmap();
				case MessageBoxIcon.Warning:
					return SystemIcons.Warning.ToBitmap();
				case MessageBoxIcon.Question:
					return SystemIcons.Question.ToBitmap();
				case MessageBoxIcon.Information:
					return SystemIcons.Information.ToBitmap();
				default:
					return null;
			}
		}
	}
}
