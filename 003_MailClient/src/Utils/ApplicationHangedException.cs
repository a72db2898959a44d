/*
 * Message-less exception that hang handling throws or reports after a persistent hang.
 */
using System;

namespace MailClient.Utils
{
	public class ApplicationHangedException : ApplicationException
	{
		public ApplicationHangedException()
		{
		}
	}
}
