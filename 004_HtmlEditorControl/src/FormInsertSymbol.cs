using System;
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Modeless symbol picker. Each click on a symbol raises SymbolSelected; the form stays open.
/// </summary>
public class FormInsertSymbol : Form
{
	public class SymbolSelectedEventArgs : EventArgs
	{
		public string SelectedSymbol { get; }

		public SymbolSelectedEventArgs(string selectedSymbol)
		{
			this.SelectedSymbol = selectedSymbol;
		}
	}

	public event EventHandler<SymbolSelectedEventArgs> SymbolSelected;

	private const int Columns = 16;

	public FontFamily FontFamily { get; }

	public FormInsertSymbol(FontFamily fontFamily)
	{
		this.FontFamily = fontFamily ?? FontFamily.GenericSansSerif;

		var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = Columns, AutoScroll = true };
		var font = new Font(this.FontFamily, 12f);
		// The non-breaking space comes first, then the printable Latin-1 range and the common
		// typographic symbols.
		foreach (var ch in Symbols())
		{
			var button = new Button { Text = ch == '\u00A0' ? "NBSP" : ch.ToString(), Tag = ch.ToString(), Font = ch == '\u00A0' ? this.Font : font, Width = 32, Height = 32, Margin = new Padding(1) };
			button.Click += (s, e) => this.SymbolSelected?.Invoke(this, new SymbolSelectedEventArgs((string)((Button)s).Tag));
			grid.Controls.Add(button);
		}

		this.Controls.Add(grid);
		this.ClientSize = new Size(Columns * 34 + 20, 300);
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = true;
		this.ShowInTaskbar = false;
	}

	private static System.Collections.Generic.IEnumerable<char> Symbols()
	{
		yield return '\u00A0';
		for (char c = '\u00A1'; c <= '\u00FF'; c++)
			yield return c;
		foreach (var c in "\u2013\u2014\u2018\u2019\u201C\u201D\u2020\u2021\u2022\u2026\u2030\u20AC\u2122\u2190\u2191\u2192\u2193\u2194\u221E\u2248\u2260\u2264\u2265")
			yield return c;
	}

	/// <summary>
	/// Brings an already open picker back from minimized and to the front.
	/// </summary>
	public void Restore()
	{
		if (this.WindowState == FormWindowState.Minimized)
			this.WindowState = FormWindowState.Normal;
		this.Activate();
	}
}
