/*
 * Direction of a chat file transfer, stored by IMFileTransfer when created.
 */
namespace MailClient.Accounts.IM;

public enum FileTransferDirection
{
	Download,
	In,
	Incoming,
	Outgoing,
}
