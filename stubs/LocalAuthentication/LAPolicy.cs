// Stand-in for macOS LocalAuthentication's LAPolicy: how the user's identity is checked.
namespace LocalAuthentication;

public enum LAPolicy : long
{
	DeviceOwnerAuthenticationWithBiometrics = 1,
	DeviceOwnerAuthentication = 2,
}
