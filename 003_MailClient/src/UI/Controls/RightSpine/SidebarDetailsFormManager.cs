using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.UI.BalloonDetail;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// Shows the details of the focused item of a sidebar list in a balloon next to its row: the
/// detail control is the one registered for the item's type.
/// </summary>
public class SidebarDetailsFormManager : IDisposable
{
	private static readonly System.Reflection.MethodInfo showBalloonMethod = typeof(BalloonManager).GetMethod(nameof(BalloonManager.ShowBalloon))!;

	private readonly ControlDataGrid dataGrid;
	private readonly BalloonManager balloonManager;
	private readonly List<(Type DetailType, Type ItemType)> handlers = new();
	private bool active = true;
	private bool disposed;

	public SidebarDetailsFormManager(ControlDataGrid dataGrid, Control owner)
	{
		this.dataGrid = dataGrid;
		balloonManager = new BalloonManager(owner) { ShowInterval = 500 };
		dataGrid.FocusedIndexChanged += DataGrid_FocusedIndexChanged;
		dataGrid.Leave += DataGrid_Leave;
	}

	/// <summary>
	/// Whether the balloons are shown; turning it off hides the one shown.
	/// </summary>
	public bool Active
	{
		get => active;
		set
		{
			active = value;
			if (!value)
			{
				balloonManager.ForceHideBalloon();
			}
		}
	}

	/// <summary>
	/// Shows items of <paramref name="itemType"/> (or a type derived from it) in a detail control of
	/// <paramref name="detailType"/>.
	/// </summary>
	public void AddFormHandler(Type detailType, Type itemType)
	{
		handlers.Add((detailType, itemType));
	}

	public void HideBalloon()
	{
		balloonManager.HideBalloon();
	}

	/// <summary>
	/// Shows the balloon again for the focused item (after the list or the item changed).
	/// </summary>
	public void Update()
	{
		if (balloonManager.IsBalloonShown)
		{
			balloonManager.ForceHideBalloon();
			ShowForFocusedItem();
		}
	}

	public void Dispose()
	{
		if (disposed)
		{
			return;
		}
		disposed = true;
		dataGrid.FocusedIndexChanged -= DataGrid_FocusedIndexChanged;
		dataGrid.Leave -= DataGrid_Leave;
		balloonManager.Dispose();
	}

	private void DataGrid_FocusedIndexChanged(object? sender, DataGridFocusedIndexChangedEventArgs e)
	{
		ShowForFocusedItem();
	}

	private void DataGrid_Leave(object? sender, EventArgs e)
	{
		balloonManager.HideBalloonWithTimeout();
	}

	private void ShowForFocusedItem()
	{
		if (disposed || !active || !dataGrid.Focused)
		{
			return;
		}
		object? item = dataGrid.FocusedItem;
		var handler = item == null ? default : handlers.FirstOrDefault(h => h.ItemType.IsInstanceOfType(item));
		if (item == null || handler.DetailType == null)
		{
			balloonManager.HideBalloon();
			return;
		}
		var bounds = dataGrid.GetRowBoundaries(dataGrid.FocusedRow);
		if (bounds.IsEmpty)
		{
			return;
		}
		showBalloonMethod.MakeGenericMethod(handler.DetailType).Invoke(balloonManager, new object[] { item, dataGrid, bounds, BalloonAlignment.Left, Array.Empty<object>() });
	}
}
