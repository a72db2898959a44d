using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Wizard;

/// <summary>
/// Shows one of its pages at a time with Back, Next (Finish on a finish page) and Cancel below
/// them. Leaving a page raises its Close event, which may cancel or choose the page to go to;
/// Finish and Cancel close the form unless their handlers cancel.
/// </summary>
public class Wizard : UserControl
{
	/// <summary>The pages of a wizard in their order.</summary>
	public class PageCollection : Collection<WizardPage>
	{
		private readonly Wizard owner;

		internal PageCollection(Wizard owner)
		{
			this.owner = owner;
		}

		public void AddRange(IEnumerable<WizardPage> pages)
		{
			foreach (var page in pages)
				Add(page);
		}

		protected override void InsertItem(int index, WizardPage item)
		{
			base.InsertItem(index, item);
			owner.OnPageAdded(item);
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			owner.OnPagesCleared();
		}
	}

	private readonly Panel buttonPanel;
	private readonly Button buttonBack;
	private readonly Button buttonNext;
	private readonly Button buttonCancel;
	private readonly Stack<WizardPage> history = new();
	private WizardPage? page;
	private bool showBottomHorizontalLine = true;

	public Wizard()
	{
		Pages = new PageCollection(this);

		buttonBack = new Button { Text = "< Back", AutoSize = true };
		buttonNext = new Button { Text = "Next >", AutoSize = true };
		buttonCancel = new Button { Text = "Cancel", AutoSize = true };
		buttonBack.Click += (s, e) => Back();
		buttonNext.Click += (s, e) => Next();
		buttonCancel.Click += (s, e) => Cancel();

		var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
		flow.Controls.Add(buttonCancel);
		flow.Controls.Add(buttonNext);
		flow.Controls.Add(buttonBack);
		buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 44 };
		buttonPanel.Controls.Add(flow);
		buttonPanel.Paint += (s, e) =>
		{
			if (showBottomHorizontalLine)
			{
				using var pen = new Pen(SystemColors.ControlDark);
				e.Graphics.DrawLine(pen, 0, 0, buttonPanel.Width, 0);
			}
		};
		Controls.Add(buttonPanel);
	}

	/// <summary>The pages in their order.</summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public PageCollection Pages { get; }

	/// <summary>The page shown.</summary>
	public WizardPage? Page
	{
		get => page;
		set => ShowPage(value, null, false);
	}

	/// <summary>Raised before a page is shown; cancelling keeps the current one.</summary>
	public event CancelEventHandler? BeforePageActivated;

	/// <summary>Raised after a page was shown.</summary>
	public event EventHandler? PageActivated;

	/// <summary>Raised on Finish; unless cancelled the form closes with OK.</summary>
	public event CancelEventHandler? CloseFromFinish;

	/// <summary>Raised on Cancel; unless cancelled the form closes with Cancel.</summary>
	public event CancelEventHandler? CloseFromCancel;

	public bool BackEnabled
	{
		get => buttonBack.Enabled;
		set => buttonBack.Enabled = value;
	}

	public bool NextEnabled
	{
		get => buttonNext.Enabled;
		set => buttonNext.Enabled = value;
	}

	public bool CancelEnabled
	{
		get => buttonCancel.Enabled;
		set => buttonCancel.Enabled = value;
	}

	/// <summary>Whether a line is drawn above the buttons.</summary>
	[DefaultValue(true)]
	public bool ShowBottomHorizontalLine
	{
		get => showBottomHorizontalLine;
		set
		{
			showBottomHorizontalLine = value;
			buttonPanel.Invalidate();
		}
	}

	/// <summary>
	/// Leaves the page forward: to the next page (or the one the page's handler picks), or finishes
	/// on a finish page.
	/// </summary>
	public void Next()
	{
		if (page == null)
		{
			ShowPage(Pages.FirstOrDefault(), null, true);
			return;
		}
		if (page.IsFinishPage)
		{
			Finish();
			return;
		}
		int index = Pages.IndexOf(page);
		var e = new PageEventArgs(index >= 0 && index + 1 < Pages.Count ? Pages[index + 1] : null);
		page.OnCloseFromNext(e);
		if (e.Cancel || e.Page == null)
			return;
		history.Push(page);
		ShowPage(e.Page, true, false);
	}

	/// <summary>Goes forward to the given page, skipping the pages between.</summary>
	public void NextTo(WizardPage target)
	{
		if (target == null || target == page)
			return;
		if (page != null)
			history.Push(page);
		ShowPage(target, true, false);
	}

	/// <summary>
	/// Leaves the page backward: to the page shown before (or the one the page's handler picks).
	/// </summary>
	public void Back()
	{
		if (page == null)
			return;
		WizardPage? previous = history.Count > 0 ? history.Peek() : null;
		if (previous == null)
		{
			int index = Pages.IndexOf(page);
			previous = index > 0 ? Pages[index - 1] : null;
		}
		var e = new PageEventArgs(previous);
		page.OnCloseFromBack(e);
		if (e.Cancel || e.Page == null)
			return;
		// The history goes back to where the chosen page was shown.
		while (history.Count > 0 && history.Peek() != e.Page)
			history.Pop();
		if (history.Count > 0)
			history.Pop();
		ShowPage(e.Page, false, false);
	}

	/// <summary>Shows the page at the index; <paramref name="resetHistory"/> forgets the pages visited.</summary>
	public void ActivatePage(int index, bool resetHistory = false)
	{
		if (index >= 0 && index < Pages.Count)
			ActivatePage(Pages[index], resetHistory);
	}

	/// <summary>
	/// Shows the page; <paramref name="showStandalone"/> shows it on its own, forgetting the pages
	/// visited, so Back does not lead to them.
	/// </summary>
	public void ActivatePage(WizardPage target, bool showStandalone = false)
	{
		if (showStandalone)
			history.Clear();
		else if (page != null && page != target)
			history.Push(page);
		ShowPage(target, true, false);
	}

	private void Finish()
	{
		var e = new CancelEventArgs();
		CloseFromFinish?.Invoke(this, e);
		if (e.Cancel)
			return;
		CloseForm(DialogResult.OK);
	}

	private void Cancel()
	{
		var e = new CancelEventArgs();
		CloseFromCancel?.Invoke(this, e);
		if (e.Cancel)
			return;
		CloseForm(DialogResult.Cancel);
	}

	private void CloseForm(DialogResult result)
	{
		var form = FindForm();
		if (form == null)
			return;
		form.DialogResult = result;
		form.Close();
	}

	/// <summary>
	/// Shows the page; <paramref name="forward"/> says which Show event it gets (none when null).
	/// </summary>
	private void ShowPage(WizardPage? target, bool? forward, bool first)
	{
		if (target == null)
			return;
		var e = new CancelEventArgs();
		BeforePageActivated?.Invoke(this, e);
		if (e.Cancel)
			return;

		if (!Controls.Contains(target))
			Controls.Add(target);
		target.Dock = DockStyle.Fill;
		foreach (var other in Pages.Where(p => p != target))
			other.Visible = false;
		target.Visible = true;
		target.BringToFront();
		page = target;

		if (forward == true || first)
			target.OnShowFromNext();
		else if (forward == false)
			target.OnShowFromBack();

		UpdateButtons();
		PageActivated?.Invoke(this, EventArgs.Empty);
	}

	private void UpdateButtons()
	{
		buttonNext.Text = page?.IsFinishPage == true ? "Finish" : "Next >";
		int index = page == null ? -1 : Pages.IndexOf(page);
		buttonBack.Visible = history.Count > 0 || index > 0;
	}

	private void OnPageAdded(WizardPage added)
	{
		if (!Controls.Contains(added))
			Controls.Add(added);
		added.Visible = added == page;
		added.Dock = DockStyle.Fill;
	}

	private void OnPagesCleared()
	{
		history.Clear();
		page = null;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (page == null && Pages.Count > 0)
			ShowPage(Pages[0], null, true);
		else
			UpdateButtons();
	}
}
