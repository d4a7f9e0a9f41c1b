using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using PridaRix;
using obritia.Game;
using obritia.Shop;

// The "inven" and "shop" menus as MenuManager opens them, the tower's key bought from the shop server
// and the offline purchases synced to it, on the stand-ins; the shop talks to the stand-in shop server
// on a free port. One world serves all tests.
public class InvenMenuTests
{
	static Servers.StandInServers _servers;

	static string DataFile(string name)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "PridaRix.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return File.ReadAllText(Path.Combine(dir, "data", name));
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		return o;
	}

	// Fills a component's unset inspector fields with blank objects named after the field, as the
	// start does; the game's own components get theirs filled too.
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (null != f.GetValue(c))
			{
				continue;
			}
			if (typeof(GameObject) == f.FieldType)
			{
				f.SetValue(c, Child(c.transform, f.Name));
			}
			else if (typeof(Transform) == f.FieldType)
			{
				f.SetValue(c, Child(c.transform, f.Name).transform);
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
			{
				Component added = Child(c.transform, f.Name).AddComponent(f.FieldType);
				f.SetValue(c, added);
				if (added is PriceController)
				{
					Child(added.transform, "img_unit").AddComponent<UIButton>();
				}
				if (f.FieldType.Assembly == typeof(MenuManager).Assembly)
				{
					Fill(added);
				}
			}
		}
	}

	static T Spawn<T>(Action<T> setup) where T : Component
	{
		T proto = UnityHost.BuildAsset(() =>
		{
			T c = new GameObject(typeof(T).Name).AddComponent<T>();
			setup(c);
			return c;
		});
		return ((GameObject)UnityEngine.Object.Instantiate(proto.gameObject)).GetComponent<T>();
	}

	static GameObject Template(Action<GameObject> setup)
	{
		return UnityHost.BuildAsset(() =>
		{
			GameObject o = new GameObject("template");
			setup(o);
			return o;
		});
	}

	static void World()
	{
		if (null != _servers)
		{
			return;
		}
		Servers.Settings s = new Servers.Settings();
		s.loginPort = s.gamePort = s.udpPort = s.shopPort = 0;
		s.seed = 1;
		_servers = Servers.StandInServers.Start(s);

		new GameObject("Ralratia").AddComponent<RalratiaManager>();
		new GameObject("Cfg").AddComponent<JDConfig>();
		JDGameData.GetInstallId();
		JDGameData.LoadGameData();
		JDGameData.ResetGameData();
		new GameObject("Strings").AddComponent<TorchStringTable>();
		JDGameData.CreateChar(1, TorchItemDef.CharClass.Assassin, "tester");
		JDGameData.SelectChar(1);
		JDGameData.Settings_Server = 0;

		UIManager ui = new GameObject("UI").AddComponent<UIManager>();
		ui.uiCameras = new EZCameraSettings[] { new EZCameraSettings() };
		ui.uiCameras[0].camera = new GameObject("UICamera").AddComponent<Camera>();
		UnityHost.RegisterResource("Dialog_SimpleModal", () =>
		{
			GameObject o = new GameObject("Dialog_SimpleModal");
			Fill(o.AddComponent<ModalDialogController>());
			return o;
		});

		// the new-item badge on rows of items the shop granted
		UnityHost.RegisterResource("UI_NewAnim", () => new GameObject("UI_NewAnim"));
		Spawn<TorchSpinner>(Fill);
		Spawn<Network>(n => n._assetServerList = new TextAsset { text = DataFile("ServerList.txt") });
		Spawn<IAPManager>(Fill);
		ShopClient shop = Spawn<ShopClient>(c => c._assetShopProductTable = new TextAsset { text = DataFile("ShopProductTable.txt") });
		typeof(ShopClient).GetField("port_", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shop, (ushort)_servers.ShopPort);

		GameObject invenRow = Template(o =>
		{
			o.AddComponent<UIRadioBtn>().height = 100f;
			Fill(o.AddComponent<InvenItemController>());
		});
		GameObject shopRow = Template(o =>
		{
			o.AddComponent<UIListItemContainer>();
			Fill(o.AddComponent<ShopItemController>());
		});
		GameObject menu = Template(o =>
		{
			InvenMenuController c = o.AddComponent<InvenMenuController>();
			c._invenItemPrefab = invenRow;
			c._shopItemPrefab = shopRow;
			Fill(c);
		});
		Spawn<MenuManager>(m =>
		{
			Fill(m);
			m._menus = new MenuManager.MenuContext[3];
			string[] names = { "main", "inven", "shop" };
			for (int i = 0; i < 3; i++)
			{
				m._menus[i] = new MenuManager.MenuContext();
				m._menus[i]._menuName = names[i];
				// Back unloads a menu's prefab, which is then loaded again by name.
				GameObject prefab = 0 == i ? Template(o => { }) : menu;
				m._menus[i]._prefab = prefab;
				m._menus[i]._prefabName = names[i];
				UnityHost.RegisterResource(names[i], () => prefab);
			}
			GameObject notice = Child(m.transform, "UI_NoticeMessage");
			notice.AddComponent<UIButton>();
			Child(notice.transform, "control_text").AddComponent<SpriteText>();
			notice.AddComponent<NoticeMessageController>();
			// Start would build the main menu and the character; the tests open their menu directly.
			m.enabled = false;
		});
		MenuManager.Instance.ChangeMenu("main");
		UnityHost.RunFrames(2);
		// The shop client logs in at the start, long before a player opens the shop: opening it while
		// the connect is under way restarts the connect, which then skips the login.
		Wait(() => null != ShopClient.Instance.GetNotices());
	}

	static void Tap(AutoSpriteControlBase control)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		control.OnInput(ref ptr);
	}

	// Opens the shop and waits for the product list; the row of the product.
	static ShopItemController ShopRow(uint productCode)
	{
		MenuManager.Instance.ChangeMenu("shop");
		for (int i = 0; i < 500; i++)
		{
			UnityHost.RunFrames(1);
			Thread.Sleep(10);
			foreach (ShopItemController row in InvenMenuController.Instance._shopListRoot.GetComponentsInChildren<ShopItemController>())
			{
				if (productCode == ((ProductInfo)row.GetComponent<UIListItemContainer>().Data).productCode)
				{
					return row;
				}
			}
		}
		return null;
	}

	static void Wait(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			UnityHost.RunFrames(1);
			Thread.Sleep(10);
		}
	}

	// Taps the row and answers the confirmation it opens with OK; notices are left open.
	static void Buy(ShopItemController row)
	{
		Tap(row._btnItem);
		foreach (ModalDialogController dialog in UnityEngine.Object.FindObjectsOfType(typeof(ModalDialogController)))
		{
			if (null != dialog._callbackOK)
			{
				dialog.SendMessage("OnBtnOK");
			}
		}
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void InventoryEquipsTheSelectedWeapon()
	{
		World();
		JDSaveData_v1.PerItemInfo weapon = new JDSaveData_v1.PerItemInfo();
		weapon.itemType = 100001;
		weapon.stackCount = 1;
		weapon.minVal = 20;
		weapon.maxVal = 30;
		JDGameData.AddSelCharItem(weapon);
		JDGameData.Level = 5;

		MenuManager.Instance.ChangeMenu("inven");
		UnityHost.RunFrames(2);
		// Equipping changes the parts of the PC the menu shows; a blank one has none to change.
		FieldInfo localPC = typeof(ObjectManager).GetField("_localPC", BindingFlags.NonPublic | BindingFlags.Instance);
		localPC.SetValue(ObjectManager.Instance, new GameObject("pc").transform);

		InvenMenuController menu = InvenMenuController.Instance;
		foreach (InvenItemController row in menu._invenListRoot.GetComponentsInChildren<InvenItemController>())
		{
			if (weapon == row.GetComponent<UIRadioBtn>().Data)
			{
				Tap(row.GetComponent<UIRadioBtn>());
			}
		}
		menu.SendMessage("OnInvenEquipItem");

		Assert.True(weapon.equiped);
		Assert.Same(weapon, JDGameData.GetSelCharEquipedItem(TorchItemDef.ItemCategory.Weapon));
		localPC.SetValue(ObjectManager.Instance, null);
		MenuManager.Instance.MenuBack();
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void InventoryEnchantsTheSelectedWeapon()
	{
		World();
		foreach (string icon in new string[] { "DualSword01_a", "NormalStone" })
		{
			UnityHost.RegisterResource("ItemIcon/" + icon, () => new GameObject(icon));
		}
		JDSaveData_v1.PerItemInfo weapon = new JDSaveData_v1.PerItemInfo();
		weapon.itemType = 100000;
		weapon.stackCount = 1;
		JDGameData.AddSelCharItem(weapon);
		JDSaveData_v1.PerItemInfo stone = new JDSaveData_v1.PerItemInfo();
		stone.itemType = (uint)TorchItemDef.ItemType.NormalStone;
		stone.stackCount = 5;
		JDGameData.AddSelCharItem(stone);
		JDGameData.Gold = 10000;

		MenuManager.Instance.ChangeMenu("inven");
		UnityHost.RunFrames(2);
		InvenMenuController menu = InvenMenuController.Instance;
		foreach (InvenItemController row in menu._invenListRoot.GetComponentsInChildren<InvenItemController>())
		{
			if (weapon == row.GetComponent<UIRadioBtn>().Data)
			{
				Tap(row.GetComponent<UIRadioBtn>());
			}
		}
		// an item at its top level opens no dialog (the prefab holds it hidden)
		menu._enchantItemDialog.gameObject.SetActiveRecursively(false);
		weapon.enchantLevel = TorchItemEnchantTable.GetMaxEnchantLevel((TorchItemDef.ItemType)weapon.itemType);
		menu.SendMessage("OnInvenEnchantItem");
		Assert.False(menu._enchantItemDialog.gameObject.active);
		weapon.enchantLevel = 0;
		menu.SendMessage("OnInvenEnchantItem");
		// the effect plays a sprite sheet before the request goes
		menu._enchantItemDialog._animEnchantEffect.gameObject.AddComponent<MeshRenderer>();
		menu._enchantItemDialog._animEnchantEffect.tilesX = menu._enchantItemDialog._animEnchantEffect.tilesY = 1;
		// the first level always takes
		menu._enchantItemDialog.SendMessage("OnBtnEnchantByGold");
		Wait(() => 1u == weapon.enchantLevel);

		Assert.Equal(1u, weapon.enchantLevel);
		Assert.True(JDGameData.Gold < 10000);
		Assert.True(stone.stackCount < 5);
		MenuManager.Instance.MenuBack();
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void ShopBuysTheGemPackThroughTheStore()
	{
		World();
		uint gem = JDGameData.Gem;
		ShopItemController row = ShopRow(1);
		Assert.NotNull(row);

		Buy(row);
		// The shop server answers that the pack is sold through the store, whose stand-in refuses
		// payment.
		Wait(() => Transaction.State.e_PurchaseFailed == IAPManager.Instance.GetTransactionState());

		Assert.Equal(Transaction.State.e_PurchaseFailed, IAPManager.Instance.GetTransactionState());
		Assert.Equal(gem, JDGameData.Gem);
		MenuManager.Instance.MenuBack();
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void ShopSellsForGemsOnlyWhatThePlayerCanPay()
	{
		World();
		ShopItemController row = ShopRow(3);
		JDGameData.Gem = 2;
		// The high stone costs 3 gems: refused before anything is sent.
		Buy(row);
		Assert.Equal(2u, JDGameData.Gem);
		Assert.Null(JDGameData.GetSelCharItem(TorchItemDef.ItemType.HighStone));
		string notEnough = TorchStringTable.Instance.GetString("not_enough_gem", true);
		UnityEngine.Object notice = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(ModalDialogController)),
			d => notEnough == ((ModalDialogController)d)._textMessage.Text);
		Assert.NotNull(notice);
		((ModalDialogController)notice).SendMessage("OnBtnOK");

		JDGameData.Gem = 5;
		Buy(row);
		Wait(() => null != JDGameData.GetSelCharItem(TorchItemDef.ItemType.HighStone));

		Assert.Equal(2u, JDGameData.Gem);
		Assert.Equal(1u, JDGameData.GetSelCharItem(TorchItemDef.ItemType.HighStone).stackCount);
		MenuManager.Instance.MenuBack();
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void TowerKeysCostGemsOnlyWhenTheShopServerSellsThem()
	{
		World();
		UnityHost.RegisterResource("Dialog_BuyTowerKey", () =>
		{
			GameObject o = new GameObject("Dialog_BuyTowerKey");
			Fill(o.AddComponent<BuyTowerKeyDialog>());
			return o;
		});
		UnlimitedTowerMenuController tower = Spawn<UnlimitedTowerMenuController>(c =>
		{
			Fill(c);
			foreach (FieldInfo f in typeof(UnlimitedTowerMenuController).GetFields())
			{
				if (typeof(SpriteText[]) == f.FieldType)
				{
					f.SetValue(c, Array.ConvertAll(new int[8], i => Child(c.transform, f.Name).AddComponent<SpriteText>()));
				}
			}
		});
		uint gem = JDGameData.Gem;
		JDGameData.CreateChar(2, TorchItemDef.CharClass.Assassin, "climber");
		JDGameData.SelectChar(2);
		try
		{
			Assert.Equal(5u, JDGameData.TowerRestTryCount);

			// No tries left: start offers the key, whose price the player can't pay.
			JDGameData.TowerRestTryCount = 0;
			JDGameData.Gem = JDConfig.TowerKeyPriceGem - 1;
			tower.OnBtnStart();
			((BuyTowerKeyDialog)UnityEngine.Object.FindObjectOfType(typeof(BuyTowerKeyDialog))).SendMessage("OnBtnOK");
			Assert.Equal(JDConfig.TowerKeyPriceGem - 1, JDGameData.Gem);
			string notEnough = TorchStringTable.Instance.GetString("not_enough_gem", true);
			UnityEngine.Object notice = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(ModalDialogController)),
				d => notEnough == ((ModalDialogController)d)._textMessage.Text);
			Assert.NotNull(notice);
			((ModalDialogController)notice).SendMessage("OnBtnOK");
			UnityHost.RunFrames(1);

			JDGameData.Gem = JDConfig.TowerKeyPriceGem + 1;
			tower.OnBtnStart();
			((BuyTowerKeyDialog)UnityEngine.Object.FindObjectOfType(typeof(BuyTowerKeyDialog))).SendMessage("OnBtnOK");
			Assert.Equal(JDConfig.TowerKeyPriceGem + 1, JDGameData.Gem);
			Wait(() => 5u == JDGameData.TowerRestTryCount);
			Assert.Equal(5u, JDGameData.TowerRestTryCount);
			Assert.Equal(1u, JDGameData.Gem);
		}
		finally
		{
			JDGameData.DeleteChar(2);
			JDGameData.SelectChar(1);
			JDGameData.Gem = gem;
			UnityEngine.Object.Destroy(tower.gameObject);
			UnityHost.RunFrames(1);
		}
	}

	[Fact]
	public void OfflinePurchasesStayUntilTheShopServerHasThem()
	{
		World();
		// skills bought with gems, the second after the list request carried the first to the server
		JDGameData.AddOfflinePurchaseRecord_BuySkill(1, 2, true);
		ProductListAns ans = null;
		ShopClient.Instance.SendProductListReq(a => ans = a);
		JDGameData.AddOfflinePurchaseRecord_BuySkill(1, 3, true);
		Wait(() => null != ans);

		PurchaseInfo left = Assert.Single(JDGameData.GetOfflinePurchaseRecords());
		Assert.Equal(3u, left.skill.skillLevel);
		JDGameData.GetOfflinePurchaseRecords().Clear();
	}

	[Fact]
	public void AStorePurchaseLeftUnverifiedIsSentWhenTheShopListArrives()
	{
		World();
		// paid in the store, and the game stopped before the shop server's verdict
		SaveAndPurchaseRuleTests.PaidPurchase("order-9");
		ShopRow(1);
		// the stand-in refuses without a status code: the purchase stays saved for another try
		Wait(() => Transaction.State.e_Begin == IAPManager.Instance.GetTransactionState());
		Assert.Equal(Transaction.State.e_Begin, IAPManager.Instance.GetTransactionState());
		Assert.Equal("order-9", IAPManager.Instance.GetSavedTransaction()._orderId);
		IAPManager.Instance.RemoveSavedTransaction("DAIF_7Gem", "order-9");
		MenuManager.Instance.MenuBack();
		UnityHost.RunFrames(1);
	}

	[Fact]
	public void TheDailyReportGoesOnceOnANewDay()
	{
		World();
		// the save last ran yesterday; the menu scene's Awake checks the day each time it loads
		JDSaveData_v1 save = (JDSaveData_v1)typeof(JDGameData).GetField("_saveData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		save.lastRunDay = (uint)DateTime.Now.AddDays(-1).DayOfYear;
		TorchItemQuestHelper.UpdateItemQuest_DailyPlay((int)JDGameData.LastRunDate);
		TorchItemQuestHelper.UpdateItemQuest_DailyPlay((int)JDGameData.LastRunDate);
		// the server answers in order, so the list's answer comes after any report
		ProductListAns ans = null;
		ShopClient.Instance.SendProductListReq(a => ans = a);
		Wait(() => null != ans);
		Assert.Equal(1, _servers.DailyReports);
	}
}
