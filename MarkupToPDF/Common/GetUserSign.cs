using CommonLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceModel;

namespace MarkupToPDF.Common
{
	public class GetUserSign
	{
		public static string AppDataFolder
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MARKUS");
			}
		}

		/// <summary>
		/// Builds a fresh WCF client per call, released when the call ends, and returns the
		/// service's sign data string for the user in the given project. The isExternal argument
		/// is only a starting value, because the host check below can force it to true.
		/// </summary>
		public static string GetSign(string UserID, string ProjectNo, bool isExternal = false)
		{
			// TransportCredentialOnly sends credentials over plain HTTP, so the base address read
			// below must be an http endpoint.
			BasicHttpBinding basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			// Both limits sit at int.MaxValue so a large signature image payload is not rejected
			// by the default 64 KB cap.
			basicHttpBinding.MaxBufferSize = int.MaxValue;
			basicHttpBinding.MaxReceivedMessageSize = int.MaxValue;
			basicHttpBinding.OpenTimeout = new TimeSpan(0, 1, 0);
			basicHttpBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
			basicHttpBinding.CloseTimeout = new TimeSpan(0, 5, 0);
			basicHttpBinding.SendTimeout = new TimeSpan(0, 5, 0);
			basicHttpBinding.TextEncoding = System.Text.Encoding.UTF8;
			basicHttpBinding.TransferMode = TransferMode.Buffered;
			string domain = CommonLib.Common.GetConfigString("HOST_DOMAIN", "DOMAIN", "");
			// A failed host lookup or a host name outside the configured domain both switch the
			// call to the external base address.
			IPHostEntry hostEntry = DNSHelper.GetHostEntryTask();
			if (hostEntry == null)
			{
				Debug.WriteLine("(hostEntry == null");
				isExternal = true;
			}
			else if (!hostEntry.HostName.EndsWith(domain))
			{
				isExternal = true;
			}
			// The isExternal flag picks which BaseClientAddress value is read from the
			// configuration.
			string baseAddress = CommonLib.Common.GetConfigString("BaseClientAddress", "URL", "", isExternal);
			EndpointAddress remoteAddress = new EndpointAddress($"{baseAddress}/ServiceDeepView.svc");
			markus_api.ServiceDeepViewClient client = new markus_api.ServiceDeepViewClient(basicHttpBinding, remoteAddress);
			try
			{
				return client.GetSignData(ProjectNo, UserID);
			}
			finally
			{
				// The channel is released whether the call answered or threw.
				client.Abort();
			}
		}
	}
}
