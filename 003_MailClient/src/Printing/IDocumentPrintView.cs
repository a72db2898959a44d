using System.Drawing.Printing;

namespace MailClient.Printing;

/// <summary>A print layout that draws itself on a print document's pages.</summary>
public interface IDocumentPrintView
{
	/// <summary>The document to print on.</summary>
	PrintDocument PrintDocument { set; }

	void Print();
}
