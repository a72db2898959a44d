namespace WinApi;

public static class Win32
{
}
