// Stands in for the game's shop server: shop login with a chat room and a notice, chat, purchase
// sync, product list and buys, enchant, compose, tower keys and gifts. Purchase verification
// always refuses: a stand-in cannot check a store receipt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using obritia.Shop;

namespace Servers
{
	public class ShopServer : IHandler
	{
		class Account
		{
			public uint purchaseId;
			public HashSet<string> gifts = new HashSet<string>();
			public OpGiftNoti.GiftInfo opGift;
		}

		class Session
		{
			public Conn conn;
			public Account account;
			public uint chatRoom;
		}

		const int ChatRoomSize = 50;
		const uint CpiGiftGem = 10;

		private readonly object _lock = new object();
		private Random _random;
		private Dictionary<uint, ProductInfo> _products = new Dictionary<uint, ProductInfo>();
		private List<ItemInfo> _welcomeGift = new List<ItemInfo>();
		private Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
		private List<Session> _sessions = new List<Session>();
		private uint _nextTrid = 1, _nextGiftId = 1;
		private ulong _nextIid = 1;
		public int dailyReports;

		public ShopServer(Settings s)
		{
			_random = new Random(s.seed);
			PridaRix.CSVTableReader reader = new PridaRix.CSVTableReader(File.ReadAllText(s.productTable));
			Dictionary<uint, string> iap = new Dictionary<uint, string>();
			foreach (List<object> row in reader.GetTable("IAPIDTable"))
			{
				iap[uint.Parse("" + row[0])] = "" + row[1];
			}
			// columns as ShopClient reads them: code, class, disable, BP, gem, gold, -, icon, items "type*count"
			foreach (List<object> row in reader.GetTable("ProductTable"))
			{
				if ("1" == "" + row[2])
				{
					continue;
				}
				ProductInfo product = new ProductInfo();
				product.productCode = uint.Parse("" + row[0]);
				product.classType = uint.Parse("" + row[1]);
				uint price;
				product.bpPrice = uint.TryParse("" + row[3], out price) ? price : 0;
				product.gemPrice = uint.TryParse("" + row[4], out price) ? price : 0;
				product.goldPrice = uint.TryParse("" + row[5], out price) ? price : 0;
				string iapId;
				product.iapId = iap.TryGetValue(product.productCode, out iapId) ? iapId : string.Empty;
				for (int i = 8; i <= 12 && i < row.Count; i++)
				{
					string[] cell = ("" + row[i]).Split('*');
					uint itemType;
					if (uint.TryParse(cell[0], out itemType))
					{
						ItemInfo item = new ItemInfo();
						item.itemType = itemType;
						item.stackCount = 1 < cell.Length ? uint.Parse(cell[1]) : 1;
						product.items.Add(item);
					}
				}
				_products[product.productCode] = product;
				// the first product's first item makes the welcome gift
				if (0 == _welcomeGift.Count && 0 < product.items.Count)
				{
					_welcomeGift.Add(product.items[0]);
				}
			}
		}

		public void OnPacket(Conn c, ushort id, uint room, byte[] payload)
		{
			lock (_lock)
			{
				Session s = c.session as Session;
				if (null == s)
				{
					s = new Session();
					s.conn = c;
					c.session = s;
					_sessions.Add(s);
				}
				Handle(s, (MSG)id, room, payload);
			}
		}

		public void OnClosed(Conn c)
		{
			lock (_lock)
			{
				_sessions.Remove(c.session as Session);
			}
		}

		void Send(Session s, MSG id, object msg)
		{
			s.conn.Send((ushort)id, 0, msg);
		}

		uint Sync(Account a, PurchaseSyncReq sync)
		{
			if (null != sync)
			{
				foreach (PurchaseInfo info in sync.infos)
				{
					a.purchaseId = Math.Max(a.purchaseId, info.purchaseId);
				}
			}
			return a.purchaseId;
		}

		void Handle(Session s, MSG id, uint room, byte[] payload)
		{
			if (MSG.SHOP_LOGIN_REQ == id)
			{
				OnLogin(s, Conn.Read<ShopLoginReq>(payload));
				return;
			}

			Account a = s.account;
			if (null == a)
			{
				return;
			}

			switch (id)
			{
				case MSG.PURCHASE_SYNC_REQ:
				{
					PurchaseSyncAns ans = new PurchaseSyncAns();
					ans.purchaseId = Sync(a, Conn.Read<PurchaseSyncReq>(payload));
					Send(s, MSG.PURCHASE_SYNC_ANS, ans);
					break;
				}
				case MSG.PRODUCT_LIST_REQ:
				{
					ProductListAns ans = new ProductListAns();
					ans.purchaseId = Sync(a, Conn.Read<ProductListReq>(payload).sync);
					Send(s, MSG.PRODUCT_LIST_ANS, ans);
					break;
				}
				case MSG.PRODUCT_BUY_REQ: OnProductBuy(s, Conn.Read<ProductBuyReq>(payload)); break;
				case MSG.DAILY_REPORT_REQ: dailyReports++; break;
				case MSG.ENCHANT_ITEM_REQ: OnEnchant(s, Conn.Read<EnchantItemReq>(payload)); break;
				case MSG.COMPOSE_ITEM_REQ:
				{
					ComposeItemReq req = Conn.Read<ComposeItemReq>(payload);
					ComposeItemAns ans = new ComposeItemAns();
					ans.itemIndex = req.itemIndex;
					ans.itemType = req.itemType;
					ans.useGem = req.useGem;
					TorchItemDef.ItemCompositionData data = TorchItemCompositionTable.GetCompositionData((TorchItemDef.ItemType)req.itemType);
					ans.errorCode = null == data ? ComposeItemAns.Error.E_INVALID_ITEM
						: _random.Next(100) < data._successProb100 ? ComposeItemAns.Error.E_OK : ComposeItemAns.Error.E_FAILED;
					Send(s, MSG.COMPOSE_ITEM_ANS, ans);
					break;
				}
				case MSG.CHAT_REQ:
				{
					if (room != s.chatRoom)
					{
						break;
					}
					// the sender's ChatController has shown a chat line already, not a system line
					bool chat = Conn.Read<ChatReq>(payload).category == ChatReq.Category.e_Chat;
					foreach (Session other in _sessions.Where(x => x.chatRoom == room && (x != s || false == chat)))
					{
						other.conn.Send(Conn.Frame((ushort)MSG.CHAT_REQ, room, payload, 0));
					}
					break;
				}
				case MSG.CHECK_GIFT_REQ:
				{
					CheckGiftReq req = Conn.Read<CheckGiftReq>(payload);
					CheckGiftAns ans = new CheckGiftAns();
					ans.success = false == string.IsNullOrEmpty(req.jsonData) && a.gifts.Add(req.jsonData);
					ans.giftGem = ans.success ? CpiGiftGem : 0;
					Send(s, MSG.CHECK_GIFT_ANS, ans);
					break;
				}
				case MSG.PURCHASE_VERIFICATION_REQ:
				{
					PurchaseVerificationReq req = Conn.Read<PurchaseVerificationReq>(payload);
					PurchaseVerificationAns ans = new PurchaseVerificationAns();
					ans.iapId = req.iapId;
					ans.orderId = req.orderId;
					ans.success = false;
					ans.statusCode = 0;
					Send(s, MSG.PURCHASE_VERIFICATION_ANS, ans);
					break;
				}
				case MSG.BUY_TOWER_KEY_REQ:
				{
					BuyTowerKeyAns ans = new BuyTowerKeyAns();
					// the client checks its gems first; eSuccess is the only answer the protocol declares
					ans.errorCode = BuyTowerKeyAns.Error.eSuccess;
					Send(s, MSG.BUY_TOWER_KEY_ANS, ans);
					break;
				}
				case MSG.OP_RECV_GIFT_REQ:
				{
					OpRecvGiftReq req = Conn.Read<OpRecvGiftReq>(payload);
					OpRecvGiftAns ans = new OpRecvGiftAns();
					ans.success = null != a.opGift && a.opGift.giftId == req.giftId;
					if (ans.success)
					{
						ans.items.AddRange(a.opGift.items);
						a.opGift = null;
					}
					Send(s, MSG.OP_RECV_GIFT_ANS, ans);
					break;
				}
			}
		}

		void OnLogin(Session s, ShopLoginReq req)
		{
			Account a;
			if (false == _accounts.TryGetValue("" + req.udid, out a))
			{
				a = new Account();
				_accounts["" + req.udid] = a;
				if (0 < _welcomeGift.Count)
				{
					a.opGift = new OpGiftNoti.GiftInfo();
					a.opGift.giftId = _nextGiftId++;
					a.opGift.desc = "Welcome gift";
					a.opGift.items.AddRange(_welcomeGift);
				}
			}
			s.account = a;

			// the first chat room with a free seat
			uint chatRoom = 1;
			while (_sessions.Count(x => x.chatRoom == chatRoom) >= ChatRoomSize)
			{
				chatRoom++;
			}
			s.chatRoom = chatRoom;

			ShopLoginAns ans = new ShopLoginAns();
			ans.chatRoomNo = chatRoom;
			ans.notice.Add(string.Format("Welcome, {0}. {1} player(s) in chat room {2}.", req.charName, _sessions.Count(x => x.chatRoom == chatRoom), chatRoom));
			Send(s, MSG.SHOP_LOGIN_ANS, ans);

			// announced at each login until it is received
			if (null != a.opGift)
			{
				OpGiftNoti noti = new OpGiftNoti();
				noti.gifts.Add(a.opGift);
				Send(s, MSG.OP_GIFT_NOTI, noti);
			}
		}

		// The request carries no gold, gem or BP, so the client checks the price; a store product is
		// paid through the store; a random box (a product of several items) gives one of them.
		void OnProductBuy(Session s, ProductBuyReq req)
		{
			ProductBuyAns ans = new ProductBuyAns();
			ProductInfo product;
			if (false == _products.TryGetValue(req.productCode, out product))
			{
				ans.errorCode = ProductBuyAns.Error.E_INVALID_CODE;
			}
			else if (0 != product.classType && req.classType != product.classType)
			{
				ans.errorCode = ProductBuyAns.Error.E_INVALID_CLASS;
			}
			else if (0 < product.iapId.Length)
			{
				ans.errorCode = ProductBuyAns.Error.CartridgeStoreKit;
				ans.trid = _nextTrid++;
			}
			else
			{
				ans.errorCode = ProductBuyAns.Error.E_OK;
				if (1 < product.items.Count)
				{
					ans.items.Add(product.items[_random.Next(product.items.Count)]);
				}
				else
				{
					ans.items.AddRange(product.items);
				}
			}
			Send(s, MSG.PRODUCT_BUY_ANS, ans);
		}

		// chance and maximum level from TorchItemEnchantTable, a gem enchant certain, and the new values
		// as EnchantItemDialog previews them
		void OnEnchant(Session s, EnchantItemReq req)
		{
			EnchantItemAns ans = new EnchantItemAns();
			ans.itemIndex = req.itemIndex;
			ans.itemType = req.itemType;
			ans.useGem = req.useGem;
			ans.enchantLevel = req.enchantLevel + 1;
			ans.minVal = req.minVal;
			ans.maxVal = req.maxVal;
			ans.iid = req.iid;
			TorchItemDef.ItemType type = (TorchItemDef.ItemType)req.itemType;
			TorchItemDef.ItemData item = PridaRix.JDItemTable.GetItemData(type);
			TorchItemDef.ItemEnchantData data = TorchItemEnchantTable.GetEnchantData(type, ans.enchantLevel);
			if (null == item || 0 == TorchItemEnchantTable.GetMaxEnchantLevel(type))
			{
				ans.errorCode = EnchantItemAns.Error.E_INVALID_ITEM;
				ans.enchantLevel = req.enchantLevel;
			}
			else if (null == data)
			{
				ans.errorCode = EnchantItemAns.Error.E_MAX_LEVEL;
				ans.enchantLevel = req.enchantLevel;
			}
			else if (req.useGem || _random.Next(100) < data._successProb100)
			{
				ans.errorCode = EnchantItemAns.Error.E_OK;
				float before = 0;
				for (uint i = 1; i <= req.enchantLevel; i++)
				{
					before += TorchItemEnchantTable.GetEnchantData(type, i)._minVal;
				}
				float perPoint = item.category == TorchItemDef.ItemCategory.Cloth_Hair || item.category == TorchItemDef.ItemCategory.Cloth_Body ? 0.8f
					: item.category == TorchItemDef.ItemCategory.Cloth_Gloves || item.category == TorchItemDef.ItemCategory.Cloth_Boots ? 0.6f : 1f;
				float scale = (100f + perPoint * (before + data._minVal)) / (100f + perPoint * before);
				ans.minVal = Math.Max(req.minVal + 1, (uint)(req.minVal * scale + 0.5f));
				ans.maxVal = Math.Max(req.maxVal + 1, (uint)(req.maxVal * scale + 0.5f));
				if (0 == ans.iid)
				{
					ans.iid = _nextIid++;
				}
			}
			else
			{
				ans.errorCode = EnchantItemAns.Error.E_FAILED;
			}
			Send(s, MSG.ENCHANT_ITEM_ANS, ans);
		}
	}
}
