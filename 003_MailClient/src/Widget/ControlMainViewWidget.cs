using System.Windows.Forms;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.UI;
using MailClient.UI.Controls.ControlWidgetManager;
using MailClient.UI.Controls.MainViewControls;

namespace MailClient.Widget;

/// <summary>The main window's widget view: the widget manager filling the whole view.</summary>
public class ControlMainViewWidget : UserControl, IMainViewControl
{
	public ControlMainViewWidget()
	{
		WidgetsControl = new ControlWidgetManager { Dock = DockStyle.Fill };
		Controls.Add(WidgetsControl);
	}

	public ControlWidgetManager WidgetsControl { get; }

	#region IMainViewControl

	public event EventHandler<MainViewControlEventArgs>? EventOccurred;

	/// <summary>The widgets show no folder.</summary>
	public IViewProvider? ViewProvider => null;

	/// <summary>There is nothing to search among the widgets.</summary>
	public bool ShowSearchBox => false;

	public QueryCondition? SubViewQuery => null;

	/// <summary>The widgets of the user's list are shown anew.</summary>
	public void RefreshData()
	{
		WidgetsControl.LoadWidgets();
	}

	public void RefreshView()
	{
		WidgetsControl.PerformLayout();
		WidgetsControl.Invalidate(true);
	}

	/// <summary>The widgets have no groups.</summary>
	public void RefreshGroups()
	{
	}

	public void Activated()
	{
	}

	public void Deactivated()
	{
	}

	/// <summary>No command of the main window applies to the widgets.</summary>
	public CommandArgs QueryCommandState(FormMainCommand command) => CommandArgs.Default;

	/// <summary>No command of the main window applies to the widgets.</summary>
	public void PerformCommand(FormMainCommand command, object value = null)
	{
	}

	public void BeginUpdate()
	{
		WidgetsControl.SuspendLayout();
	}

	public void EndUpdate()
	{
		WidgetsControl.ResumeLayout();
	}

	/// <summary>The widgets draw no header of the main window's height.</summary>
	public void SetHeaderHeight(int value)
	{
	}

	/// <summary>The widgets read no items; no view modifier applies.</summary>
	public void SetViewModifiers(ViewModifiers viewModifiers)
	{
	}

	#endregion
}
