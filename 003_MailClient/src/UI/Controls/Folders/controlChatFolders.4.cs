/*
 * Builds the context menu for the chat folder tree and provides static helpers for walking that
 * tree. InitializeComponent creates the menu items, orders them in the menu and in two status
 * submenus, applies localized resources, and wires click handlers plus the menuContext_Opening
 * handler. The helpers climb parents to find the owning account or group node, search descendants
 * for the first user node, and look up a contact id with a contacts query.
 */
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Contact;
using static MailClient.Extensions;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.Teams;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Contact.Query;
using MailClient.Storage.Data;
using MailClient.Storage.Query;
using MailClient.UI.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Folders
{
    public partial class controlChatFolders : ControlFoldersBase, Storage.Views.IUIDispatcher
    {
        /// <summary>
        /// Layout stays suspended on the menu and the control while the items are built, then
        /// resumes without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Controls.Folders.controlChatFolders));
            this.menuContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Context_ShowInNewWindow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowOnlineUsersOnly = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Status = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Online = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_FreeForChat = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Away = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_NotAvailable = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_DoNotDisturb = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Offline = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Snooze = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_NewContact = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_DeleteContact = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeProfile = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus_InMeeting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus_Commuting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus_Sick = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus_Vacationing = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus_WorkingRemotely = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ChangeStatus_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_ChangeStatus_Custom = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_BrowseChannels = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_NewChannel = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_NewChat = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowChannel = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowUnreadChannel = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_HideChannel = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripMenuItemSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_EditChannel = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Group = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_RenameGroup = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_RemoveGroup = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_RenameContact = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_CollapseAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ExpandAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_AccountSettings = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripMenuItemSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            ((System.Windows.Forms.Control)this.menuContext).SuspendLayout();
            base.SuspendLayout();
            ((System.Windows.Forms.Control)this.treeView).ContextMenuStrip = (System.Windows.Forms.ContextMenuStrip)this.menuContext;
            ((System.Windows.Forms.ToolStrip)this.menuContext).ImageScalingSize = new System.Drawing.Size(24, 24);
            ((System.Windows.Forms.ToolStrip)this.menuContext).Items.AddRange(new System.Windows.Forms.ToolStripItem[27]
            {
      this.menuItem_Context_ShowInNewWindow,
      this.menuItem_Context_ShowOnlineUsersOnly,
      this.toolStripMenuItemSeparator3,
      this.menuItem_Context_NewContact,
      this.menuItem_Context_NewChat,
      this.menuItem_Context_NewChannel,
      this.menuItem_Context_BrowseChannels,
      this.toolStripMenuItemSeparator4,
      this.menuItem_Context_RenameContact,
      this.menuItem_Context_Group,
      this.menuItem_Context_RenameGroup,
      this.menuItem_Context_RemoveGroup,
      this.menuItem_Context_ChangeProfile,
      this.menuItem_Context_DeleteContact,
      this.menuItem_Context_Status,
      this.menuItem_Context_ChangeStatus,
      this.menuItem_Context_Snooze,
      this.toolStripMenuItemSeparator5,
      this.menuItem_Context_ShowChannel,
      this.menuItem_Context_ShowUnreadChannel,
      this.menuItem_Context_HideChannel,
      this.toolStripMenuItemSeparator1,
      this.menuItem_Context_CollapseAll,
      this.menuItem_Context_ExpandAll,
      this.toolStripMenuItemSeparator2,
      this.menuItem_Context_AccountSettings,
      this.menuItem_Context_EditChannel
            });
            ((System.Windows.Forms.Control)this.menuContext).Name = "contextMenuStrip";
            resources.ApplyResources(this.menuContext, "menuContext");
            ((System.Windows.Forms.ToolStripDropDown)this.menuContext).Opening += new System.ComponentModel.CancelEventHandler(menuContext_Opening);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowInNewWindow).Name = "menuItem_Context_ShowInNewWindow";
            resources.ApplyResources(this.menuItem_Context_ShowInNewWindow, "menuItem_Context_ShowInNewWindow");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowInNewWindow).Click += new System.EventHandler(menuItem_Context_ShowInNewWindow_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowOnlineUsersOnly).Name = "menuItem_Context_ShowOnlineUsersOnly";
            resources.ApplyResources(this.menuItem_Context_ShowOnlineUsersOnly, "menuItem_Context_ShowOnlineUsersOnly");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowOnlineUsersOnly).Click += new System.EventHandler(menuItem_Context_ShowOnlineUsersOnly_Click);
            ((System.Windows.Forms.ToolStripDropDownItem)this.menuItem_Context_Status).DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[6]
            {
      this.menuItem_Context_Online,
      this.menuItem_Context_FreeForChat,
      this.menuItem_Context_Away,
      this.menuItem_Context_NotAvailable,
      this.menuItem_Context_DoNotDisturb,
      this.menuItem_Context_Offline
            });
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Status).Name = "menuItem_Context_Status";
            resources.ApplyResources(this.menuItem_Context_Status, "menuItem_Context_Status");
            this.menuItem_Context_Online.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Online).Name = "menuItem_Context_Online";
            resources.ApplyResources(this.menuItem_Context_Online, "menuItem_Context_Online");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Online).Click += new System.EventHandler(menuItem_Context_Online_Click);
            this.menuItem_Context_FreeForChat.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_FreeForChat).Name = "menuItem_Context_FreeForChat";
            resources.ApplyResources(this.menuItem_Context_FreeForChat, "menuItem_Context_FreeForChat");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_FreeForChat).Click += new System.EventHandler(menuItem_Context_FreeForChat_Click);
            this.menuItem_Context_Away.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Away).Name = "menuItem_Context_Away";
            resources.ApplyResources(this.menuItem_Context_Away, "menuItem_Context_Away");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Away).Click += new System.EventHandler(menuItem_Context_Away_Click);
            this.menuItem_Context_NotAvailable.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NotAvailable).Name = "menuItem_Context_NotAvailable";
            resources.ApplyResources(this.menuItem_Context_NotAvailable, "menuItem_Context_NotAvailable");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NotAvailable).Click += new System.EventHandler(menuItem_Context_NotAvailable_Click);
            this.menuItem_Context_DoNotDisturb.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_DoNotDisturb).Name = "menuItem_Context_DoNotDisturb";
            resources.ApplyResources(this.menuItem_Context_DoNotDisturb, "menuItem_Context_DoNotDisturb");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_DoNotDisturb).Click += new System.EventHandler(menuItem_Context_DoNotDisturb_Click);
            this.menuItem_Context_Offline.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Offline).Name = "menuItem_Context_Offline";
            resources.ApplyResources(this.menuItem_Context_Offline, "menuItem_Context_Offline");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Offline).Click += new System.EventHandler(menuItem_Context_Offline_Click);
            this.menuItem_Context_Snooze.AllowImageInvert = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Snooze).Name = "menuItem_Context_Snooze";
            ((System.Windows.Forms.ToolStripMenuItem)this.menuItem_Context_Snooze).CheckOnClick = true;
            resources.ApplyResources(this.menuItem_Context_Snooze, "menuItem_Context_Snooze");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Snooze).Click += new System.EventHandler(menuItem_Context_Snooze_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NewContact).Name = "menuItem_Context_NewContact";
            resources.ApplyResources(this.menuItem_Context_NewContact, "menuItem_Context_NewContact");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NewContact).Click += new System.EventHandler(menuItem_Context_NewContact_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_DeleteContact).Name = "menuItem_Context_DeleteContact";
            resources.ApplyResources(this.menuItem_Context_DeleteContact, "menuItem_Context_DeleteContact");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_DeleteContact).Click += new System.EventHandler(menuItem_Context_DeleteContact_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeProfile).Name = "menuItem_Context_ChangeProfile";
            resources.ApplyResources(this.menuItem_Context_ChangeProfile, "menuItem_Context_ChangeProfile");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeProfile).Click += new System.EventHandler(menuItem_Context_ChangeProfile_Click);
            ((System.Windows.Forms.ToolStripDropDownItem)this.menuItem_Context_ChangeStatus).DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[7]
            {
      this.menuItem_Context_ChangeStatus_InMeeting,
      this.menuItem_Context_ChangeStatus_Commuting,
      this.menuItem_Context_ChangeStatus_Sick,
      this.menuItem_Context_ChangeStatus_Vacationing,
      this.menuItem_Context_ChangeStatus_WorkingRemotely,
      this.menuItem_Context_ChangeStatus_Separator,
      this.menuItem_Context_ChangeStatus_Custom
            });
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus).Name = "menuItem_Context_ChangeStatus";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus, "menuItem_Context_ChangeStatus");
            this.menuItem_Context_ChangeStatus_InMeeting.AllowImageInvert = false;
            this.menuItem_Context_ChangeStatus_InMeeting.CanUseImageAsTemplate = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_InMeeting).Name = "menuItem_Context_ChangeStatus_InMeeting";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_InMeeting, "menuItem_Context_ChangeStatus_InMeeting");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_InMeeting).Click += new System.EventHandler(menuItem_Context_ChangeStatus_InMeeting_Click);
            this.menuItem_Context_ChangeStatus_Commuting.AllowImageInvert = false;
            this.menuItem_Context_ChangeStatus_Commuting.CanUseImageAsTemplate = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Commuting).Name = "menuItem_Context_ChangeStatus_Commuting";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_Commuting, "menuItem_Context_ChangeStatus_Commuting");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Commuting).Click += new System.EventHandler(menuItem_Context_ChangeStatus_Commuting_Click);
            this.menuItem_Context_ChangeStatus_Sick.AllowImageInvert = false;
            this.menuItem_Context_ChangeStatus_Sick.CanUseImageAsTemplate = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Sick).Name = "menuItem_Context_ChangeStatus_Sick";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_Sick, "menuItem_Context_ChangeStatus_Sick");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Sick).Click += new System.EventHandler(menuItem_Context_ChangeStatus_Sick_Click);
            this.menuItem_Context_ChangeStatus_Vacationing.AllowImageInvert = false;
            this.menuItem_Context_ChangeStatus_Vacationing.CanUseImageAsTemplate = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Vacationing).Name = "menuItem_Context_ChangeStatus_Vacationing";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_Vacationing, "menuItem_Context_ChangeStatus_Vacationing");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Vacationing).Click += new System.EventHandler(menuItem_Context_ChangeStatus_Vacationing_Click);
            this.menuItem_Context_ChangeStatus_WorkingRemotely.AllowImageInvert = false;
            this.menuItem_Context_ChangeStatus_WorkingRemotely.CanUseImageAsTemplate = false;
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_WorkingRemotely).Name = "menuItem_Context_ChangeStatus_WorkingRemotely";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_WorkingRemotely, "menuItem_Context_ChangeStatus_WorkingRemotely");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_WorkingRemotely).Click += new System.EventHandler(menuItem_Context_ChangeStatus_WorkingRemotely_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Separator).Name = "menuItem_Context_ChangeStatus_Separator";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_Separator, "menuItem_Context_ChangeStatus_Separator");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Custom).Name = "menuItem_Context_ChangeStatus_Custom";
            resources.ApplyResources(this.menuItem_Context_ChangeStatus_Custom, "menuItem_Context_ChangeStatus_Custom");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ChangeStatus_Custom).Click += new System.EventHandler(menuItem_Context_ChangeStatus_Custom_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_BrowseChannels).Name = "menuItem_Context_BrowseChannels";
            resources.ApplyResources(this.menuItem_Context_BrowseChannels, "menuItem_Context_BrowseChannels");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_BrowseChannels).Click += new System.EventHandler(menuItem_Context_BrowseChannels_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NewChannel).Name = "menuItem_Context_NewChannel";
            resources.ApplyResources(this.menuItem_Context_NewChannel, "menuItem_Context_NewChannel");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NewChannel).Click += new System.EventHandler(menuItem_Context_NewChannel_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NewChat).Name = "menuItem_Context_NewChat";
            resources.ApplyResources(this.menuItem_Context_NewChat, "menuItem_Context_NewChat");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_NewChat).Click += new System.EventHandler(menuItem_Context_NewChat_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowChannel).Name = "menuItem_Context_ShowChannel";
            resources.ApplyResources(this.menuItem_Context_ShowChannel, "menuItem_Context_ShowChannel");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowChannel).Click += new System.EventHandler(menuItem_Context_ShowChannel_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowUnreadChannel).Name = "menuItem_Context_ShowUnreadChannel";
            resources.ApplyResources(this.menuItem_Context_ShowUnreadChannel, "menuItem_Context_ShowUnreadChannel");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ShowUnreadChannel).Click += new System.EventHandler(menuItem_Context_ShowUnreadChannel_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_HideChannel).Name = "menuItem_Context_HideChannel";
            resources.ApplyResources(this.menuItem_Context_HideChannel, "menuItem_Context_HideChannel");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_HideChannel).Click += new System.EventHandler(menuItem_Context_HideChannel_Click);
            ((System.Windows.Forms.ToolStripItem)this.toolStripMenuItemSeparator1).Name = "toolStripMenuItemSeparator1";
            resources.ApplyResources(this.toolStripMenuItemSeparator1, "toolStripMenuItemSeparator1");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_EditChannel).Name = "menuItem_Context_EditChannel";
            resources.ApplyResources(this.menuItem_Context_EditChannel, "menuItem_Context_EditChannel");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_EditChannel).Click += new System.EventHandler(menuItem_Context_EditChannel_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_Group).Name = "menuItem_Context_Group";
            resources.ApplyResources(this.menuItem_Context_Group, "menuItem_Context_Group");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_RenameGroup).Name = "menuItem_Context_RenameGroup";
            resources.ApplyResources(this.menuItem_Context_RenameGroup, "menuItem_Context_RenameGroup");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_RenameGroup).Click += new System.EventHandler(menuItem_Context_RenameGroup_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_RemoveGroup).Name = "menuItem_Context_RemoveGroup";
            resources.ApplyResources(this.menuItem_Context_RemoveGroup, "menuItem_Context_RemoveGroup");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_RemoveGroup).Click += new System.EventHandler(menuItem_Context_RemoveGroup_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_RenameContact).Name = "menuItem_Context_RenameContact";
            resources.ApplyResources(this.menuItem_Context_RenameContact, "menuItem_Context_RenameContact");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_RenameContact).Click += new System.EventHandler(menuItem_Context_RenameContact_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_CollapseAll).Name = "menuItem_Context_CollapseAll";
            resources.ApplyResources(this.menuItem_Context_CollapseAll, "menuItem_Context_CollapseAll");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_CollapseAll).Click += new System.EventHandler(menuItem_Context_CollapseAll_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ExpandAll).Name = "menuItem_Context_ExpandAll";
            resources.ApplyResources(this.menuItem_Context_ExpandAll, "menuItem_Context_ExpandAll");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_ExpandAll).Click += new System.EventHandler(menuItem_Context_ExpandAll_Click);
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_AccountSettings).Name = "menuItem_Context_AccountSettings";
            resources.ApplyResources(this.menuItem_Context_AccountSettings, "menuItem_Context_AccountSettings");
            ((System.Windows.Forms.ToolStripItem)this.menuItem_Context_AccountSettings).Click += new System.EventHandler(menuItem_Context_AccountSettings_Click);
            ((System.Windows.Forms.ToolStripItem)this.toolStripMenuItemSeparator2).Name = "toolStripMenuItemSeparator2";
            resources.ApplyResources(this.toolStripMenuItemSeparator2, "toolStripMenuItemSeparator2");
            ((System.Windows.Forms.ToolStripItem)this.toolStripMenuItemSeparator3).Name = "toolStripMenuItemSeparator3";
            resources.ApplyResources(this.toolStripMenuItemSeparator3, "toolStripMenuItemSeparator3");
            ((System.Windows.Forms.ToolStripItem)this.toolStripMenuItemSeparator4).Name = "toolStripMenuItemSeparator4";
            resources.ApplyResources(this.toolStripMenuItemSeparator4, "toolStripMenuItemSeparator4");
            ((System.Windows.Forms.ToolStripItem)this.toolStripMenuItemSeparator5).Name = "toolStripMenuItemSeparator5";
            resources.ApplyResources(this.toolStripMenuItemSeparator5, "toolStripMenuItemSeparator5");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "controlChatFolders";
            base.Controls.SetChildIndex((System.Windows.Forms.Control)this.treeView, 0);
            ((System.Windows.Forms.Control)this.menuContext).ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Checks only ancestors, not the node itself, and recurses upward until it finds a
        /// ChatAccountTreeNode. Returns null once the root is passed.
        /// </summary>
        internal static ChatAccountTreeNode GetParentAccountNode(MailClient.Common.UI.Controls.ControlTreeView.TreeNode node)
        {
            if ((object)node.Parent == null)
            {
                return (ChatAccountTreeNode)null;
            }
            ChatAccountTreeNode chatAccountTreeNode = (object)node.Parent as ChatAccountTreeNode;
            if ((object)chatAccountTreeNode != null)
            {
                return chatAccountTreeNode;
            }
            return GetParentAccountNode(node.Parent);
        }

        /// <summary>
        /// Looks one level up, or two levels when the parent is a MoreLessTreeNode. A user under
        /// MoreLess under a group yields that group; deeper nesting yields null.
        /// </summary>
        internal static ChatGroupTreeNode GetParentGroupNode(MailClient.Common.UI.Controls.ControlTreeView.TreeNode node)
        {
            if ((object)node.Parent == null)
            {
                return (ChatGroupTreeNode)null;
            }
            ChatGroupTreeNode chatGroupTreeNode = (object)node.Parent as ChatGroupTreeNode;
            if ((object)chatGroupTreeNode != null)
            {
                return chatGroupTreeNode;
            }
            MoreLessTreeNode moreLessTreeNode = (object)node.Parent as MoreLessTreeNode;
            if ((object)moreLessTreeNode != null)
            {
                return (object)moreLessTreeNode.Parent as ChatGroupTreeNode;
            }
            return (ChatGroupTreeNode)null;
        }

        /// <summary>
        /// Uses the account's first contacts home set (First throws if there is none). Returns the
        /// UniqueId of the first MEMBER match, or null.
        /// </summary>
        private static string FindTeamChannelContactId(string teamChannelComponentUid, ref bfm scope)
        {
            IContactRepositoryItem val = scope.account.GetHomeSet(FolderType.Contacts).First().ContactItems.ItemRepository.Find(new HomepageQuery("MEMBER", teamChannelComponentUid, false)).FirstOrDefault();
            if (val == null)
            {
                return null;
            }
            return val.UniqueId;
        }

        /// <summary>
        /// Search is depth-first pre-order, so an earlier child's subtree beats later siblings.
        /// Returns null when no descendant is a user node.
        /// </summary>
        internal static ChatUserTreeNode FindFirstUserNode(MailClient.Common.UI.Controls.ControlTreeView.TreeNode node)
        {
            foreach (MailClient.Common.UI.Controls.ControlTreeView.TreeNode node2 in node.Nodes)
            {
                ChatUserTreeNode chatUserTreeNode = (object)node2 as ChatUserTreeNode;
                if ((object)chatUserTreeNode != null)
                {
                    return chatUserTreeNode;
                }
                ChatUserTreeNode chatUserTreeNode2 = FindFirstUserNode(node2);
                if ((object)chatUserTreeNode2 != null)
                {
                    return chatUserTreeNode2;
                }
            }
            return (ChatUserTreeNode)null;
        }
    }
}
