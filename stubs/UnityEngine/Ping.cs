// Stand-in for the Unity engine: Ping, one real ICMP echo sent when it is made.
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public class Ping
	{
		/// <summary>Sends one echo to an IP address (1 s timeout). isDone only when a reply came; never for no reply or a bad address.</summary>
		public Ping(string address)
		{
			IPAddress ip;
			if (!IPAddress.TryParse(address, out ip)) return;
			try
			{
				using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
					isDone = p.Send(ip, 1000).Status == IPStatus.Success;
			}
			catch (Exception) { }
		}

		public bool isDone { get; private set; }
	}
}
