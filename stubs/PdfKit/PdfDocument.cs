// Stand-in for macOS PdfKit (the macOS host that these machines lack).
namespace PdfKit;

public class PdfDocument
{
}
