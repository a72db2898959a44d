/*
 * Carries one instant message together with its account; both are fixed at construction.
 */
using System;
using MailClient.Accounts;

namespace MailClient.IM
{
	public class IMMessageEventArgs : EventArgs
	{
		public IMMessageEventArgs(IIMAccount account, IIMMessage message)
		{
			this.Account = account;
			this.Message = message;
		}

		public IIMAccount Account { get; private set; }
		public IIMMessage Message { get; private set; }
	}
}
