namespace AppKit;

public class NSEvent
{
}
