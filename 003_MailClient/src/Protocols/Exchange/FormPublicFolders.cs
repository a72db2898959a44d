/*
 * Shows an account's public folder tree with checkboxes, loads each level from the server only
 * when its node is expanded, and applies the user's subscription choices when OK is pressed. Each
 * real folder node carries an ExchangePublicFolderUI in its Tag, while a Tag-less child is a
 * "Loading" placeholder meaning the level has not been fetched yet. Checkbox clicks and the
 * context menu record a pending status on these Tags. Folders that were never loaded get a pending
 * SubfoldersSubscription that is passed down when they load or applied on the server at commit
 * time. On OK the tree is walked on a long operation and the matching subscribe or unsubscribe
 * calls are made.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Resources;
using MailClient.UI.Forms;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;
using TreeNodeCollection = MailClient.Common.UI.Controls.ControlTreeView.TreeNodeCollection;
using TreeViewCancelEventArgs = MailClient.Common.UI.Controls.ControlTreeView.TreeViewCancelEventArgs;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.Protocols.Exchange
{
	internal partial class FormPublicFolders : BorderlessBaseForm
	{
		/// <summary>
		/// Pending change for one folder or for a folder's subfolders; Unchanged makes no server
		/// call and keeps the server's current state.
		/// </summary>
		private enum SubscriptionStatus
		{
			Unchanged,
			Subscribe,
			Unsubscribe
		}

		/// <summary>
		/// Node Tag payload; the root node's instance has no ExchangeFolder, which is how the
		/// commit walk skips it.
		/// </summary>
		private class ExchangePublicFolderUI
		{
			public ExchangePublicFolder ExchangeFolder { get; set; }

			public SubscriptionStatus FolderSubscription { get; set; }

			public SubscriptionStatus SubfoldersSubscription { get; set; }
		}

		private readonly ExchangeAccount _exchangeAccount;
		/// <summary>
		/// Cancelled on form closing so that folder loads still running for expanding nodes stop.
		/// </summary>
		private readonly CancellationTokenSource _formCancellationTokenSource = new CancellationTokenSource();
		private readonly ComponentResourceManager _formResources = new ComponentResourceManager(typeof(FormPublicFolders));

		/// <summary>
		/// Node the context menu was opened on, captured in Opening and used in ItemClicked.
		/// </summary>
		TreeNode ContextMenuNode { get; set; }

		public FormPublicFolders(ExchangeAccount exchangeAccount)
		{
			InitializeComponent();
			_exchangeAccount = exchangeAccount;
		}

		private void FormPublicFolders_Load(object sender, EventArgs e)
		{
			// The root has a Tag but no ExchangeFolder, so the menu can open on it while commit
			// ignores it.
			TreeNode rootNode = new TreeNode(_formResources.GetString("publicFoldersRootNode")) { ShowCheckbox = false, Tag = new ExchangePublicFolderUI() };
			// The placeholder marks the root as unloaded, so the expansion handler fetches its
			// children.
			rootNode.Nodes.Add(new TreeNode(UI_base.Loading) { ShowCheckbox = false });
			controlTreeView1.Nodes.Add(rootNode);
			rootNode.Expand();
		}

		private void FormPublicFolders_FormClosing(object sender, FormClosingEventArgs e)
		{
			_formCancellationTokenSource.Cancel();
		}

		private void GetPublicFoldersCompleted(TreeNode? parentNode, ExchangePublicFolder[]? publicFolders)
		{
			// The await in the expansion handler uses ConfigureAwait(false), so this can run off
			// the UI thread; the tree is changed only inside SafeInvoke.
			this.SafeInvoke(() =>
			{
				if (publicFolders != null) {
					controlTreeView1.BeginUpdate();

					TreeNodeCollection nodeCollection = parentNode != null ? parentNode.Nodes : controlTreeView1.Nodes;
					// Status queued on the parent before it was loaded flows into each new child.
					ExchangePublicFolderUI baseFolderUI = (ExchangePublicFolderUI?)parentNode?.Tag ?? new ExchangePublicFolderUI();
					foreach (ExchangePublicFolder subFolder in publicFolders) {
						TreeNode rowNode = new TreeNode(subFolder.DisplayName);
						ExchangePublicFolderUI subFolderUI = new ExchangePublicFolderUI
						{
							ExchangeFolder = subFolder,
							FolderSubscription = baseFolderUI.SubfoldersSubscription
						};
						// Pending status overrides the server flag: subscribed plus pending
						// Unsubscribe gives unchecked, unsubscribed plus pending Subscribe gives
						// checked, and Unchanged shows IsSubscribedTo.
						rowNode.Checked = (subFolder.IsSubscribedTo && subFolderUI.FolderSubscription != SubscriptionStatus.Unsubscribe) || subFolderUI.FolderSubscription == SubscriptionStatus.Subscribe;
						if (subFolder.HasChildren) {
							// A child that has its own subfolders also carries the pending status
							// down to the next level when it expands.
							subFolderUI.SubfoldersSubscription = baseFolderUI.SubfoldersSubscription;

							TreeNode loadingNode = new TreeNode(UI_base.Loading) { ShowCheckbox = false };
							rowNode.Nodes.Add(loadingNode);
						}

						// Tag is set only after Checked, so if setting Checked raises
						// NodeCheckedChanged the handler finds no Tag and does not overwrite the
						// inherited status.
						rowNode.Tag = subFolderUI;
						nodeCollection.Add(rowNode);
					}
					// The pending status now lives on the children, so it is cleared here to keep
					// commit from applying it twice.
					baseFolderUI.SubfoldersSubscription = SubscriptionStatus.Unchanged;

					// New nodes are appended after the placeholder, so the placeholder is still at
					// index 0 and is the only Tag-less child.
					if (nodeCollection.Count > 0 && nodeCollection[0].Tag == null) {
						nodeCollection[0].Remove();
					}

					controlTreeView1.EndUpdate();
				}

			});
		}

		private async void ControlTreeView_NodeExpanding(object sender, TreeViewCancelEventArgs e)
		{
			// Only a node whose sole child is the placeholder is fetched; loaded nodes expand
			// without a server call.
			if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null) {
				// For the root, folder is null.
				ExchangePublicFolder folder = ((ExchangePublicFolderUI)e.Node.Tag).ExchangeFolder;
				try {
					ExchangePublicFolder[]? subFolders = await _exchangeAccount
						.GetPublicFoldersAsync(folder, _formCancellationTokenSource.Token)
						.ConfigureAwait(false);

					GetPublicFoldersCompleted(e.Node, subFolders);
				} catch (TaskCanceledException) {
					// ignore,operation was canceled by user
				} catch (Storage.Application.OperationException exception) {
					// On failure the placeholder stays, so a later expansion tries the load again.
					MessageBox.Show(exception.InnerException != null? exception.InnerException.Message : exception.Message);
				} catch (Exception exception) {
					MessageBox.Show(exception.Message);
				}
			}
		}

		private void controlTreeView1_NodeCheckedChanged(object sender, TreeNodeEventArgs e)
		{
			// Placeholder nodes have no Tag and are ignored.
			ExchangePublicFolderUI? folderConfigration = e.Node.Tag as ExchangePublicFolderUI;
			if (folderConfigration != null) {
				folderConfigration.FolderSubscription = e.Node.Checked ? SubscriptionStatus.Subscribe : SubscriptionStatus.Unsubscribe;
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			string title = MailClient.Resources.UI.Forms.PublicFoldersLongOperationTitle;
			// The work runs under the long operation's own token, not the form's token that
			// closing cancels.
			Program.LongOperationService.InitOperation(title, ExecuteFolderSubscriptionChange);
		}

		private void ExecuteFolderSubscriptionChange(CancellationToken cancellationToken)
		{
			// Nodes[0] is the root; the walk starts at its children.
			foreach (TreeNode node in controlTreeView1.Nodes[0].Nodes) {
				try {
					// The per-node task is waited on synchronously so that nodes are handled one
					// after another.
					ExecuteFolderSubscriptionChangeForNode(cancellationToken, node)
						.ConfigureAwait(false)
						.GetAwaiter()
						.GetResult();
				} catch (TaskCanceledException) {
					// ignore,operation was canceled by user
				} catch (Storage.Application.OperationException exception) {
					MessageBox.Show(exception.InnerException != null ? exception.InnerException.Message : exception.Message);
				} catch (Exception exception) {
					MessageBox.Show(exception.Message);
				}

				if (cancellationToken.IsCancellationRequested) {
					return;
				}
			}
		}
		private async Task ExecuteFolderSubscriptionChangeForNode(CancellationToken cancellationToken, TreeNode node)
		{
			try {
				// Placeholders have no Tag; the root has no ExchangeFolder.
				if (node.Tag == null) {
					return;
				}

				ExchangePublicFolderUI nodeConfiguration = (ExchangePublicFolderUI)node.Tag;

				if (nodeConfiguration.ExchangeFolder == null) {
					return;
				}

				if (cancellationToken.IsCancellationRequested) {
					return;
				}

				if (nodeConfiguration.FolderSubscription == SubscriptionStatus.Subscribe) {
					await _exchangeAccount.SubscribeAsync(nodeConfiguration.ExchangeFolder, cancellationToken).ConfigureAwait(false);
				} else if (nodeConfiguration.FolderSubscription == SubscriptionStatus.Unsubscribe) {
					await _exchangeAccount.UnsubscribeAsync(nodeConfiguration.ExchangeFolder, cancellationToken).ConfigureAwait(false);
				}

				if (cancellationToken.IsCancellationRequested) {
					return;
				}

				// A Tag on the first child means this level was loaded, so each child's own
				// recorded status is used. Otherwise only a pending subfolder status can apply,
				// and it is sent straight to the server.
				if (node.Nodes.Count > 0) {
					if (node.Nodes[0].Tag != null) {
						foreach (TreeNode subNode in node.Nodes) {
							await ExecuteFolderSubscriptionChangeForNode(cancellationToken, subNode).ConfigureAwait(false);

							if (cancellationToken.IsCancellationRequested) {
								break;
							}
						}
					} else if (nodeConfiguration.SubfoldersSubscription != SubscriptionStatus.Unchanged) {
						await ExecuteFolderSubscription(nodeConfiguration.ExchangeFolder, nodeConfiguration.SubfoldersSubscription, cancellationToken).ConfigureAwait(false);
					}
				}

			} catch (TaskCanceledException) {
				// ignore,operation was canceled by user
			} catch (Storage.Application.OperationException exception) {
				MessageBox.Show(exception.InnerException != null ? exception.InnerException.Message : exception.Message);
			} catch (Exception exception) {
				MessageBox.Show(exception.Message);
			}
		}

		/// <summary>
		/// Fetches the folder's children from the server and applies one status to the whole
		/// subtree, depth first. A failure on one subfolder is shown and the loop goes on with the
		/// next.
		/// </summary>
		private async Task ExecuteFolderSubscription(ExchangePublicFolder folder, SubscriptionStatus subfoldersSubscription, CancellationToken cancellationToken)
		{
			if (cancellationToken.IsCancellationRequested) {
				return;
			}

			ExchangePublicFolder[]? subFolders;
			try {
				subFolders = await _exchangeAccount.GetPublicFoldersAsync(folder, cancellationToken).ConfigureAwait(false);
			} catch (TaskCanceledException) {
				return;
			} catch (Storage.Application.OperationException exception) {
				MessageBox.Show(exception.InnerException != null ? exception.InnerException.Message : exception.Message);
				return;
			} catch (Exception exception) {
				MessageBox.Show(exception.Message);
				return;
			}

			if (subFolders != null) {
				foreach (ExchangePublicFolder subFolder in subFolders) {

					try {
						if (subfoldersSubscription == SubscriptionStatus.Subscribe) {
							await _exchangeAccount.SubscribeAsync(subFolder, cancellationToken).ConfigureAwait(false);
						} else if (subfoldersSubscription == SubscriptionStatus.Unsubscribe) {
							await _exchangeAccount.UnsubscribeAsync(subFolder, cancellationToken).ConfigureAwait(false);
						}

						if (cancellationToken.IsCancellationRequested) {
							break;
						}

						if (subFolder.HasChildren) {
							await ExecuteFolderSubscription(subFolder, subfoldersSubscription, cancellationToken).ConfigureAwait(false);
						}

					} catch (TaskCanceledException) {
						// ignore,operation was canceled by user
					} catch (Storage.Application.OperationException exception) {
						MessageBox.Show(exception.InnerException != null ? exception.InnerException.Message : exception.Message);
					} catch (Exception exception) {
						MessageBox.Show(exception.Message);
					}
				}
			}
		}

		private void nodeTreeAdditionalMenu_Opening(object sender, CancelEventArgs e)
		{
			ContextMenuNode = controlTreeView1.FocusedNode;

			// Cancels the menu for placeholders or when no node is focused.
			if (!(ContextMenuNode?.Tag is ExchangePublicFolderUI)) {
				e.Cancel = true;
				return;
			}
		}
		private void nodeTreeAdditionalMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (ContextMenuNode == null) {
				return;
			}

			ExchangePublicFolderUI contextMenuNodeUI = (ExchangePublicFolderUI)ContextMenuNode.Tag;

			// Any item other than subscribe is treated as unsubscribe.
			if (e.ClickedItem == subscribeAllSubfoldersItem)
				contextMenuNodeUI.FolderSubscription = SubscriptionStatus.Subscribe;
			else
				contextMenuNodeUI.FolderSubscription = SubscriptionStatus.Unsubscribe;

			ContextMenuNode.Checked = contextMenuNodeUI.FolderSubscription == SubscriptionStatus.Subscribe;

			// Loaded children are updated in the tree. For an unloaded level the status is queued
			// on the node, and the Expand below loads the children, which inherit it in
			// GetPublicFoldersCompleted.
			if (ContextMenuNode.Nodes.Count > 0 && ContextMenuNode.Nodes[0].Tag != null) {
				SetSubscriptionStatusOnExpandedNodes(ContextMenuNode, contextMenuNodeUI.FolderSubscription);
			} else {
				contextMenuNodeUI.SubfoldersSubscription = contextMenuNodeUI.FolderSubscription;
			}

			ContextMenuNode.Expand();
		}

		/// <summary>
		/// Sets status and check state on every loaded descendant and queues it on each unloaded
		/// one. The cast relies on a loaded level having no placeholder left.
		/// </summary>
		private void SetSubscriptionStatusOnExpandedNodes(TreeNode parentNode, SubscriptionStatus status)
		{
			foreach (TreeNode node in parentNode.Nodes) {
				ExchangePublicFolderUI nodeUI = (ExchangePublicFolderUI)node.Tag;
				nodeUI.FolderSubscription = status;
				node.Checked = status == SubscriptionStatus.Subscribe;

				if (node.Nodes.Count > 0) {
					if (node.Nodes[0].Tag == null) {
						nodeUI.SubfoldersSubscription = status;
					} else {
						SetSubscriptionStatusOnExpandedNodes(node, status);
					}
				}
			}
		}
	}
}
