/*
 * Declares six document change kinds, valued zero to five in order.
 */
namespace MailClient.Common.UI;

public enum DocumentChangeType
{
	BeforeAnyDocumentChange,
	DomInitialization,
	LinksAssignNeeded,
	Loaded,
	Navigated,
	Ready,
}
