/*
 * Handler type of IMasterPasswordManager.MasterPasswordChanged; it receives only the event
 * arguments, with no sender.
 */
namespace MailClient.Security;

public delegate void MasterPasswordChangedEvent(MasterPasswordChangedEventArgs e);
