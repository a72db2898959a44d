using System.Linq;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.UI.BalloonDetail;

namespace MailClient.UI.Mail.Classification;

/// <summary>
/// A classification tab of the mail view (All, Primary, Promotions, ...): an underlined tool bar
/// button with the tab's name and how many unread (or new) messages it holds, counted in the view
/// it belongs to and shown in the style the user chose (a badge, a dot or a number in brackets).
/// </summary>
public class ControlToolStripUnderlinedClassificationButton : ControlToolStripUnderlinedButton
{
	private string classificationTab;
	private string title = string.Empty;
	private int unread;
	private int recent;
	private IViewProvider viewProvider;
	private bool useConversations;

	public ControlToolStripUnderlinedClassificationButton()
	{
		CheckOnClick = false;
	}

	/// <summary>The tab ("all", "primary", "promotions", "social", "updates", "forums", "others").</summary>
	public string ClassificationTab
	{
		get => classificationTab;
		set
		{
			classificationTab = value;
			Recount();
		}
	}

	/// <summary>The tab's name; the count is shown after it.</summary>
	public string Title
	{
		get => title;
		set
		{
			title = value ?? string.Empty;
			UpdateText();
		}
	}

	/// <summary>How many unread messages the tab holds.</summary>
	public int Unread
	{
		get => unread;
		set
		{
			unread = Math.Max(0, value);
			UpdateText();
		}
	}

	/// <summary>How many new (not yet seen in the list) messages the tab holds.</summary>
	public int Recent
	{
		get => recent;
		set
		{
			recent = Math.Max(0, value);
			UpdateText();
		}
	}

	/// <summary>In preview (the theme editor) the counts are set by hand and not counted.</summary>
	public bool PreviewMode { get; set; }

	/// <summary>Conversations are counted instead of messages.</summary>
	public bool UseConversations
	{
		get => useConversations;
		set
		{
			if (useConversations == value)
				return;
			useConversations = value;
			Recount();
		}
	}

	/// <summary>The folder new items of the view go to.</summary>
	public Folder FolderNew { get; set; }

	/// <summary>The balloons of the view (the tab's messages are previewed through it).</summary>
	public BalloonManager BalloonManager { get; set; }

	/// <summary>The (unfiltered) view the tab counts its messages in; the counts follow its changes.</summary>
	public IViewProvider ViewProvider
	{
		get => viewProvider;
		set
		{
			if (ReferenceEquals(viewProvider, value))
				return;
			if (viewProvider != null)
				viewProvider.ViewVersionIdChanged -= ViewProvider_ViewVersionIdChanged;
			viewProvider = value;
			if (viewProvider != null)
				viewProvider.ViewVersionIdChanged += ViewProvider_ViewVersionIdChanged;
			Recount();
		}
	}

	private void ViewProvider_ViewVersionIdChanged(object sender, EventArgs e)
	{
		var owner = Owner;
		if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
			owner.BeginInvoke(new Action(Recount));
		else
			Recount();
	}

	/// <summary>Counts the tab's unread and new messages in the view.</summary>
	private void Recount()
	{
		if (PreviewMode || viewProvider == null || string.IsNullOrEmpty(classificationTab))
			return;
		var condition = CommonOperations.GetQueryForFilteredFolderType(classificationTab, viewProvider);
		var mails = viewProvider.GetViewItems<MailItem>().Where(m => condition == null || condition.Matches(m)).ToList();
		if (useConversations)
		{
			var conversations = ConversationItem.Group(mails).ToList();
			unread = conversations.Count(c => c.IsUnread);
			recent = conversations.Count(c => c.Messages.Any(m => m.IsRecent));
		}
		else
		{
			unread = mails.Count(m => m.IsUnread);
			recent = mails.Count(m => m.IsRecent);
		}
		UpdateText();
	}

	/// <summary>The tab's text: its name with the count in the style chosen.</summary>
	private void UpdateText()
	{
		int count = recent > 0 ? recent : unread;
		string text = title;
		if (count > 0)
		{
			text = Program.Settings.MailClassificationTabsCountStyleOptions switch
			{
				MailClassificationTabsCountStyleOptions.Dot => title + " \u2022",
				MailClassificationTabsCountStyleOptions.Badge => title + "  " + (count > 99 ? "99+" : count.ToString()),
				_ => title + " (" + count + ")",
			};
		}
		Text = text;
		if (string.IsNullOrEmpty(ToolTipText) && classificationTab != null)
			ToolTipText = CommonOperations.GetTabName(classificationTab);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && viewProvider != null)
		{
			viewProvider.ViewVersionIdChanged -= ViewProvider_ViewVersionIdChanged;
			viewProvider = null;
		}
		base.Dispose(disposing);
	}
}
