// Stand-in for macOS LocalAuthentication (the macOS host that these machines lack).
namespace LocalAuthentication;

public enum LAPolicy
{
	DeviceOwnerAuthentication,
}
