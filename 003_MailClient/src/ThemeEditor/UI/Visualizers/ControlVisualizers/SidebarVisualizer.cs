/*
 * Previews the right-hand sidebar for a sample contact, with one chosen box expanded. Visualize
 * makes the sidebar and its boxes read-only, sizes it and binds the contact. It then expands the
 * first box whose type is mapped from the requested kind. Event handlers keep the width in step
 * with minimizing and create an Invitations object when an invitations box is built; Deactivate
 * disposes that object.
 */
using MailClient.ThemeEditor.Resources;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.RightSpine;
using System;
using System.Collections.Generic;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class SidebarVisualizer : GenericControlVisualizer<RightSpine> {
	public enum SidebarBoxKind {
		Contact,
		Agenda,
		Chat,
		Invitation,
		Calendar
	}

	/// <summary>
	/// Maps each SidebarBoxKind to the box control type that Visualize searches for in BoxesInfo. A
	/// kind missing here would make the lookup throw KeyNotFoundException.
	/// </summary>
	private readonly Dictionary<SidebarBoxKind, Type> kindToBoxType = new() {
		{ SidebarBoxKind.Contact, typeof(ControlSidebarBoxTabs) },
		{ SidebarBoxKind.Agenda, typeof(ControlSidebarBoxToDo) },
		{ SidebarBoxKind.Chat, typeof(ControlSidebarBoxThread) },
		{ SidebarBoxKind.Invitation, typeof(ControlSidebarBoxInvitations) },
		{ SidebarBoxKind.Calendar, typeof(ControlSidebarBoxCalendar) }
	};

	/// <summary>
	/// Created only when an invitations box is built; owned by this visualizer and released in
	/// Deactivate.
	/// </summary>
	private MailClient.UI.Schedule.Invitations invitations;

	private readonly SidebarBoxKind boxExpanded;

	public SidebarVisualizer(SidebarBoxKind boxExpanded) {
		this.boxExpanded = boxExpanded;
	}

	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		foreach (SidebarBoxInfo boxInfo in control.BoxesInfo) {
			boxInfo.ReadOnly = true;
		}

		control.ReadOnly = true;
		control.Expand(true);
		control.MinimizedChanged += Control_MinimizedChanged;

		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(350, 450));
		// Stores the scaled full width so Control_MinimizedChanged can restore it. For example, at
		// 350 wide, minimizing switches to MinimizedWidth and restoring returns to 350.
		control.MaximizedWidth = control.Width;

		control.BoundObject = ContactItemProvider.GetContactItem();
		// Any BoxCreated raised before this subscription is not seen by Control_BoxCreated.
		control.BoxCreated += Control_BoxCreated;

		// expand desired
		var desiredType = kindToBoxType[boxExpanded];
		foreach (SidebarBoxInfo boxInfo in control.BoxesInfo) {
			if (boxInfo.SidebarBoxType == desiredType) {
				control.Expand(boxInfo);
				break;
			}
		}
	}

	/// <summary>
	/// Left empty, so theme changes are not applied to the sidebar through this visualizer.
	/// </summary>
	public override void ApplyTheme(Common.UI.Themes.SerializableColorTheme theme) {
	}

	public override void Deactivate() {
		base.Deactivate();

		if (invitations != null) {
			invitations.Dispose();
			invitations = null;
		}
	}

	private void Control_BoxCreated(object sender, EventArgs e) {
		if (sender is ControlSidebarBoxInvitations invitationsBox) {
			invitations = new MailClient.UI.Schedule.Invitations();
			invitationsBox.InvitationsFolder = invitations.InvitationsFolder;
		}
	}

	private void Control_MinimizedChanged(object sender, EventArgs e) {
		control.Width = control.Minimized ? control.MinimizedWidth : control.MaximizedWidth;
	}
}
