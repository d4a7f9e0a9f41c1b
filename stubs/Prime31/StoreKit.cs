// Stands in for Prime31's StoreKit plug-in (StoreKitBinding, StoreKitManager and their data). Billing answers
// unpaid: payments are not allowed and a purchase ends in purchaseFailedEvent, unless a test's own call to
// AllowPurchaseForTest lets one purchase succeed. The store answers on a later frame, as the device does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitProduct
{
	public string productIdentifier { get; set; }
	public string title { get; set; }
	public string description { get; set; }
	public string formattedPrice { get; set; }
}

public class StoreKitTransaction
{
	public string productIdentifier { get; set; }
	public string transactionIdentifier { get; set; }
	public string base64EncodedTransactionReceipt { get; set; }
}

public class StoreKitDownload
{
}

public static class StoreKitBinding
{
	static StoreKitTransaction _testPurchase;

	// For tests only: payments are allowed and the next purchase of tr.productIdentifier succeeds with tr.
	public static void AllowPurchaseForTest(StoreKitTransaction tr)
	{
		_testPurchase = tr;
	}

	public static bool canMakePayments()
	{
		return _testPurchase != null;
	}

	// The products are the requested identifiers; the stand-in knows no titles or prices.
	public static void requestProductData(string[] productIdentifiers)
	{
		List<StoreKitProduct> products = new List<StoreKitProduct>();
		foreach (string id in productIdentifiers)
		{
			StoreKitProduct p = new StoreKitProduct();
			p.productIdentifier = id;
			p.title = id;
			p.description = "";
			p.formattedPrice = "";
			products.Add(p);
		}
		StoreKitManager.AnswerProducts(products);
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		StoreKitTransaction tr = _testPurchase;
		if (tr != null && tr.productIdentifier == productIdentifier)
		{
			_testPurchase = null;
			StoreKitManager.AnswerPurchase(tr);
		}
		else
		{
			StoreKitManager.AnswerPurchase(null);
		}
	}
}

public class StoreKitManager : Prime31.AbstractManager
{
	// The stand-in raises only the product list and purchase answers.
#pragma warning disable 0067
	public static event Action<StoreKitTransaction> productPurchaseAwaitingConfirmationEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> receiptValidationFailedEvent;
	public static event Action<string> receiptValidationRawResponseReceivedEvent;
	public static event Action receiptValidationSuccessfulEvent;
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<string> productListRequestFailedEvent;
	public static event Action<string> restoreTransactionsFailedEvent;
	public static event Action restoreTransactionsFinishedEvent;
	public static event Action<List<StoreKitDownload>> paymentQueueUpdatedDownloadsEvent;
#pragma warning restore 0067

	static StoreKitManager _instance;
	static readonly Queue<Action> _answers = new Queue<Action>();

	internal static void AnswerProducts(List<StoreKitProduct> products)
	{
		Post(() => { if (productListReceivedEvent != null) productListReceivedEvent(products); });
	}

	// The handlers are those subscribed when the answer arrives.
	internal static void AnswerPurchase(StoreKitTransaction tr)
	{
		if (tr != null)
		{
			Post(() => { if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(tr); });
		}
		else
		{
			Post(() => { if (purchaseFailedEvent != null) purchaseFailedEvent("Payments are not allowed"); });
		}
	}

	static void Post(Action answer)
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("StoreKitManager");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<StoreKitManager>();
		}
		_answers.Enqueue(answer);
	}

	void Update()
	{
		while (_answers.Count > 0)
		{
			_answers.Dequeue()();
		}
	}
}
