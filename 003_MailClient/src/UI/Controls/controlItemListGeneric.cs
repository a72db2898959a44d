using System.Drawing;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.UI.Controls.tplItems;
using MailClient.UI.DataObjects;

namespace MailClient.UI.Controls;

/// <summary>
/// The list of items of one kind shown in a data grid; its <see cref="ItemBehaviour"/> is the
/// part that knows the items.
/// </summary>
public abstract class controlItemListGeneric<TItem> : controlItemList
{
	/// <summary>
	/// The item behaviour typed by the items of the grid's rows: the view it makes, the texts and
	/// images of their cells and the data object of dragged or copied items.
	/// </summary>
	public abstract class ItemBehaviour : ItemBehaviourBase
	{
		private ICollectionView<TItem>? hookedView;

		protected ItemBehaviour(controlItemList parentItemList)
			: base(parentItemList)
		{
		}

		/// <summary>
		/// Makes the view of the items of the provider, sorted by the fields.
		/// </summary>
		public abstract ICollectionView<TItem> CreateView(IViewProvider viewProvider, IUIDispatcher dispatcher, CancellationToken cancellationToken, params SortField[] sortFields);

		/// <summary>
		/// Makes the view and follows its changes (<see cref="OnRefreshItems"/>).
		/// </summary>
		public override object CreateItemsView(IViewProvider viewProvider, IUIDispatcher dispatcher, CancellationToken cancellationToken, params SortField[] sortFields)
		{
			UnhookView();
			ICollectionView<TItem> view = CreateView(viewProvider, dispatcher, cancellationToken, sortFields);
			hookedView = view;
			view.CollectionChanged += View_CollectionChanged;
			return view;
		}

		/// <summary>
		/// Called when items of the view were added, removed or changed.
		/// </summary>
		public virtual void OnRefreshItems(object sender, NotifyCollectionChangedEventArgs<TItem> e)
		{
		}

		/// <summary>
		/// The text of a cell of an item.
		/// </summary>
		public virtual string GetCellText(int rowIndex, DataGridColumn column, TItem item)
		{
			return GetBoundText(column, item!);
		}

		/// <summary>
		/// The image of a cell of an item.
		/// </summary>
		public virtual Image GetCellImage(int rowIndex, DataGridColumn column, TItem item)
		{
			return base.GetCellImage(rowIndex, column, item!);
		}

		public override string GetCellText(int rowIndex, DataGridColumn column, object boundObject)
		{
			return boundObject is TItem item ? GetCellText(rowIndex, column, item) : base.GetCellText(rowIndex, column, boundObject);
		}

		public override Image GetCellImage(int rowIndex, DataGridColumn column, object boundObject)
		{
			return boundObject is TItem item ? GetCellImage(rowIndex, column, item) : base.GetCellImage(rowIndex, column, boundObject);
		}

		/// <summary>
		/// The data object of the items (dragged or copied).
		/// </summary>
		public virtual BaseDataObject GetDataObject(IEnumerable<TItem> items)
		{
			var dataObject = new BaseDataObject();
			dataObject.SetData(System.Windows.Forms.DataFormats.UnicodeText, string.Join(Environment.NewLine, items.Select(i => i?.ToString())));
			return dataObject;
		}

		public override void Dispose()
		{
			UnhookView();
			base.Dispose();
		}

		private void UnhookView()
		{
			if (hookedView != null)
			{
				hookedView.CollectionChanged -= View_CollectionChanged;
				hookedView = null;
			}
		}

		private void View_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<TItem> e)
		{
			OnRefreshItems(sender!, e);
		}
	}
}
