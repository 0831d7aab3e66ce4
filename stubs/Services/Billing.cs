// Stand-in for the in-app billing plugin: prints what it is asked and answers the listener at once; a purchase is never paid.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each Billing call answers BillingEventListener.listener at once, if one is set: support and
/// product lists succeed, and every purchase fails with null.
/// </summary>
public interface BillingListener
{
	void OnBillingSupported(bool isSupported);
	void OnProductListReceived(bool status, List<Product> products);
	void OnPurchasesRestored(bool status, List<Purchase> purchases);
	void OnPurchaseDone(bool status, Purchase purchase);
	void OnPurchaseConsumed(bool status, Purchase purchase);
}

public class BillingEventListener : MonoBehaviour
{
	public static BillingListener listener;
}

public class Product
{
	public string sku;
}

public class Purchase
{
	public string sku;
}

public static class Billing
{
	public static bool isSupported;

	public static void Init(string key, bool debug)
	{
		Host.Print("Billing: init " + key);
		if (BillingEventListener.listener != null)
		{
			BillingEventListener.listener.OnBillingSupported(true);
		}
	}

	public static void RequestProductList(string[] skus)
	{
		Host.Print("Billing: product list " + string.Join(" ", skus));
		List<Product> products = new List<Product>();
		foreach (string sku in skus)
		{
			products.Add(new Product { sku = sku });
		}
		if (BillingEventListener.listener != null)
		{
			BillingEventListener.listener.OnProductListReceived(true, products);
		}
	}

	public static void PurchaseProduct(string sku)
	{
		Host.Print("Billing: purchase " + sku);
		if (BillingEventListener.listener != null)
		{
			BillingEventListener.listener.OnPurchaseDone(false, null);
		}
	}
}
