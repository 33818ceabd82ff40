/*
 * Reports whether the Windows account running this process is a guest account.
 */
using System.Security.Principal;

public class ManagedSystemInfo
{
	public static bool IsGuestAccount()
	{
		WindowsIdentity currentWindowsIdentity = WindowsIdentity.GetCurrent();
		return currentWindowsIdentity.IsGuest;
	}
}
