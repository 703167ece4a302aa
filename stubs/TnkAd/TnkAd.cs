// Stand-in for the Tnk offerwall plugin (TnkAd.Plugin, TnkAd.EventHandler): calls are logged and recorded; no points come back unless a test calls the handler itself.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

namespace TnkAd
{
	public class EventHandler : MonoBehaviour
	{
		public string handlerName;

		public virtual void onReturnQueryPoint(int point) { }

		public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
	}

	public class Plugin
	{
		/// <summary>The calls made, in order, as "method argument..."; tests read it.</summary>
		public static readonly List<string> Requests = new List<string>();

		static Plugin sInstance = new Plugin();

		static Plugin()
		{
			Host.OnReset += () => Requests.Clear();
		}

		public static Plugin Instance { get { return sInstance; } }

		static void Record(string call)
		{
			Debug.Log("TnkAd.Plugin." + call);
			Requests.Add(call);
		}

		public void initInstance() { Record("initInstance"); }

		public void applicationStarted() { Record("applicationStarted"); }

		public void setUserName(string userName) { Record("setUserName " + userName); }

		public void showAdList() { Record("showAdList"); }

		public void purchaseItem(int cost, string itemName, string handlerName) { Record("purchaseItem " + cost + " " + itemName + " " + handlerName); }

		public void queryPoint(string handlerName) { Record("queryPoint " + handlerName); }
	}
}
