// Stand-in for the IGAWorks Adbrix analytics plugin: purchases are logged and recorded.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Headless;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static class Adbrix
		{
			/// <summary>The calls made, in order, as "purchase productName price quantity"; tests read it.</summary>
			public static readonly List<string> Requests = new List<string>();

			static Adbrix()
			{
				Host.OnReset += () => Requests.Clear();
			}

			public static void purchase(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
			{
				string call = "purchase " + productName + " " + price.ToString(CultureInfo.InvariantCulture) + " " + quantity;
				Debug.Log("Adbrix." + call);
				Requests.Add(call);
			}
		}
	}
}
