/*
 * Builds a sample ControlDataGrid for the theme editor preview, shaped by the style given to the
 * constructor. Sidebar hides the column header, MainForm shows the add-item row, and General
 * changes neither. Visualize lets the base set up the control first. It then groups rows by the
 * Flag value, adds an image column for Flag and text columns for Name and Detail, and binds a list
 * built from DataGridItemsProvider.GetData. ApplyTheme uses the style again to pick the theming
 * path.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Storage;
using MailClient.Storage.Application.Conversation;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class DataGridVisualizer : GenericControlVisualizer<ControlDataGrid>
	{
		public enum DataGridStyle
		{
			General,
			MainForm,
			Sidebar
		}

		/// <summary>
		/// Fixed at construction. Both Visualize and ApplyTheme read it, so a grid's layout and its
		/// theming always follow the same style.
		/// </summary>
		private readonly DataGridStyle style;

		public DataGridVisualizer( DataGridStyle style )
		{
			this.style = style;
		}

		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			if( style == DataGridStyle.Sidebar )
				this.control.ShowColumnHeader = false;
			else if( style == DataGridStyle.MainForm )
				this.control.ShowAddItemRow = true;

			this.control.AllowRoundedCorners = false;
			this.control.AutomaticallyResizeColumnsToFit = true;
			control.Size = ScaleUtils.Scale( this.parentControl, new Size( 200, 400 ) );

			// Grouping uses the same Flag property that the first column binds to, so each group
			// matches one flag image state.
			this.control.GroupBinding = nameof( DataGridItemsProvider.DataItem.Flag );
			this.control.HandleGroupsAutomatically = true;
			this.control.UseGroups = true;
			this.control.MultiSelect = true;
			this.control.ShowGroupItemsCount = true;

			this.control.GridStyle = ControlDataGrid.GridStyleFormat.Modern;

			var column = new DataGridColumn( "flag", 24 );
			column.Binding = nameof( DataGridItemsProvider.DataItem.Flag );
			column.SetBindingImage( "flag" );
			column.UseFixedWidth = true;

			var imageSize = ScaleUtils.Scale( parent, new Size( 16, 16 ) );
			// Registers the colour and gray flag images for the Flag binding, both taken at the
			// scaled 16 x 16 size that also feeds the column header image below.
			column.SetBindingImage( nameof( DataGridItemsProvider.DataItem.Flag ), MultiResImageResources.Flag.GetSuitableImageForSize( imageSize ).EnsureNotNull(), MultiResImageResources.FlagGray.GetSuitableImageForSize( imageSize ).EnsureNotNull() );

			column.ContentVerticalAlign = VerticalAlignment.Center;
			column.DisplayMode = DataGridColumn.DisplayModeType.Image;
			column.Image = MultiResImageResources.FlagGray.GetSuitableImageForSize( imageSize ).EnsureNotNull();
			this.control.Columns.Add( column );

			column = new DataGridColumn( "name", 100 );
			column.Binding = nameof( DataGridItemsProvider.DataItem.Name );
			this.control.Columns.Add( column );

			column = new DataGridColumn( "detail", 100 );
			column.Binding = nameof( DataGridItemsProvider.DataItem.Detail );
			this.control.Columns.Add( column );

			this.control.SetDataSource( new BindableList<DataGridItemsProvider.DataItem>( DataGridItemsProvider.GetData() ) );
		}

		public override void ApplyTheme( SerializableColorTheme theme )
		{
			// Only the MainForm style goes through the main-form theme setter. Sidebar and General
			// fall back to the base theming.
			if( this.style == DataGridStyle.MainForm )
				ThemeSetter.SetThemeForControlOnMainForm( this.control, theme );
			else
				base.ApplyTheme( theme );
		}
	}
}
