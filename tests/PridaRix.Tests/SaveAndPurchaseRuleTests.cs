using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using PridaRix;
using obritia.Shop;

// The save check (data.jd and its checksum) and the verification of store purchases (tr.jd), as the
// game's start and its shop client call them. The objects these tests add are destroyed afterwards;
// ones another test left are used.
public class SaveAndPurchaseRuleTests : IDisposable
{
	List<GameObject> _created = new List<GameObject>();

	public SaveAndPurchaseRuleTests()
	{
		Need<RalratiaManager>();
		if (null == Need<TorchStringTable>())
		{
			JDGameData.GetInstallId();
			JDGameData.LoadGameData();
			JDGameData.ResetGameData();
			JDGameData.CreateChar(1, TorchItemDef.CharClass.Assassin, "tester");
			JDGameData.SelectChar(1);
		}
		Need<IAPManager>();
		Need<GoldGemBPController>(g =>
		{
			g._textGold = g.gameObject.AddComponent<SpriteText>();
			g._textGem = g._textBP = g._textGold;
		});
	}

	public void Dispose()
	{
		foreach (GameObject o in _created)
		{
			UnityEngine.Object.Destroy(o);
		}
		UnityHost.RunFrames(1);
	}

	// The world's T, made (inspector fields set before Awake) when there is none; null when made here.
	T Need<T>(Action<T> setup = null) where T : Component
	{
		T found = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
		if (null != found)
		{
			return found;
		}
		GameObject o = new GameObject(typeof(T).Name);
		o.active = false;
		T c = o.AddComponent<T>();
		if (null != setup)
		{
			setup(c);
		}
		o.active = true;
		_created.Add(o);
		return null;
	}

	// A new start of the game: the config scene's handler loads the save as at boot. Its Start, which
	// goes on to the menu scene, is kept from running.
	void Restart()
	{
		typeof(JDGameData).GetField("_inited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GameObject o = new GameObject("ConfigSceneHandler");
		o.AddComponent<ConfigSceneHandler>().enabled = false;
		_created.Add(o);
	}

	[Fact]
	public void AnOlderSaveFilePutInPlaceIsRevertedToTheBackup()
	{
		uint gold = JDGameData.Gold, gem = JDGameData.Gem;
		string file = Application.persistentDataPath + "/data.jd";
		JDGameData.Gold = 100;
		JDGameData.Flush();
		byte[] first = File.ReadAllBytes(file);
		JDGameData.Gold = 200;
		JDGameData.Gem = 9;
		JDGameData.Flush();
		JDGameData.Gold = 300;
		JDGameData.Flush();

		// The first file decrypts and reads, but its checksum is not the last save's.
		File.WriteAllBytes(file, first);
		Restart();
		Assert.Equal(JDGameData.GameDataError.e_InvalidHashCode, JDGameData.GetGameDataError());
		Assert.Equal(200u, JDGameData.Gold);
		Assert.Equal(9u, JDGameData.Gem);

		// A spend past zero leaves 0, not four billion; a good save loads back as written.
		JDGameData.Gem -= 10;
		JDGameData.Flush();
		Restart();
		Assert.Equal(JDGameData.GameDataError.e_OK, JDGameData.GetGameDataError());
		Assert.Equal(0u, JDGameData.Gem);
		Assert.Equal(200u, JDGameData.Gold);

		JDGameData.Gold = gold;
		JDGameData.Gem = gem;
		JDGameData.Flush();
	}

	// The store's answer to a purchase that the test lets succeed, started as Process_IAP starts it.
	internal static void PaidPurchase(string orderId)
	{
		StoreKitTransaction tr = new StoreKitTransaction();
		tr.productIdentifier = "DAIF_7Gem";
		tr.transactionIdentifier = orderId;
		tr.base64EncodedTransactionReceipt = "receipt";
		StoreKitBinding.AllowPurchaseForTest(tr);
		IAPManager.Instance.PurchaseProduct("DAIF_7Gem", "");
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void OnlyASuccessForThePendingOrderCreditsItsGems()
	{
		IAPManager iap = IAPManager.Instance;
		uint gem = JDGameData.Gem;
		PaidPurchase("order-1");
		Assert.Equal(Transaction.State.e_Verifying, iap.GetTransactionState());
		// kept in tr.jd for a verification after a crash: the manager of a new start reads it
		GameObject restarted = new GameObject("IAPManager");
		Assert.Equal("order-1", restarted.AddComponent<IAPManager>().GetSavedTransaction()._orderId);
		restarted.active = false;
		UnityEngine.Object.Destroy(restarted);
		UnityHost.RunFrames(1);

		// the shop client hands on each answer as it comes
		iap.SetVerificationResult("DAIF_7Gem", "order-0", true, 0, 7, 0);
		Assert.Equal(gem, JDGameData.Gem);
		iap.SetVerificationResult("DAIF_7Gem", "order-1", false, 0, 0, 0);
		Assert.Equal(Transaction.State.e_VerifyFailed, iap.GetTransactionState());
		Assert.Equal("order-1", iap.GetSavedTransaction()._orderId);
		Assert.Equal(gem, JDGameData.Gem);

		iap.SetVerificationResult("DAIF_7Gem", "order-1", true, 0, 7, 0);
		Assert.Equal(gem + 7, JDGameData.Gem);
		Assert.Null(iap.GetSavedTransaction());
		JDGameData.Gem = gem;
		JDGameData.Flush();
		iap.ClearTransaction();
	}

	[Fact]
	public void AHackVerdictDropsTheSavedOrderWithoutCredit()
	{
		IAPManager iap = IAPManager.Instance;
		uint gem = JDGameData.Gem;
		PaidPurchase("order-2");
		iap.SetVerificationResult("DAIF_7Gem", "order-2", false, 21007, 7, 0);
		Assert.Equal(Transaction.State.e_VerifyHack, iap.GetTransactionState());
		Assert.Null(iap.GetSavedTransaction());
		Assert.Equal(gem, JDGameData.Gem);
		iap.ClearTransaction();
	}
}
