// Stand-in for the Pro edition's licence-key check (DeviceIdentity.ValidateKey), which
// checks a registration key against the device. It refuses every key, so the Pro
// edition stays locked.
namespace RenveRel.KeepWorkin
{
	internal static class DeviceIdentity
	{
		internal static bool ValidateKey( string key )
		{
			return false;
		}
	}
}
