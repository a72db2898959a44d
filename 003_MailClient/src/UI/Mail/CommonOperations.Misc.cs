using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts.Rules;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Rules;
using Message = MailClient.Mail.Message;

namespace MailClient.UI.Mail;

public partial class CommonOperations
{
	/// <summary>What a translation gave: the translated text, or why there is none.</summary>
	public sealed class TranslationResult
	{
		private TranslationResult(bool success, string text, Exception exception)
		{
			Success = success;
			Text = text;
			Exception = exception;
		}

		public bool Success { get; }

		/// <summary>The translated content (HTML when HTML was translated).</summary>
		public string Text { get; }

		/// <summary>Why the translation failed, or null.</summary>
		public Exception Exception { get; }

		public static TranslationResult Succeeded(string text) => new(true, text ?? string.Empty, null);

		public static TranslationResult Failed(Exception exception) => new(false, null, exception);
	}

	private static readonly ConcurrentDictionary<(MailFlags Flags, int Width, int Height, int Tint), Image> IconCache = new();

	/// <summary>True when the view of the folder shows classification tabs.</summary>
	public static bool AreMailClassificationsEnabled(IViewProvider folder)
		=> Classification.CommonOperations.AreMailClassificationsEnabled(folder);

	/// <summary>The classification tabs the view of the folder shows.</summary>
	public static MailClassificationConfiguration GetVisibleTabs(IViewProvider folder)
		=> Classification.CommonOperations.GetVisibleTabs(folder);

	/// <summary>
	/// When a new task reminds by default: the folder's reminder advance before the end of the
	/// task's first day (tomorrow's start when tasks are due tomorrow), never in the past; null
	/// when the folder has no default reminder.
	/// </summary>
	public static DateTime? CalculateReminderAdvance(TimeSpan? advance)
	{
		if (!advance.HasValue)
			return null;
		var due = Program.Settings.TasksAutofillEnd ? DateTime.Now.Date.AddDays(1) : DateTime.Now.Date.AddDays(1);
		var reminder = due - advance.Value;
		var now = DateTime.Now;
		if (reminder <= now)
		{
			// The next full hour.
			reminder = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(1);
		}
		return reminder;
	}

	/// <summary>Forgets the drawn state icons (after the theme or the scaling changed).</summary>
	public static void ClearIconCache()
	{
		foreach (var image in IconCache.Values)
			image.Dispose();
		IconCache.Clear();
	}

	/// <summary>The icon of a message state (unread, flagged, replied, forwarded, draft) at the size, in the theme's accent.</summary>
	public static Image GetMailIcon(object owner, MailFlags flags, Size size)
		=> GetMailIcon(owner, flags, size, Color.Empty);

	/// <summary>The icon of a message's state at the size, tinted with the color (or the theme's accent).</summary>
	public static Image GetMailIcon(object owner, MailItem mail, Size size, Color tint)
		=> GetMailIcon(owner, mail?.Flags ?? MailFlags.None, size, tint);

	private static Image GetMailIcon(object owner, MailFlags flags, Size size, Color tint)
	{
		// Only the flags an icon shows are part of the key.
		var shown = flags & (MailFlags.Unread | MailFlags.Draft | MailFlags.ReplySent | MailFlags.ForwardSent | MailFlags.Flagged);
		if (size.Width <= 0 || size.Height <= 0)
			size = new Size(16, 16);
		if (tint.IsEmpty)
			tint = Color.FromArgb(0, 120, 215);
		return IconCache.GetOrAdd((shown, size.Width, size.Height, tint.ToArgb()), key => DrawMailIcon(key.Flags, size, tint));
	}

	private static Image DrawMailIcon(MailFlags flags, Size size, Color tint)
	{
		var bitmap = new Bitmap(size.Width, size.Height);
		using var g = Graphics.FromImage(bitmap);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.Clear(Color.Transparent);
		float unit = Math.Min(size.Width, size.Height);
		var area = new RectangleF((size.Width - unit) / 2 + unit * 0.2f, (size.Height - unit) / 2 + unit * 0.2f, unit * 0.6f, unit * 0.6f);

		if (flags.HasFlag(MailFlags.Unread))
		{
			// Unread: a filled dot.
			using var brush = new SolidBrush(tint);
			g.FillEllipse(brush, area);
		}
		else if (flags.HasFlag(MailFlags.Draft))
		{
			using var pen = new Pen(tint, Math.Max(1f, unit / 10)) { DashStyle = DashStyle.Dot };
			g.DrawEllipse(pen, area);
		}
		else if (flags.HasFlag(MailFlags.ReplySent) || flags.HasFlag(MailFlags.ForwardSent))
		{
			// Answered: an arrow to the left, passed on: to the right.
			bool forwarded = flags.HasFlag(MailFlags.ForwardSent) && !flags.HasFlag(MailFlags.ReplySent);
			using var pen = new Pen(tint, Math.Max(1f, unit / 10)) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round };
			float y = area.Top + area.Height / 2, left = area.Left, right = area.Right;
			if (forwarded)
				g.DrawLines(pen, new[] { new PointF(left, y), new PointF(right, y), new PointF(right - area.Width / 3, y - area.Height / 3), new PointF(right, y), new PointF(right - area.Width / 3, y + area.Height / 3) });
			else
				g.DrawLines(pen, new[] { new PointF(right, y), new PointF(left, y), new PointF(left + area.Width / 3, y - area.Height / 3), new PointF(left, y), new PointF(left + area.Width / 3, y + area.Height / 3) });
		}
		else
		{
			// Read: a ring, so the column keeps its place.
			using var pen = new Pen(Color.FromArgb(90, tint), Math.Max(1f, unit / 12));
			g.DrawEllipse(pen, area);
		}
		return bitmap;
	}

	/// <summary>
	/// Opens the rule wizard with a rule for messages from the address (moved to a folder the user
	/// chooses), for the account that keeps the rules on its server.
	/// </summary>
	public static void ComposeRuleFromEmails(IWin32Window owner, IServerRulesAccount account, MailAddress address)
	{
		if (address == null)
			return;
		var rule = new MailRule(true) { UseFrom = true, AskForFolder = true, FromAddress = address.Address };
		var envelope = new MailEnvelope(DateTime.UtcNow, string.Empty, address, null, null,
			new MailAddressCollection(), new MailAddressCollection(), new MailAddressCollection(), null, null, null);
		IMail sample = new MailComposer(envelope, new MailComposer.MimePart(Array.Empty<byte>()));
		MailClient.UI.Forms.wizardRule.ShowWizard(owner, rule, sample, account);
	}

	/// <summary>Translates the HTML of a message shown in the view.</summary>
	/// <param name="settings">The program's settings (the translation service chosen).</param>
	/// <param name="html">What is translated.</param>
	/// <param name="languageCode">The language of the text, or null to detect it.</param>
	/// <param name="targetLanguageCode">The language to translate into.</param>
	/// <param name="aiService">The AI service, used when no translation service is available.</param>
	/// <param name="message">The message translated, or null.</param>
	/// <param name="cancellationToken">Stops the translation.</param>
	public static async Task<TranslationResult> TranslateMessageAsync(MailClient.Settings.Settings settings, string html, string languageCode, string targetLanguageCode,
		object aiService, Message message, CancellationToken cancellationToken)
	{
		if (string.IsNullOrEmpty(targetLanguageCode))
			return TranslationResult.Failed(new ArgumentException("No language to translate into."));
		try
		{
			var translated = await Program.TranslateHelper.TranslateAsync(html ?? string.Empty, languageCode, targetLanguageCode, cancellationToken).ConfigureAwait(false);
			return translated == null
				? TranslationResult.Failed(new InvalidOperationException("The text could not be translated."))
				: TranslationResult.Succeeded(translated.ToString());
		}
		catch (OperationCanceledException)
		{
			throw;
		}
		catch (Exception ex)
		{
			return TranslationResult.Failed(ex);
		}
	}

	/// <summary>
	/// Opens each message in its own window (asking first when there are many); the windows can page
	/// through the view (folder) they were opened from, in its order.
	/// </summary>
	public static void OpenMultiple(IEnumerable<MailItem> mails, IWin32Window owner, IViewProvider? viewProvider, MailClient.Storage.ViewModifiers viewModifiers, MailClient.Storage.Query.SortField[]? sortFields = null)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).ToList();
		if (list.Count == 0 || (list.Count > 1 && !UIUtils.AskMultipleOpening(owner, list.Count)))
			return;
		foreach (var mail in list)
			Open(owner, viewProvider, viewModifiers, sortFields, mail);
	}

	/// <summary>
	/// Opens each conversation in its own window (asking first when there are many), its messages
	/// in the order given.
	/// </summary>
	public static void OpenMultiple(IEnumerable<MailClient.Storage.Application.Conversation.ConversationItem> conversations, IWin32Window owner, IViewProvider? viewProvider, MailClient.Storage.ViewModifiers viewModifiers, MailClient.Storage.Query.SortField[]? sortFields = null)
	{
		var list = (conversations ?? Enumerable.Empty<MailClient.Storage.Application.Conversation.ConversationItem>()).ToList();
		if (list.Count == 0 || (list.Count > 1 && !UIUtils.AskMultipleOpening(owner, list.Count)))
			return;
		foreach (var conversation in list)
			MailClient.UI.Forms.formMail.ShowMailForm(conversation, viewProvider, viewModifiers, sortFields);
	}
}
