using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Storage.Widget;
using MailClient.Widget;

namespace MailClient.UI.Controls.ControlWidgetManager;

/// <summary>
/// The widget panel of the main window: one widget for each enabled widget of the user's list
/// (a feed for an RSS widget, a link to the page for a web widget), side by side, wrapping.
/// </summary>
public class ControlWidgetManager : UserControl
{
	private readonly FlowLayoutPanel panelWidgets;
	private readonly Dictionary<WidgetPattern, ControlWidget> widgets = new Dictionary<WidgetPattern, ControlWidget>();

	public ControlWidgetManager()
	{
		panelWidgets = new FlowLayoutPanel
		{
			Dock = DockStyle.Fill,
			AutoScroll = true,
			WrapContents = true,
			Padding = new Padding(8),
		};
		Controls.Add(panelWidgets);
	}

	/// <summary>The size a widget is given on the panel (before scaling).</summary>
	public System.Drawing.Size WidgetSize { get; set; } = new System.Drawing.Size(360, 320);

	/// <summary>Shows the enabled widgets of the user's list (those shown before are removed).</summary>
	public void LoadWidgets()
	{
		panelWidgets.SuspendLayout();
		try
		{
			foreach (WidgetPattern pattern in widgets.Keys.ToList())
				RemoveWidgetPattern(pattern);
			foreach (WidgetPattern pattern in MailClient.Program.WidgetList)
				AddWidgetPattern(pattern);
		}
		finally
		{
			panelWidgets.ResumeLayout();
		}
	}

	/// <summary>Adds the widget of the pattern (nothing for a disabled or already shown one).</summary>
	public void AddWidgetPattern(WidgetPattern pattern)
	{
		if (pattern == null || !pattern.Enabled || widgets.ContainsKey(pattern))
			return;
		ControlWidget widget = CreateWidget(pattern);
		widget.Size = ScaleUtils.Scale(this, WidgetSize);
		widget.Margin = new Padding(8);
		widgets[pattern] = widget;
		panelWidgets.Controls.Add(widget);
	}

	/// <summary>Removes the widget of the pattern.</summary>
	public void RemoveWidgetPattern(WidgetPattern pattern)
	{
		if (pattern == null || !widgets.TryGetValue(pattern, out ControlWidget? widget))
			return;
		widgets.Remove(pattern);
		panelWidgets.Controls.Remove(widget);
		widget.Dispose();
	}

	/// <summary>Shows the pattern's widget anew (after its title, address or state changed), in the same place.</summary>
	public void ChangeWidgetPattern(WidgetPattern pattern)
	{
		if (pattern == null)
			return;
		int index = widgets.TryGetValue(pattern, out ControlWidget? old) ? panelWidgets.Controls.GetChildIndex(old) : -1;
		RemoveWidgetPattern(pattern);
		AddWidgetPattern(pattern);
		if (index >= 0 && widgets.TryGetValue(pattern, out ControlWidget? widget))
			panelWidgets.Controls.SetChildIndex(widget, index);
	}

	private static ControlWidget CreateWidget(WidgetPattern pattern)
	{
		if (pattern.Type == WidgetType.RSS)
			return new ControlWidgetRSS { URL = pattern.Properties, Text = pattern.Title };

		// A web widget: its title and a link that opens the page in the browser.
		var widget = new ControlWidget { Text = pattern.Title };
		var title = new Label { Text = pattern.Title, Dock = DockStyle.Top, AutoSize = false, Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
		var link = new LinkLabel { Text = pattern.Properties, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.TopLeft };
		link.LinkClicked += (sender, e) =>
		{
			try
			{
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(pattern.Properties) { UseShellExecute = true });
			}
			catch (System.ComponentModel.Win32Exception)
			{
			}
			catch (InvalidOperationException)
			{
			}
		};
		widget.Controls.Add(link);
		widget.Controls.Add(title);
		return widget;
	}
}
