// Stand-in for the native device/push SDK bridges (PushSdk, SDKUtility) that the game asks for device facts
// for its logs: answered from this machine (network interfaces, OS, machine id).
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;

public class PushSdk
{
	static PushSdk s_Instance;

	public static PushSdk instance
	{
		get { return s_Instance ?? (s_Instance = new PushSdk()); }
	}

	static NetworkInterface Interface()
	{
		return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
			?? NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault();
	}

	static string Address(AddressFamily family)
	{
		NetworkInterface n = Interface();
		if (n == null) return "";
		UnicastIPAddressInformation a = n.GetIPProperties().UnicastAddresses.FirstOrDefault(u => u.Address.AddressFamily == family);
		return a == null ? "" : a.Address.ToString();
	}

	public string GetMacAddress()
	{
		NetworkInterface n = Interface();
		return n == null ? "" : string.Join(":", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2")));
	}

	public string GetIpv4() { return Address(AddressFamily.InterNetwork); }

	public string GetIpv6() { return Address(AddressFamily.InterNetworkV6); }

	/// <summary>The address the machine is seen under; without a lookup service, its own IPv4 address.</summary>
	public string GetNetIp() { return GetIpv4(); }
}

public static class SDKUtility
{
	public static string GetMobileVersion()
	{
		return SystemInfo.operatingSystem + " " + SystemInfo.deviceModel;
	}

	public static string GetUdid()
	{
		return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : System.Environment.MachineName;
	}
}
