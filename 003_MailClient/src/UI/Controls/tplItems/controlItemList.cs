using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Query;

namespace MailClient.UI.Controls.tplItems;

/// <summary>
/// The list of items shown in a data grid, whatever the kind of its items: the grid, the folder
/// shown, the search highlighted and the item behaviour (<see cref="ItemBehaviourBase"/>) that
/// gives the grid its columns, texts and drawing. The typed lists derive from
/// controlItemListGeneric.
/// </summary>
public abstract partial class controlItemList : AutomationViewUserControl
{
	/// <summary>
	/// The grid that shows the items.
	/// </summary>
	public abstract ControlDataGrid DataGrid { get; }

	/// <summary>
	/// Whether the cells of the list can be edited in place (check boxes can be toggled either way).
	/// </summary>
	public bool Editable
	{
		get => DataGrid.EditableMode is not (ControlDataGrid.EditableModeType.None or ControlDataGrid.EditableModeType.No or ControlDataGrid.EditableModeType.ReadOnly or ControlDataGrid.EditableModeType.DisableAll);
		set => DataGrid.EditableMode = value ? ControlDataGrid.EditableModeType.Default : ControlDataGrid.EditableModeType.None;
	}

	/// <summary>
	/// The folder whose items are shown.
	/// </summary>
	public abstract Folder? Folder { get; set; }

	/// <summary>
	/// The folder whose items are shown; the lists extend its setter.
	/// </summary>
	public abstract Folder? FolderNew { get; set; }

	/// <summary>
	/// The search whose words are highlighted in the cells, or null.
	/// </summary>
	public abstract QueryCondition? HighlightQuery { get; set; }

	/// <summary>
	/// The columns of the layout in use.
	/// </summary>
	public abstract ColumnConfig ColumnConfig { get; }

	/// <summary>
	/// How the views of the list are made (e.g. whether the server is searched too).
	/// </summary>
	public ViewModifiers ViewModifiers { get; set; } = ViewModifiers.Default;

	/// <summary>
	/// The value (unscaled) scaled for the DPI of the list.
	/// </summary>
	public int Scale(int value) => ScaleUtils.Scale(this, value);

	/// <summary>
	/// The folders of the messages of the conversation, as one text ("Inbox, Sent"); with name
	/// translation the folders' display names, otherwise their names.
	/// </summary>
	public string GetFolderTextConversation(ConversationItem conversation, bool withNameTranslation)
	{
		return string.Join(", ", conversation.Messages
			.Select(m => m.Folder)
			.Where(f => f != null)
			.Distinct()
			.Select(f => withNameTranslation ? f!.DisplayName : f!.Name));
	}
}
