/*
 * Connects billing callbacks to this component. Awake makes sure a BillingEventListener exists,
 * registers this object as its static listener and starts billing unless support is already known.
 * Billing.isSupported then gates purchases, and once support is reported the product list for
 * Constants.SKUS is requested. Most callbacks only log; a successful purchase turns ads off.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchases : MonoBehaviour, BillingListener {
	
	void Awake()
	{
		BillingEventListener listener = gameObject.GetComponent<BillingEventListener>();
		if(listener==null)
		{
			listener = gameObject.AddComponent<BillingEventListener>();
		}
		// The listener field is static, so the InAppPurchases object that ran Awake last receives
		// every callback.
		BillingEventListener.listener = this;
		if(!Billing.isSupported)
		{
			Billing.Init(Constants.ANDROID_API_KEY,false);
		}
	}
	
	public void Purchase(string sku)
	{
		Log.e("Purchase sku="+sku);
		// Without billing support the request is only logged and dropped.
		if(Billing.isSupported)
		{
			Billing.PurchaseProduct(sku);
		}
	}
	
	public void OnBillingSupported (bool isSupported)
	{
		Log.e("OnBillingSupported: isSupported="+isSupported);
		Billing.isSupported = isSupported;
		if(isSupported)
		{
			Billing.RequestProductList(Constants.SKUS);
		}
	}
	
	public void OnProductListReceived (bool status, List<Product> products)
	{
		string str=string.Empty;
		if(products!=null)
		{
			foreach(Product p in products)
			{
				if(p == null)
				{
					str+="null ";
				}
				else
				{
					str+=p.sku+" ";
				}
			}
		}
		Log.e("OnProductListReceived : status="+status+" list="+str);
	}
	
	public void OnPurchasesRestored (bool status, List<Purchase> purchases)
	{
		string str=string.Empty;
		if(purchases!=null)
		{
			foreach(Purchase p in purchases)
			{
				if(p == null)
				{
					str+="null ";
				}
				else
				{
					str+=p.sku+" ";
				}
			}
		}
		Log.e("OnPurchasesRestored: status="+status+" list="+str);
	}
	
	public void OnPurchaseDone (bool status, Purchase purchase)
	{
		Log.e("OnPurchaseDone: status="+status+" sku="+(purchase!=null?purchase.sku:"null"));
		if(status)
		{
			if(purchase != null)
			{
				// Any successful non-null purchase disables ads, whatever its sku;
				// GameController.Start reads this flag.
				Constants.ADS_ENABLED = false;
			}
		}
	}

	public void OnPurchaseConsumed (bool status, Purchase purchase)
	{
	}
}
