using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls.ControlSidebar;

/// <summary>
/// The base of the boxes shown in a sidebar (the folder trees of the left spine, the agenda,
/// invitations, chat thread... of the right spine).
/// </summary>
public class ControlSidebarBox : UserControl
{
	private bool readOnly;
	private object? boundObject;

	/// <summary>
	/// The sidebar that shows the box.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ControlSidebar? OwnerSidebar { get; internal set; }

	/// <summary>
	/// The sidebar that shows the box (the same as <see cref="OwnerSidebar"/>).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ControlSidebar? Sidebar => OwnerSidebar;

	/// <summary>
	/// The info the box was created for.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public SidebarBoxInfo? Info { get; internal set; }

	/// <summary>
	/// The box allows no changes.
	/// </summary>
	[DefaultValue(false)]
	public virtual bool ReadOnly
	{
		get => readOnly;
		set => readOnly = value;
	}

	/// <summary>
	/// The object the sidebar shows details of (a contact, a mail address...).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual object? BoundObject
	{
		get => boundObject;
		set => boundObject = value;
	}

	/// <summary>
	/// Whether the box offers a filter (search) action.
	/// </summary>
	[Browsable(false)]
	public virtual bool ShowFilter => false;

	/// <summary>
	/// Shows or hides the filter of the box.
	/// </summary>
	public virtual void ExecuteFilterAction()
	{
	}

	/// <summary>
	/// Reloads the data shown by the box.
	/// </summary>
	public virtual void RefreshData()
	{
	}

	/// <summary>
	/// Applies the application settings to the box.
	/// </summary>
	public virtual void ReloadSettings()
	{
	}

	/// <summary>
	/// Whether the box is the expanded box of its sidebar.
	/// </summary>
	[Browsable(false)]
	public bool Expanded => OwnerSidebar != null && OwnerSidebar.ExpandedBox == this;

	/// <summary>
	/// Expands the box in its sidebar.
	/// </summary>
	public void Expand()
	{
		if (OwnerSidebar != null && Info != null)
			OwnerSidebar.Expand(Info);
	}

	/// <summary>
	/// Called when the colours of the box must be applied again.
	/// </summary>
	protected virtual void OnThemeChanged()
	{
	}

	internal void ApplyTheme() => OnThemeChanged();

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		OnThemeChanged();
	}

	protected override void OnSystemColorsChanged(EventArgs e)
	{
		base.OnSystemColorsChanged(e);
		OnThemeChanged();
	}
}
