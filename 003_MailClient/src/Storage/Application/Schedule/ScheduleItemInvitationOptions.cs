/*
 * Two exclusive choices for invitations: always send or never send.
 */
namespace MailClient.Storage.Application.Schedule;

public enum ScheduleItemInvitationOptions
{
	AlwaysSend,
	NeverSend,
}
