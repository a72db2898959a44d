// Stand-in for the SgmlReader library (outside code that these machines lack).
namespace Sgml;

public class SgmlReader
{
}
