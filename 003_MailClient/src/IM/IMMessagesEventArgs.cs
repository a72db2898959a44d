/*
 * Pairs an account with a message sequence stored exactly as passed, so each reader enumerates it
 * again.
 */
using System;
using System.Collections.Generic;
using MailClient.Accounts;

namespace MailClient.IM
{
	public class IMMessagesEventArgs : EventArgs
	{
		public IMMessagesEventArgs(IIMAccount account, IEnumerable<IIMMessage> messages)
		{
			this.Account = account;
			this.Messages = messages;
		}

		public IIMAccount Account { get; }
		public IEnumerable<IIMMessage> Messages { get; }
	}
}
