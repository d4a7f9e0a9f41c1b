/*
 * Runs the client side of the shop server link as a singleton that survives scene loads. On Start
 * it loads the product catalogue from a CSV asset and registers one handler per answer message id.
 * When server info is available, it connects and keeps reconnecting. After a connect,
 * Process_Connect sends login, then pending offline purchase records, then a product list request
 * if a caller waits. Each Send method serializes its request into one shared stream, sends it at
 * once and stores the caller's callback; Update drains received packets each frame and the
 * dispatcher routes them to the OnMessage handlers, which invoke those callbacks.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ShopClient : MonoBehaviour
{
    /// <summary>
    /// Column indices of the IAPIDTable sheet; only the key and iOS columns are read, by
    /// loadIAPIdList.
    /// </summary>
    private enum IAPTableRow
    {
        e_iapKey = 0,
        e_iapIOS,
        e_iapGoogle,
        e_iapSKT,
        e_iapTencent,
    }

    /// <summary>
    /// Column indices of the ProductTable sheet in table order; e_Item1 through e_Item5 must stay
    /// consecutive because initProducts loops over that index range.
    /// </summary>
    private enum ProductTableRow
    {
        e_Code = 0,
        e_ClassType,
        e_Disable,
        e_PriceBP,
        e_PriceGem,
        e_PriceGold,
        e_IAP_ID,
        e_IconName,
        e_Item1,
        e_Item2,
        e_Item3,
        e_Item4,
        e_Item5,
        e_DescKo,
        e_DescEn,
        e_DescJp,
        e_DescCs,
        e_DescCt,
        e_ForceServer,
        e_PriceDollar
    }

    public TextAsset _assetShopProductTable;
    /// <summary>
    /// Catalogue built by initProducts from enabled rows only; GetCashProduct and
    /// SendPurchaseVerification search it linearly.
    /// </summary>
    public List<obritia.Shop.ProductInfo> _products = new List<obritia.Shop.ProductInfo>();

    /// <summary>
    /// True while a connect attempt is pending; Update skips its retry while set, and Disconnect
    /// uses it to decide whether to wake the waiting coroutine.
    /// </summary>
    private bool isConnecting_ = false;

    //----------------------------------------------------
    // callback functions
    //----------------------------------------------------
    public delegate void OnProductListAns(obritia.Shop.ProductListAns ans);
    public delegate void OnProductBuyAns(obritia.Shop.ProductBuyAns ans); 
    public delegate void OnEnchantItemAns(obritia.Shop.EnchantItemAns ans);
    public delegate void OnBuyTowerKeyAns(obritia.Shop.BuyTowerKeyAns ans);
    public delegate void OnComposeItemAns(obritia.Shop.ComposeItemAns ans);

    /// <summary>
    /// The product list callback is one-shot: it is cleared after an answer or after a failed
    /// connect, while the other callbacks stay until replaced.
    /// </summary>
    private OnProductListAns productListCallback_ = null;
    private OnProductBuyAns productBuyCallback_ = null;
    private OnEnchantItemAns enchantItemCallback_ = null;
    private OnBuyTowerKeyAns _buyTowerKeyAns = null;
    private OnComposeItemAns composeItemCallback_ = null;

    //----------------------------------------------------
    // Server Info
    //----------------------------------------------------
    private Network.ServerInfo _serverInfo;

    //----------------------------------------------------
    // Chatting info
    //----------------------------------------------------
    private uint _chatRoomId = 0u;  
    /// <summary>
    /// Keeps the low three decimal digits of the room id, e.g. id 12345 gives 345.
    /// </summary>
    public uint ChatRoomNo { get { return _chatRoomId % 1000u; } }

    //----------------------------------------------------
    // reconnect info
    //----------------------------------------------------
    private bool _retainConnection = false;

    //----------------------------------------------------
    // notice
    //----------------------------------------------------
    private List<string> _notices = null;

    //----------------------------------------------------
    // login info
    //----------------------------------------------------
    private bool _logined = false;
    /// <summary>
    /// Set when a daily report is requested before login; OnMessage_ShopLoginAns sends the report
    /// once the login answer arrives.
    /// </summary>
    private bool _needSendDailyReport = false;

    //----------------------------------------------------
    // OpGift
    //----------------------------------------------------
    private OnOpRecvGiftAns _opRecvGiftAnsCallback = null;
    public delegate void OnOpRecvGiftAns(obritia.Shop.OpRecvGiftAns ans);

    //----------------------------------------------------
    // net
    //----------------------------------------------------
    private SEPNetClient sock = new SEPNetClient();

    private byte[] recvBuffer = new byte[1024];
    
    /// <summary>
    /// Signalled by OnConnected or by Disconnect; Process_Connect polls it without blocking, and
    /// being auto-reset it clears itself on the poll that sees it set.
    /// </summary>
    private System.Threading.AutoResetEvent asyncConnectEvent_ = new System.Threading.AutoResetEvent(false);

    private NetDispatcher dispatcher_ = new NetDispatcher();

    private MessageSerializer serializer_ = new MessageSerializer();
    /// <summary>
    /// Single send buffer reused by every request; Serialize rewinds it and senders pass only the
    /// first Position bytes, so leftover bytes from a longer earlier message are not sent.
    /// </summary>
    private MemoryStream sendStream_ = new MemoryStream();

    private String ip_ = "192.168.0.1";
    private ushort port_ = 9995;

    /// <summary>
    /// Seconds accumulated by Update; a reconnect is considered only once this passes 2 seconds
    /// while the socket is disconnected.
    /// </summary>
    private float retryConnectElpased = 0f;

    //-----------------------------------------------------------
    //
    // singleton member functions
    //
    //-----------------------------------------------------------
    static ShopClient _instance = null;
    /// <summary>
    /// Returns the instance set in Awake, falling back to a scene search when read before Awake has
    /// run; yields null if no ShopClient exists.
    /// </summary>
    public static ShopClient Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ShopClient)) as ShopClient;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns the same socket that every request here is sent through.
    /// </summary>
    public SEPNetClient GetSocket()
    {
        return sock;
    }

    
    /// <summary>
    /// Rewinds the shared stream and writes req from offset 0, so the caller must send before
    /// another Serialize call overwrites it. Every sender casts Position to ushort, so a payload
    /// must stay within 65535 bytes.
    /// </summary>
    void Serialize(object req)
    {
        sendStream_.Position = 0;
        serializer_.Serialize(sendStream_, req);
    }


    /// <summary>
    /// Returns null both when the serializer yields nothing and, through the as cast, when the
    /// result is not a T.
    /// </summary>
    T Deserialize<T>(MemoryStream s) where T : class
    {
        object o = serializer_.Deserialize(s, null, typeof(T) );
        if (o == null)
            return null;
        return o as T;
    }
    
    //-----------------------------------------------------------
    //
    // MonoBehaviour member functions
    //
    //-----------------------------------------------------------
    void Awake()
    {
        // Make this the singleton and keep it alive across scene loads, so the connection and
        // catalogue persist.
        _instance = this;
        DontDestroyOnLoad(transform.gameObject);
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Builds a map from product code to the iOS in-app purchase id. Dictionary.Add throws on a
    /// repeated code, so each key may appear only once, and a key cell that is not a number makes
    /// uint.Parse throw.
    /// </summary>
    private Dictionary<uint, string> loadIAPIdList(PridaRix.CSVTableReader reader)
    {
        Dictionary<uint, string> dicIAPID = new Dictionary<uint, string>();
        List<List<object>> iapDataTable = reader.GetTable("IAPIDTable");
        foreach(List<object> row in iapDataTable)
        {
            // Concatenating with an empty string turns the cell object, even null, into text
            // before parsing.
            uint productId = uint.Parse("" + row[(int)IAPTableRow.e_iapKey]);
            String iapId = "" + row[(int)IAPTableRow.e_iapIOS];
            dicIAPID.Add(productId, iapId);
        }

        return dicIAPID;
    }

    /// <summary>
    /// Builds _products from the ProductTable sheet, links rows to IAP ids and registers those ids
    /// with IAPManager, then starts the inventory query. IAPManager is initialised before any id is
    /// added, and the inventory is queried only after it reports ready.
    /// </summary>
    private void initProducts()
    {
        IAPManager.Instance.Init();

        PridaRix.CSVTableReader reader = new PridaRix.CSVTableReader(_assetShopProductTable.text);

        List<List<object>> productDataTable = reader.GetTable("ProductTable");
        Dictionary<uint, string> dicIAPID = loadIAPIdList(reader);
        foreach (List<object> row in productDataTable)
        {
            // The disable column must hold an integer in every row; an empty cell becomes an empty
            // string and int.Parse throws.
            int disableProduct = int.Parse("" + row[(int)ProductTableRow.e_Disable]);
            if (disableProduct == 1) continue; // disable 된 아이템은 실제 구현하지 않기로 했었음...

            obritia.Shop.ProductInfo product = new obritia.Shop.ProductInfo();

            product.productCode = uint.Parse("" + row[(int)ProductTableRow.e_Code]);
            product.classType = uint.Parse("" + row[(int)ProductTableRow.e_ClassType]);
            uint price = 0u;
            // A price cell that does not parse leaves that price field at its default instead of
            // overwriting it.
            if (uint.TryParse("" + row[(int)ProductTableRow.e_PriceBP], out price))
            {
                product.bpPrice = price;
            }
            if (uint.TryParse("" + row[(int)ProductTableRow.e_PriceGem], out price))
            {
                product.gemPrice = price;
            }
            if (uint.TryParse("" + row[(int)ProductTableRow.e_PriceGold], out price))
            {
                product.goldPrice = price;
            }
            // Products with an IAP id are cash products; the rest get an empty id, which
            // GetCashProduct and the dollar price step test by length.
            if (dicIAPID.ContainsKey(product.productCode))
            {
                product.iapId = dicIAPID[product.productCode];

                IAPManager.Instance.AddProductId(product.iapId);
            }
            else
            {
                product.iapId = string.Empty;
            }

            product.iconName = "" + (row[(int)ProductTableRow.e_IconName]);
            // Each item cell reads type*count, e.g. 1005*3 gives itemType 1005 and stackCount 3,
            // while 1005 alone gives a stack of 1; empty cells and cells whose type is not a
            // number are skipped.
            for (int i = (int)ProductTableRow.e_Item1; i <= (int)ProductTableRow.e_Item5; i++)
            {
                if (row[i] == null)
                {
                    continue;
                }
                string text = "" + row[i];
                if (text.Length == 0)
                {
                    continue;
                }
                string[] temp = text.Split('*');

                obritia.Shop.ItemInfo info = new obritia.Shop.ItemInfo();
                uint itemType = 0u;
                if (false == uint.TryParse(temp[0], out itemType))
                {
                    continue;
                }
                info.itemType = itemType;
                if (temp.Length == 1)
                {
                    info.stackCount = 1;
                }
                else
                {
                    // The count after the star is parsed strictly, so a non-numeric count throws.
                    info.stackCount = uint.Parse(temp[1]);
                }
                product.items.Add(info);
            }


            string desc = string.Empty;
            // Picks the description column for the current language; any other language leaves
            // desc empty, and the product name then becomes an empty string.
            switch (TorchStringTable.GetLangId())
            {
                case TorchStringTable.LangID.e_Korean:
                    desc = "" + row[(int)ProductTableRow.e_DescKo];
                    break;
                case TorchStringTable.LangID.e_English:
                    desc = "" + row[(int)ProductTableRow.e_DescEn];
                    break;
                case TorchStringTable.LangID.e_Japanese:
                    desc = "" + row[(int)ProductTableRow.e_DescJp];
                    break;
                case TorchStringTable.LangID.e_Chinese_Simplified:
                    desc = "" + row[(int)ProductTableRow.e_DescCs];
                    break;
                case TorchStringTable.LangID.e_Chinese_Traditional:
                    desc = "" + row[(int)ProductTableRow.e_DescCt];
                    break;
            }
            // The table stores a literal backslash followed by n; after converting it, the first
            // line becomes the name and the second the description, e.g. Sword, the pair, then
            // Sharp blade gives name Sword and desc Sharp blade. Lines past the second are
            // dropped.
            desc = desc.Replace("\\n", "\n");
            string[] nameDesc = desc.Split('\n');
            product.name = nameDesc[0];
            if (nameDesc.Length > 1)
            {
                product.desc = nameDesc[1];
            }
            int forceServer = 0;
            // Any nonzero integer sets forceServer; an empty or non-numeric cell parses as 0 and
            // leaves it false.
            int.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_ForceServer]), out forceServer);
            product.forceServer = forceServer == 0 ? false : true;

            int dollarPrice = 0;
            // The dollar price is read only for cash products; others keep 0.
            if (product.iapId.Length > 0)
            {
                int.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_PriceDollar]), out dollarPrice);
            }
            product.dollarPrice = (uint)dollarPrice;

            _products.Add(product);
        }

        // Started by name once the whole catalogue and all IAP ids are registered.
        StartCoroutine("Process_QueryInventory");
    }

    /// <summary>
    /// Polls every 0.1 seconds until IAPManager reports it is initialised, then asks it once to
    /// query the store inventory.
    /// </summary>
    private IEnumerator Process_QueryInventory()
    {
        while (!IAPManager.Instance.IsInited())
        {
            yield return new WaitForSeconds(0.1f);
        }

        IAPManager.Instance.QueryInventory();    
    }

    /// <summary>
    /// Returns the first cash product whose IAP id equals productId, or null; products with an
    /// empty id never match, even for an empty productId.
    /// </summary>
    public obritia.Shop.ProductInfo GetCashProduct(string productId) 
    {
        foreach(obritia.Shop.ProductInfo product in _products) 
        {
            if (product.iapId.Length>0 && product.iapId == productId)
            {
                return product;
            }
        }
        return null;
    }

    /// <summary>
    /// Starts a non-blocking connect whose completion arrives through OnConnected. isConnecting_ is
    /// set only when the socket accepts the attempt; otherwise the error is logged and false is
    /// returned.
    /// </summary>
    private bool AsyncConnect()
    {
        TorchLogger.Log(string.Format("AsyncConnect to {0}:{1}", ip_, port_));
        if (false == sock.AsyncConnect(ip_, port_
                            , new SEPNetClient.OnConnected(OnConnected)
                            , new SEPNetClient.OnClosed(OnClosed)))
        {
            TorchLogger.LogError(string.Format("Fail to connect shop server: {0}", sock.GetErrorMessage()));
            return false;
        }
        isConnecting_ = true;
        return true;
    }

    /// <summary>
    /// Closes the socket; if a connect is pending, it signals the event so Process_Connect stops
    /// waiting, sees no connection and passes null to any waiting product list callback.
    /// </summary>
    public void Disconnect()
    {
        TorchLogger.Log("Close socket to shop server");
        sock.Close();
        if (isConnecting_)
        {
            asyncConnectEvent_.Set();
            isConnecting_ = false;
        }
    }

    /// <summary>
    /// Loads the catalogue first, then fills the handler table keyed by message id, which Update
    /// uses for every received packet. Without server info no connection is attempted and automatic
    /// retry stays off.
    /// </summary>
    void Start()
    {
        initProducts();

        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.SHOP_LOGIN_ANS, OnMessage_ShopLoginAns);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.PRODUCT_BUY_ANS, OnMessage_ProductBuyAns);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.PRODUCT_LIST_ANS, OnMessage_ProductListAns);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.PURCHASE_SYNC_ANS, OnMessage_PurchaseSyncAns);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.ENCHANT_ITEM_ANS, OnMessage_EnchantItemAns);
		dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.COMPOSE_ITEM_ANS, OnMessage_ComposeItemAns);
        // The server pushes chat lines with the same message id used for sending them.
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.CHAT_REQ, OnMessage_ChatReq);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.CHECK_GIFT_ANS, OnMessage_CheckGiftAns);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.PURCHASE_VERIFICATION_ANS, OnMessage_PurchaseVerificationAns);       
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.BUY_TOWER_KEY_ANS, OnMessage_BuyTowerKeyAns);
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.OP_GIFT_NOTI, OnMessage_OpGiftNoti);        
        dispatcher_.AddPacketHandler((int)obritia.Shop.MSG.OP_RECV_GIFT_ANS, OnMessage_OpRecvGiftAns);
        
        // for debug
        PridaRix.JDGameData.GetInstallId();


        // Server info from Network supplies the IP; only then is reconnection enabled and the
        // first connect started.
        _serverInfo = Network.Instance.GetServerInfo();
        if (null != _serverInfo)
        {
            ip_ = _serverInfo._serverIp;

            _retainConnection = true;
            StartCoroutine("Process_Connect");
        }
    }

    /// <summary>
    /// Connects if needed and runs the post-connect sequence, holding isConnecting_ true for the
    /// whole run. When already connected, it sends only the product list, and only if a callback
    /// waits. Otherwise it waits frame by frame for the connect event, then sends login, offline
    /// purchase records and the product list, in that order. On failure the waiting list callback
    /// receives null and is cleared.
    /// </summary>
    IEnumerator Process_Connect()
    {
        isConnecting_ = true;
        if (sock.IsConnected())
        {
            isConnecting_ = false;
            if (null != productListCallback_)
            {
                SendProductListReq();
            }
            yield break;
        }

        if (AsyncConnect())
        {
            // WaitOne(0) never blocks the main thread; the loop yields one frame per check until
            // OnConnected or Disconnect signals.
            while (false == asyncConnectEvent_.WaitOne(0))
            {
                yield return null;
            }
       
            // OnConnected signals on every outcome, so the connection state is checked here to
            // tell success from failure.
            if (sock.IsConnected() )
            {
                TorchLogger.Log(string.Format("ShopClient: connect OK. {0}:{1}", ip_, port_));
                SendLoginReq();
                SendOfflineRecords();
                if (null != productListCallback_)
                {
                    // 콜백이 있으면 상점 리스트 보내고 싱크 보내고 한다.
                    SendProductListReq();
                }
            }
            else
            {
                TorchLogger.LogError(string.Format("ShopClient: connect failed. {0}:{1}", ip_, port_));
                if (null != productListCallback_)
                {
                    if (null != productListCallback_) // 연결 실패해도 보상이 나갈수 있도록 Ans값 전달해주기..
                        productListCallback_(null);
                        productListCallback_ = null;
                }
            }
        }
        // Cleared after every attempt, including when AsyncConnect refused to start, so Update may
        // retry later.
        isConnecting_ = false;
    }

    public List<string> GetNotices()
    {
        return _notices;
    }

    /// <summary>
    /// Builds the login request from the selected character, or from zeros and an empty name when
    /// none is selected, plus device and account identifiers. Its answer sets the chat room id and
    /// the login flag that SendChatReq and SendDailyReportReq depend on.
    /// </summary>
    public bool SendLoginReq()
    {
        obritia.Shop.ShopLoginReq req = new obritia.Shop.ShopLoginReq();
        req.udid = PridaRix.JDGameData.GetUUID();
        req.lang = (obritia.Shop.Lang)TorchStringTable.GetLangId();

        obritia.Game.JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
        if (null != charData)
        {
            req.charNo = charData.charNo;
            req.charName = charData.name;
            req.classType = charData.classType;
        }
        else
        {
            req.charNo = 0;
            req.charName = string.Empty;
            req.classType = 0;
        }
        req.logined = true;

        // cpi 용                  
        req.id = RalratiaManager.Instance.GetUUID();                                                                         // 게임빌 고유 식별 ID
        req.platform = 1;                                                                                                   // 플랫폼 유형 IOS = 0  Android = 1
        req.appVersion = "1.0.1";                                                                                           // 접속 버전             
        req.phoneModel = SystemInfo.deviceModel;                                                                      // 단말기모델                   
        req.phoneNumber = RalratiaManager.Instance.GetPhoneNumber();                                                      // 전화번호                   
        req.deviceId = RalratiaManager.Instance.GetUDID();                                                                          // 광고식별자                  

        Serialize(req);
        return sock.SendPacket((ushort)obritia.Shop.MSG.SHOP_LOGIN_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }

    /// <summary>
    /// Packs the current gem count and every locally stored offline purchase record; the records
    /// are added to the request without being removed from local storage, where they stay until
    /// purchaseSync drops them on a server answer.
    /// </summary>
    private obritia.Shop.PurchaseSyncReq createPurchaseSyncReq()
    {
        obritia.Shop.PurchaseSyncReq req = new obritia.Shop.PurchaseSyncReq();
        req.udid = PridaRix.JDGameData.GetUUID();
        req.nowGem = PridaRix.JDGameData.Gem;
        List<obritia.Shop.PurchaseInfo> offlineRecords = PridaRix.JDGameData.GetOfflinePurchaseRecords();
        foreach (obritia.Shop.PurchaseInfo force in offlineRecords)
        {
            req.infos.Add(force);
        }
        return req;
    }

    /// <summary>
    /// Returns true without sending when no records are pending, so an empty sync counts as
    /// success.
    /// </summary>
    private bool SendOfflineRecords()
    {
        obritia.Shop.PurchaseSyncReq req = createPurchaseSyncReq();
        TorchLogger.Log(string.Format("[DEBUG] SendOfflineRecords - count {0}", req.infos.Count));
        if (req.infos.Count == 0)
        {
            return true;
        }
        Serialize(req);
        bool retVal = sock.SendPacket((ushort)obritia.Shop.MSG.PURCHASE_SYNC_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
        TorchLogger.Log(string.Format("[DEBUG] SendOfflineRecords - send {0}", retVal ? "OK" : "failed!!"));
        return retVal;
    }

    /// <summary>
    /// Embeds the purchase sync in the list request, so one answer both delivers the list and
    /// confirms records through its purchaseId.
    /// </summary>
    private bool SendProductListReq()
    {
        obritia.Shop.ProductListReq req = new obritia.Shop.ProductListReq();
        req.classType = PridaRix.JDGameData.GetSelCharClassType();
        req.lang = (obritia.Shop.Lang)TorchStringTable.GetLangId();
        req.sync = createPurchaseSyncReq();        
        Serialize(req);
        bool retVal = sock.SendPacket((ushort)obritia.Shop.MSG.PRODUCT_LIST_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
        TorchLogger.Log(string.Format("[DEBUG] SendProductListReq - send {0}", retVal ? "OK" : "failed!!"));
        return retVal;
    }

    /// <summary>
    /// Stores the one-shot callback and restarts Process_Connect, which sends the request at once
    /// if connected or after login otherwise. It always returns true, and the callback receives
    /// null if connecting fails. StopCoroutine by name stops only coroutines started by that name,
    /// and Process_Connect is started by name at every call site here.
    /// </summary>
    public bool SendProductListReq(OnProductListAns callback)
    {
        productListCallback_ = callback;

        StopCoroutine("Process_Connect");
        StartCoroutine("Process_Connect");

        return true;
    }

    /// <summary>
    /// Restarts Process_Connect, whose fresh-connection branch is the only one that sends records,
    /// so nothing is sent when the socket is already connected and no list callback waits.
    /// </summary>
    public void SendOfflineRecordsSync()
    {
        StopCoroutine("Process_Connect");
        StartCoroutine("Process_Connect");
    }

    /// <summary>
    /// The callback is stored before the connection check, so it stays registered even when false
    /// is returned. A character must be selected, because its data is read twice without a null
    /// check.
    /// </summary>
    public bool SendEnchantReq(OnEnchantItemAns callback,
                                obritia.Game.JDSaveData_v1.PerItemInfo itemInfo, uint itemIndex,
                                bool useGem)
    {
        enchantItemCallback_ = callback;

        if (false == sock.IsConnected())
        {
            TorchLogger.LogError("[Error] shop server not connected...");
            return false;
        }

        obritia.Shop.EnchantItemReq req = new obritia.Shop.EnchantItemReq();
        req.iid = itemInfo.iid;
        req.charNo = PridaRix.JDGameData.GetSelectedCharData().charNo;
        req.charName = PridaRix.JDGameData.GetSelectedCharData().name;
        // The timestamp uses UTC in year/month/day hour:minute:second form.
        req.localDateTime = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
        req.classType = PridaRix.JDGameData.GetSelCharClassType();
        req.itemIndex = itemIndex;
        req.itemType = itemInfo.itemType;
        req.enchantLevel = itemInfo.enchantLevel;
        req.udid = PridaRix.JDGameData.GetUUID();
        req.useGem = useGem;		
		req.minVal = itemInfo.minVal;
        req.maxVal = itemInfo.maxVal;

        Serialize(req);

        return sock.SendPacket((ushort)obritia.Shop.MSG.ENCHANT_ITEM_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }
	
	/// <summary>
	/// Follows the same order as SendEnchantReq: it stores the callback, checks the connection,
	/// then sends the selected character, item slot and type.
	/// </summary>
	public bool SendComposeItemReq(OnComposeItemAns callback,
                                obritia.Game.JDSaveData_v1.PerItemInfo itemInfo, uint itemIndex,
                                bool useGem)
    {
        composeItemCallback_ = callback;

        if (false == sock.IsConnected())
        {
            TorchLogger.LogError("[Error] shop server not connected...");
            return false;
        }

        obritia.Shop.ComposeItemReq req = new obritia.Shop.ComposeItemReq();
       
        req.charNo = PridaRix.JDGameData.GetSelectedCharData().charNo;
        req.itemIndex = itemIndex;
        req.itemType = itemInfo.itemType;        
        req.udid = PridaRix.JDGameData.GetUUID();
        req.useGem = useGem;

        Serialize(req);

        return sock.SendPacket((ushort)obritia.Shop.MSG.COMPOSE_ITEM_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }


    /// <summary>
    /// There is no connection check here; the SendPacket result alone reports whether the request
    /// went out.
    /// </summary>
    public bool SendLogReq(uint logCode) 
    {

        obritia.Shop.LogReq req = new obritia.Shop.LogReq();
        req.logCode = logCode;

        Serialize(req);

        return sock.SendPacket((ushort)obritia.Shop.MSG.LOG_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);

    }

    /// <summary>
    /// isSell chooses E_SELL, otherwise E_BREAK; like SendLogReq, it relies on the SendPacket
    /// result instead of checking the connection first.
    /// </summary>
    public bool SendRemoveItemReq(ulong iid, bool isSell)
    {
        obritia.Shop.RemoveItemReq req = new obritia.Shop.RemoveItemReq();
        req.udid = PridaRix.JDGameData.GetUUID();
        req.iid = iid;
        req.type = isSell ? obritia.Shop.RemoveItemReq.Type.E_SELL : obritia.Shop.RemoveItemReq.Type.E_BREAK;

        Serialize(req);

        return sock.SendPacket((ushort)obritia.Shop.MSG.REMOVE_ITEM_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }

    /// <summary>
    /// Before login the report is only flagged and true is returned; OnMessage_ShopLoginAns sends
    /// it when the login answer arrives.
    /// </summary>
    public bool SendDailyReportReq()
    {
        if (false == _logined)
        {
            _needSendDailyReport = true;
            return true;
        }

        return sendDailyReportReq();
    }

    /// <summary>
    /// Reports currencies plus, for each character slot 1 to 3 that holds data, level, class,
    /// stage, statistics, tower level and equipped gear. Only items found in the item table that
    /// are both equipable and equipped are listed. A successful send clears the pending flag and
    /// resets local statistics; on failure both are left as they were.
    /// </summary>
    bool sendDailyReportReq()
    {
        obritia.Shop.DailyReportReq req = new obritia.Shop.DailyReportReq();
        req.gold = PridaRix.JDGameData.Gold;
        req.gem = PridaRix.JDGameData.Gem;
        req.bp = PridaRix.JDGameData.BP;

        for (uint i = 1; i <= 3; ++i)
        {
            obritia.Game.JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetCharData(i);
            if (null == charData) { continue; }
            
            obritia.Shop.DailyReportReq.CharInfo info = new obritia.Shop.DailyReportReq.CharInfo();
            info.level = charData.level;
            info.classType = charData.classType;
            info.curStage = charData.curStageNo;
            info.statistics = charData.statistics;
            // A character without statistics gets an empty object, so the request never carries a
            // null here.
            if (null == info.statistics) 
            {
                info.statistics = new obritia.Shop.Statistics();
            }
            // Divides the best score by 1000, e.g. a score of 25000 gives 25.
            info.towerMaxLevel = charData.towerBestScore / 1000;
            info.invenSlotSize = charData.invenSize;

            foreach (obritia.Game.JDSaveData_v1.PerItemInfo itemInfo in charData.items)
            {
                TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
                if (null != itemData)
                {
                    if (false == itemData.IsEquipable()) { continue; }
                    if (false == itemInfo.equiped) { continue; }
                    obritia.Shop.DailyReportReq.EquipedItemInfo einfo = new obritia.Shop.DailyReportReq.EquipedItemInfo();
                    einfo.itemType = itemInfo.itemType;
                    einfo.enchantLevel = itemInfo.enchantLevel;
                    // Weapons report the midpoint of min and max, e.g. 10 and 20 give 15; clothing
                    // reports its min value; other equipment reports 0.
                    if (itemData.IsWeapon())
                    {
                        einfo.avgStat = (itemInfo.minVal + itemInfo.maxVal) / 2;
                    }
                    else if (itemData.IsCloth())
                    {
                        einfo.avgStat = itemInfo.minVal;
                    }
                    else
                    {
                        einfo.avgStat = 0;                            
                    }

                    info.equipedItems.Add(einfo);
                }
            }
            req.chars.Add(info);
        }

        Serialize(req);
        var state = sendStream_.Length;
        if (sock.SendPacket((ushort)obritia.Shop.MSG.DAILY_REPORT_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position))
        {
            _needSendDailyReport = false;
            PridaRix.JDGameData.ClearStatistics();
            TorchLogger.Log("[DEBUG] send daily report OK - blob size = " + state);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The callback is stored before sending and stays set whether or not the send succeeds.
    /// </summary>
    public bool SendRecvOpGiftReq(uint giftId, OnOpRecvGiftAns callback)
    {
        _opRecvGiftAnsCallback = callback;

        obritia.Shop.OpRecvGiftReq req = new obritia.Shop.OpRecvGiftReq();
        req.giftId = giftId;

        Serialize(req);
        if (sock.SendPacket((ushort)obritia.Shop.MSG.OP_RECV_GIFT_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position))
        {
            TorchLogger.Log("[DEBUG] send OpRecvGiftReq OK - giftId = " + giftId);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records the chat room id and notices, marks the session logged in, and sends any daily
    /// report requested before login.
    /// </summary>
    void OnMessage_ShopLoginAns(MemoryStream s)
    {
        obritia.Shop.ShopLoginAns ans = Deserialize<obritia.Shop.ShopLoginAns>(s);
        TorchLogger.Log("recv ShopLoginAns");
        _chatRoomId = ans.chatRoomNo;       
        _notices = ans.notice;
        _logined = true;

        if (_needSendDailyReport)
        {
            sendDailyReportReq();
        }
    }

    void OnMessage_ProductBuyAns(MemoryStream s)
    {
        obritia.Shop.ProductBuyAns ans = Deserialize<obritia.Shop.ProductBuyAns>(s);
        TorchLogger.Log("recv ProductBuyAns");
        if (null != productBuyCallback_)
            productBuyCallback_(ans);
    }

    /// <summary>
    /// Prunes confirmed offline records before handing the answer to the one-shot callback, which
    /// is then cleared so a later answer is not delivered to it.
    /// </summary>
    void OnMessage_ProductListAns(MemoryStream s)
    {
        obritia.Shop.ProductListAns ans = Deserialize<obritia.Shop.ProductListAns>(s);
        TorchLogger.Log("recv ProductListAns");
        purchaseSync(ans.purchaseId);
        if (null != productListCallback_)
        {
            productListCallback_(ans);
            productListCallback_ = null;
        }
    }

    /// <summary>
    /// Drops each stored offline record whose purchaseId is at most the server's, e.g. records 3, 4
    /// and 5 with purchaseId 4 leave only 5. Iterating a snapshot array lets records be removed
    /// from the live list without breaking the loop; Flush runs even when nothing was removed.
    /// </summary>
    private void purchaseSync(uint purchaseId)
    {
        obritia.Shop.PurchaseInfo[] offlineRecords = PridaRix.JDGameData.GetOfflinePurchaseRecords().ToArray();
        foreach (obritia.Shop.PurchaseInfo info in offlineRecords)
        {
            if (info.purchaseId <= purchaseId)
            {
                PridaRix.JDGameData.GetOfflinePurchaseRecords().Remove(info);
                PridaRix.JDGameData.SetDirty();
            }
        }
        PridaRix.JDGameData.Flush();
    }

    /// <summary>
    /// Handles the answer to the standalone sync sent after login; pruning works as for the product
    /// list answer.
    /// </summary>
    void OnMessage_PurchaseSyncAns(MemoryStream s)
    {
        obritia.Shop.PurchaseSyncAns ans = Deserialize<obritia.Shop.PurchaseSyncAns>(s);
        TorchLogger.Log(String.Format("ShopClient: recv purchse sync ans - purchaseId {0}",  ans.purchaseId));
        purchaseSync(ans.purchaseId);
    }

    /// <summary>
    /// The enchant callback is not cleared, so it also receives any later enchant answer until it
    /// is replaced.
    /// </summary>
    void OnMessage_EnchantItemAns(MemoryStream s)
    {
        obritia.Shop.EnchantItemAns ans = Deserialize<obritia.Shop.EnchantItemAns>(s);
        if (null != enchantItemCallback_)
        {
            enchantItemCallback_(ans);
        }
    }

    void OnMessage_ComposeItemAns(MemoryStream s)
    {
        obritia.Shop.ComposeItemAns ans = Deserialize<obritia.Shop.ComposeItemAns>(s);
        TorchLogger.Log(String.Format("ShopClient: recv compose item ans - itemIndex {0}, itemType {1}, errorcode {2}", 
                                ans.itemIndex, (TorchItemDef.ItemType)ans.itemType, ans.errorCode
                                ));
        if (null != composeItemCallback_)
        {
            composeItemCallback_(ans);
        }
    }

    /// <summary>
    /// While the player is in a room (roomNo_ above 0), plain chat is dropped; system messages
    /// still reach ChatController when it exists, flagged by their category.
    /// </summary>
    void OnMessage_ChatReq(MemoryStream s)
    {
        obritia.Shop.ChatReq ans = Deserialize<obritia.Shop.ChatReq>(s);
        TorchLogger.Log(String.Format("ShopClient: recv chatting message - charName {0}, message {1}",  ans.charName, ans.message));
        if (Network.Instance._roomContext.roomNo_ > 0 && ans.category == obritia.Shop.ChatReq.Category.e_Chat) 
        {
            TorchLogger.Log(String.Format("ShopClient: ignore global chat message - charName {0}, message {1}",  ans.charName, ans.message));
            return;
        }
        if (null != ChatController.Instance)
        {
            ChatController.Instance.AddMessage(ans.charName, ans.message, ans.category == obritia.Shop.ChatReq.Category.e_System ? true : false);
        }
    }

    /// <summary>
    /// On success the gifted gem amount is shown through MenuManager if one exists; a failure is
    /// only logged.
    /// </summary>
    void OnMessage_CheckGiftAns(MemoryStream s)
    {
        obritia.Shop.CheckGiftAns ans = Deserialize<obritia.Shop.CheckGiftAns>(s);
        if (ans.success)
        {
            TorchLogger.Log(string.Format("ShopClient: recv gift success - add gem {0}", ans.giftGem));
            if (null != MenuManager.Instance)
                MenuManager.Instance.ShowCPIResult(ans.giftGem);
        }
        else
        {
            TorchLogger.Log("ShopClient: recv gift failed");
        }
    }
    
    /// <summary>
    /// Both outcomes are forwarded to IAPManager with the ids, status code and granted gem and
    /// gold.
    /// </summary>
    void OnMessage_PurchaseVerificationAns(MemoryStream s)
    {
        obritia.Shop.PurchaseVerificationAns ans = Deserialize<obritia.Shop.PurchaseVerificationAns>(s);
        if (ans.success)
        {
            TorchLogger.Log(string.Format("[IAP_Purchase] purchase verification OK: productId - {0}, orderId - {1}, addGem - {2}", ans.iapId, ans.orderId, ans.addGem));
        }
        else
        {
            TorchLogger.Log(string.Format("[IAP_Purchase] failed purchase verification: productId - {0}, orderId - {1}, statusCode - {2}", ans.iapId, ans.orderId, ans.statusCode));
        }

        IAPManager.Instance.SetVerificationResult(ans.iapId, ans.orderId, ans.success, ans.statusCode, ans.addGem, ans.addGold);
    }

    void OnMessage_BuyTowerKeyAns(MemoryStream s)
    {
        obritia.Shop.BuyTowerKeyAns ans = Deserialize<obritia.Shop.BuyTowerKeyAns>(s);
        if (null != _buyTowerKeyAns)
        {
            _buyTowerKeyAns(ans);
        }
    }


   /// <summary>
   /// Each notification starts its own coroutine, so several can wait at once.
   /// </summary>
   void OnMessage_OpGiftNoti(MemoryStream s)
    {
        obritia.Shop.OpGiftNoti ans = Deserialize<obritia.Shop.OpGiftNoti>(s);
        StartCoroutine("Process_OpGift", ans);
    }

    /// <summary>
    /// Waits frame by frame until a MenuManager exists and reports the main menu, then shows the
    /// gift popup.
    /// </summary>
    private IEnumerator Process_OpGift(obritia.Shop.OpGiftNoti noti)
    {
        while (null == MenuManager.Instance)
        {
            yield return null;
        }

        while (false == MenuManager.Instance.IsInMainMenu())
        {
            yield return null;
        }

        MenuManager.Instance.ShowOpGiftPopup(noti);
    }

    /// <summary>
    /// The callback runs only when a MenuManager exists; otherwise the answer is discarded. The
    /// callback is not cleared afterwards.
    /// </summary>
    void OnMessage_OpRecvGiftAns(MemoryStream s)
    {
        obritia.Shop.OpRecvGiftAns ans = Deserialize<obritia.Shop.OpRecvGiftAns>(s);
        if (null != MenuManager.Instance && null != _opRecvGiftAnsCallback)
        {
            _opRecvGiftAnsCallback(ans);
        }
    }

    /// <summary>
    /// Signals regardless of errorCode; Process_Connect checks IsConnected to decide the outcome.
    /// </summary>
    private void OnConnected(SocketError errorCode)
    {
        asyncConnectEvent_.Set();
    }

    /// <summary>
    /// Clearing isConnecting_ lets Update start a new connect on its next retry tick.
    /// </summary>
    private void OnClosed()
    {
        TorchLogger.Log("Disconnected from shop server!!");
        isConnecting_ = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer grows every frame. Only a disconnected socket past 2 seconds takes the retry
        // path, which resets the timer and returns without reading packets. A retry starts only
        // when reconnection is enabled and no connect is in progress.
        retryConnectElpased += Time.deltaTime;
        if (false == sock.IsConnected() && retryConnectElpased > 2.0f)
        {
            retryConnectElpased = 0f;
            
            if (false == _retainConnection)
            {
                return;
            }

            if (true == isConnecting_)
            {                
                return;
            }

            StartCoroutine("Process_Connect");
            return;
        }

        ushort size = 0;
        MemoryStream recvStream;
        // Drains every queued packet this frame; each stream is rewound before the dispatcher
        // reads it and routes it by message id to its OnMessage handler.
        while (null != (recvStream = sock.RecvPacket(ref size)) )
        {
            recvStream.Position = 0;
            dispatcher_.Dispatch(size, recvStream);
        }
    }

    /// <summary>
    /// Closes the socket when the application exits.
    /// </summary>
    void OnApplicationQuit()
    {        
        sock.Close();
    }


    //-----------------------------------------------------------
    //
    // request functions
    //
    //-----------------------------------------------------------
    public bool SendProductBuyReq(uint productCode, OnProductBuyAns callback)
    {
        // Returns false without sending when disconnected.
        if (false == sock.IsConnected())
        {
            return false;
        }

        obritia.Shop.ProductBuyReq req = new obritia.Shop.ProductBuyReq();
        req.udid = PridaRix.JDGameData.GetUUID();
        req.productCode = productCode;
        req.charName = PridaRix.JDGameData.GetSelectedCharData().name;
        req.classType = PridaRix.JDGameData.GetSelCharClassType();
        req.charNo = PridaRix.JDGameData.GetSelectedCharData().charNo;
        req.localDateTime = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");        
        req.charLevel = PridaRix.JDGameData.Level;

        Serialize(req);

        // The buy callback is replaced only after a successful send, so a failed send leaves the
        // previous callback in place.
        if (sock.SendPacket((ushort)obritia.Shop.MSG.PRODUCT_BUY_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position))
        {
            productBuyCallback_ = callback;
            return true;
        }

        return false;
    }


    /// <summary>
    /// Requires a connection, a nonzero chat room id from the login answer and a selected
    /// character, and returns false if any is missing. The room id goes both into the message and
    /// into the packet header field that other requests leave at 0.
    /// </summary>
    public bool SendChatReq(string message, bool isSystem = false)
    {
        if (false == sock.IsConnected())
        {
            return false;
        }

        if (_chatRoomId == 0)
        {
            return false;
        }

        obritia.Game.JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
        if (null == charData)
        {
            return false;
        }

        obritia.Shop.ChatReq req = new obritia.Shop.ChatReq();
        req.charName = charData.name;
        req.chnlNo = _chatRoomId;
        req.classType = charData.classType;
        req.lang = (obritia.Shop.Lang)TorchStringTable.GetLangId();
        req.message = message;
        req.category = isSystem ? obritia.Shop.ChatReq.Category.e_System : obritia.Shop.ChatReq.Category.e_Chat;

        Serialize(req);
        return sock.SendPacket((ushort)obritia.Shop.MSG.CHAT_REQ, _chatRoomId,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }

    /// <summary>
    /// Forwards the JSON string unchanged; OnMessage_CheckGiftAns handles the answer.
    /// </summary>
    public bool SendCheckGiftReq(string jsonData)
    {
        if (false == sock.IsConnected())
        {
            return false;
        }

        TorchLogger.Log("[DEBUG] CPI request - " + jsonData);

        obritia.Shop.CheckGiftReq req = new obritia.Shop.CheckGiftReq();
        req.jsonData = jsonData;

        Serialize(req);
        return sock.SendPacket((ushort)obritia.Shop.MSG.CHECK_GIFT_REQ, 0,
                                       sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }

    /// <summary>
    /// Copies the store transaction into a verification request, sending the developer payload as
    /// trid. The price is the dollar price of the first catalogue product with the same IAP id,
    /// left at its default when none matches. The answer goes to OnMessage_PurchaseVerificationAns
    /// and on to IAPManager.
    /// </summary>
    public bool SendPurchaseVerification(obritia.Shop.Transaction tr)
    {
        if(false == sock.IsConnected())
        {
            return false;
        }

        string iapId = tr._productId;
        string orderId = tr._orderId;
        string temp = tr._developerPayload;
        string signature = tr._signature;

        string jsonData = tr._originalJson;

        obritia.Shop.PurchaseVerificationReq req = new obritia.Shop.PurchaseVerificationReq();
        req.iapId = iapId;
        req.orderId = orderId;
        req.trid = temp;
        req.signature = signature;
        req.originalData = jsonData;
        req.sandbox = true;
        foreach (obritia.Shop.ProductInfo info in _products)
        {
            if (info.iapId == iapId)
            {
                req.price = info.dollarPrice;
                break;
            }
        }

        TorchLogger.Log(string.Format("[DEBUG] Send Purchase Verification: productId - {0}, orderId - {1}, payload - {2}, signature - {3}, priceDollar - {4}", iapId, orderId, temp, signature, req.price));
        Serialize(req);
		
        return sock.SendPacket((ushort)obritia.Shop.MSG.PURCHASE_VERIFICATION_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }

    /// <summary>
    /// Unlike enchant and compose, the callback is stored only after the connection check passes;
    /// the gem cost comes from JDConfig.
    /// </summary>
    public bool SendBuyTowkerKey(OnBuyTowerKeyAns callback)
    {
        if (false == sock.IsConnected())
        {
            return false;
        }

        _buyTowerKeyAns = callback;

        TorchLogger.Log("[DEBUG] SendBuyTowkerKey");

        obritia.Shop.BuyTowerKeyReq req = new obritia.Shop.BuyTowerKeyReq();
        req.useGem = JDConfig.TowerKeyPriceGem;
        Serialize(req);
        return sock.SendPacket((ushort)obritia.Shop.MSG.BUY_TOWER_KEY_REQ, 0,
                                        sendStream_.GetBuffer(), (ushort)sendStream_.Position);
    }
}
