using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI.Controls;

/// <summary>
/// A bar above a list that tells something (SetInformationBar) or asks something with up to two
/// actions (SetQuestionBar); clicking an action raises ActionNeeded with the object the bar was
/// shown for. The bar hides itself when it has nothing to show.
/// </summary>
public class ControlInformationBar : UserControl
{
	/// <summary>
	/// The action the user chose.
	/// </summary>
	public enum ActionRestultKind
	{
		/// <summary>The first action (shown on the left).</summary>
		Action1,
		/// <summary>The second action (the main link).</summary>
		Action2,
		/// <summary>The bar was closed.</summary>
		Close,
	}

	/// <summary>
	/// The action chosen on the bar and the object the bar was shown for.
	/// </summary>
	public class ActionResultEventArgs : EventArgs
	{
		public ActionResultEventArgs(ActionRestultKind actionResult, object? obj)
		{
			ActionResult = actionResult;
			Object = obj;
		}

		public ActionRestultKind ActionResult { get; }

		public object? Object { get; }

		/// <summary>
		/// Set by the handler when the action was not carried out (e.g. its dialog was cancelled):
		/// the bar then stays; otherwise it closes after the action.
		/// </summary>
		public bool Cancel { get; set; }
	}

	private readonly PictureBox pictureBox;
	private readonly Label label;
	private readonly LinkLabel linkAction1;
	private readonly LinkLabel linkAction2;
	private readonly Button buttonClose;
	private ImageList? image;
	private object? currentObject;

	public ControlInformationBar()
	{
		pictureBox = new PictureBox { Name = nameof(pictureBox), SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Left, Width = 24, Visible = false };
		label = new Label { Name = nameof(label), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
		linkAction1 = new LinkLabel { Name = nameof(linkAction1), Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Visible = false };
		linkAction2 = new LinkLabel { Name = nameof(linkAction2), Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Visible = false };
		buttonClose = new Button { Name = nameof(buttonClose), Dock = DockStyle.Right, Width = 24, Text = "×", FlatStyle = FlatStyle.Flat, TabStop = false };
		buttonClose.FlatAppearance.BorderSize = 0;
		linkAction1.LinkClicked += (s, e) => OnAction(ActionRestultKind.Action1);
		linkAction2.LinkClicked += (s, e) => OnAction(ActionRestultKind.Action2);
		buttonClose.Click += (s, e) =>
		{
			OnAction(ActionRestultKind.Close);
			Visible = false;
		};
		Controls.Add(label);
		Controls.Add(pictureBox);
		Controls.Add(linkAction2);
		Controls.Add(linkAction1);
		Controls.Add(buttonClose);
		Height = 28;
		Visible = false;
	}

	/// <summary>
	/// An action of the bar was chosen.
	/// </summary>
	public event EventHandler<ActionResultEventArgs>? ActionNeeded;

	/// <summary>
	/// The actions do nothing (a preview).
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly { get; set; }

	/// <summary>
	/// Shows the text, or hides the bar when the text is empty.
	/// </summary>
	public void SetInformationBar(string? text)
	{
		Show(string.IsNullOrEmpty(text) ? null : text, null, null, null, null);
	}

	/// <summary>
	/// Shows the text with the actions and the icon (action texts that are null or empty are not
	/// shown); a null or empty text hides the bar.
	/// </summary>
	public void SetQuestionBar(string? action1Text, string? text = null, string? action2Text = null, ImageList? image = null, object? obj = null)
	{
		Show(string.IsNullOrEmpty(text) ? null : text, action1Text, action2Text, image, obj);
	}

	/// <summary>
	/// Shows the text with the icon and the first action only.
	/// </summary>
	public void SetQuestionBar(string? action1Text, string? text, ImageList? image)
	{
		SetQuestionBar(action1Text, text, null, image, null);
	}

	private void Show(string? text, string? action1Text, string? action2Text, ImageList? barImage, object? obj)
	{
		currentObject = obj;
		image = barImage;
		label.Text = text ?? string.Empty;
		linkAction1.Text = action1Text ?? string.Empty;
		linkAction1.Visible = !string.IsNullOrEmpty(action1Text);
		linkAction2.Text = action2Text ?? string.Empty;
		linkAction2.Visible = !string.IsNullOrEmpty(action2Text);
		UpdateImage();
		Visible = text != null;
	}

	private void UpdateImage()
	{
		int size = Math.Max(8, Height - 8);
		pictureBox.Image = image?.GetSuitableImageForSize(new Size(size, size));
		pictureBox.Visible = pictureBox.Image != null;
		pictureBox.Width = size + 8;
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		if (image != null)
			UpdateImage();
	}

	private void OnAction(ActionRestultKind kind)
	{
		if (ReadOnly)
			return;
		var args = new ActionResultEventArgs(kind, currentObject);
		ActionNeeded?.Invoke(this, args);
		if (!args.Cancel)
			SetQuestionBar(null);
	}
}
