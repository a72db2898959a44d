/*
 * Takes over as the application delegate so Spotlight results can open items, while passing other
 * delegate messages to the delegate it replaced. Install saves the current delegate and swaps this
 * one in. Uninstall restores the saved delegate only if this one is still installed. When a
 * Spotlight user activity continues, the item identifier is parsed into type, account and oid, and
 * mail messages are shown in a mail form.
 */
using System;
using AppKit;
using CoreSpotlight;
using Foundation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;
using MailClient.UI.Forms;
using ObjCRuntime;

namespace MailClient.Mac.Spotlight;

public class SpotlightDelegate : NSApplicationDelegate
{
	INSApplicationDelegate? prev;
	SpotlightIndexer?      indexer;

	public SpotlightDelegate(SpotlightIndexer indexer)
	{
		this.indexer = indexer;
	}

	public void Install()
	{
		if (NSApplication.SharedApplication.Delegate != this) {
			prev                                    = NSApplication.SharedApplication.Delegate;
			NSApplication.SharedApplication.Delegate = this;
		}
	}

	public void Uninstall()
	{
		if (NSApplication.SharedApplication.Delegate != this) {
			return;
		}

		NSApplication.SharedApplication.Delegate = prev;
		prev                                     = null;
	}

	/// <summary>
	/// Claiming the previous delegate's selectors makes the runtime send those messages here, and
	/// forwardingTargetForSelector then passes them on.
	/// </summary>
	public override bool RespondsToSelector(Selector sel)
	{
		if (prev is NSObject nsObj && nsObj.RespondsToSelector(sel)) {
			return true;
		}

		return base.RespondsToSelector(sel);
	}

	/// <summary>
	/// Returns the previous delegate's native handle as the receiver for messages this object does
	/// not implement itself.
	/// </summary>
	[Export("forwardingTargetForSelector:")]
	public virtual nint ForwardingTargetForSelector(Selector sel) =>
		prev!.Handle;

	[Export("application:continueUserActivity:restorationHandler:")]
	public override bool ContinueUserActivity(
		NSApplication                   application,
		NSUserActivity                  userActivity,
		ContinueUserActivityRestorationHandler restorationHandler)
	{
		if (userActivity.ActivityType == CSSearchableItem.ActionType.ToString()) {
			if (userActivity.UserInfo?[CSSearchableItem.ActivityIdentifier] is NSString nsString) {
				// Failures while opening are swallowed, and true is returned either way so the
				// activity counts as handled.
				try {
					OpenItemWithSpotlightIdentifier(nsString.ToString());
				} catch (Exception) {
				}
			}
		}

		return true;
	}

	void OpenItemWithSpotlightIdentifier(string identifier)
	{
		// Identifiers are defined in SpotlightExtensions.cs

		if (identifier.TryParseSpotlightId(out var type, out var accountId, out var oid)) {
			switch (type) {
				case "msg":
					OpenMessage(oid, accountId);
					break;
				case "evt":
					OpenEvent(oid, accountId);
					break;
				case "con":
					OpenContact(oid, accountId);
					break;
				case "tsk":
					OpenTask(oid, accountId);
					break;
				case "not":
					OpenNote(oid, accountId);
					break;
			}
		}
	}

	void OpenMessage(ulong oid, string accountId)
	{
		var account = indexer?.FindAccountWithIdentifier(accountId);
		if (account != null) {
			// Filters the account's all-items folder by oid; the first match is shown, and nothing
			// happens if no item matches.
			var f    = account.FolderCache.AllItemFolder.CreateFilteredFolder(new OidQuery(oid), false);
			var item = f.MailItems.FirstOrDefault();
			if (item != null) {
				formMail.ShowMailForm(item);
			}
		}
	}

	void OpenEvent(ulong oid, string accountId)
	{
	}

	void OpenContact(ulong oid, string accountId)
	{
	}

	void OpenTask(ulong oid, string accountId)
	{
	}

	void OpenNote(ulong oid, string accountId)
	{
	}
}
