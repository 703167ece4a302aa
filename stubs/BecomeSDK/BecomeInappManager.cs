// Stand-in for the Become SDK's BecomeInappManager (billing): purchases are logged and recorded but never paid; only a test raises PurchaseSucceedEvent.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public class BecomeInappManager
{
	/// <summary>The product ids asked for by InappPurchase, in order; tests read it.</summary>
	public static readonly List<string> Requests = new List<string>();

	static BecomeInappManager sInstance = new BecomeInappManager();

	static BecomeInappManager()
	{
		Host.OnReset += () => Requests.Clear();
	}

	public static BecomeInappManager Instance { get { return sInstance; } }

	public static event Action<Product> PurchaseSucceedEvent;

	public void Init()
	{
		Debug.Log("BecomeInappManager.Init");
	}

	public void InappPurchase(string productId)
	{
		Debug.Log("BecomeInappManager.InappPurchase " + productId + " (not paid)");
		Requests.Add(productId);
	}

	/// <summary>Test hook: reports a paid purchase of that product, as the store would.</summary>
	public static void RaisePurchaseSucceed(Product product)
	{
		Debug.Log("BecomeInappManager.PurchaseSucceedEvent " + product.product_id);
		PurchaseSucceedEvent?.Invoke(product);
	}

	public class Product
	{
		public string product_id;
		public int product_give_cash;
		public double product_cost;

		public Product(string productId, int giveCash, double cost)
		{
			product_id = productId;
			product_give_cash = giveCash;
			product_cost = cost;
		}
	}
}
