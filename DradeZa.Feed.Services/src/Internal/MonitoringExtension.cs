/*
 * Reports elevation: off Windows, an effective user id of 0 from libc counts as elevated; on
 * Windows, the current identity must hold the built-in Administrator role.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Feed.Services.Internal;

internal static class MonitoringExtension
{
	[DllImport("libc", SetLastError = true)]
	public static extern int geteuid();

	public static bool IsElevated(this Process process)
	{
		if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
		{
			return geteuid() == 0;
		}
		return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
	}
}
