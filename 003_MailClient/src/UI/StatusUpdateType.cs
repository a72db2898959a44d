/*
 * Kinds of status updates: status or log messages, exceptions, and online or offline changes.
 */
using System;

namespace MailClient.UI
{
	public enum StatusUpdateType
	{
		StatusUpdate,
		LogUpdate,
		Exception,
		Offline,
		Online
	}
}
