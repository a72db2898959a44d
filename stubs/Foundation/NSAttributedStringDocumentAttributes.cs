// Stand-in for macOS Foundation's NSAttributedStringDocumentAttributes: options for reading a document into an attributed string (none given: the format is detected).
namespace Foundation;

public class NSAttributedStringDocumentAttributes : NSObject
{
}
