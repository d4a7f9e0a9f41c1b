/*
 * Runs StoreKit in-app purchases and keeps a list on disk of purchases whose server verification
 * has not yet succeeded. A purchase runs as the Process_IAP coroutine. PurchaseProduct sets the
 * shared _tr to purchasing, and the StoreKit event handlers move its state on. ShopClient sends
 * the verification request, and SetVerificationResult credits gems or gold and sets the final
 * state the coroutine polls for. Each successful purchase is serialized, encrypted with AESCrypto
 * keyed by the install id, and written to tr.jd under the persistent data path. Awake reads that
 * file back so FinishUncompletedPurchaseTransaction can retry verification after a crash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using obritia.Shop;
using UnityEngine;

public class IAPManager : MonoBehaviour
{
	/// <summary>
	/// Store catalog entry built in productListReceivedEvent from a StoreKit product; _price holds
	/// the store's already formatted price string, not a number.
	/// </summary>
	public class Product
	{
		public string _id;
		public string _name;
		public string _desc;
		public string _price;
	}

	/// <summary>
	/// Holds the last StoreKitBinding.canMakePayments answer; Init and CanPurchase both refresh it.
	/// </summary>
	private bool _canPurchase;
    [HideInInspector]
	public bool _isSuccess;
    [HideInInspector]
	public string _errorString = string.Empty;
	private bool _inited;

	/// <summary>
	/// Filled by productListReceivedEvent and keyed by product identifier; GetProduct returns null
	/// for any id not received yet.
	/// </summary>
	private Dictionary<string, Product> _map = new Dictionary<string, Product>();
	/// <summary>
	/// Ids collected by AddProductId and sent together by QueryInventory; duplicates are not
	/// filtered out.
	/// </summary>
	private List<string> skus_ = new List<string>();

	/// <summary>
	/// In-memory copy of the tr.jd contents; _dirty marks whether Flush has anything new to write.
	/// </summary>
	private SavedTransactions _saveTrs;
	/// <summary>
	/// Set inside readTrDataToMemoryStream, so Awake must have run before Flush can write to it.
	/// </summary>
	private string _transactionDataFilePath;
	private bool _dirty;

    /// <summary>
    /// The single in-flight transaction shared by the StoreKit handlers, Process_IAP and
    /// SetVerificationResult, so only one purchase is tracked at a time.
    /// </summary>
    public Transaction _tr = new Transaction();
    private MessageSerializer _serializer = new MessageSerializer();

    private static IAPManager _instance = null;
	/// <summary>
	/// Returns the object Awake registered; if Awake has not run yet, it falls back to searching
	/// the scene.
	/// </summary>
	public static IAPManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (IAPManager)) as IAPManager;
			}
			return (_instance);
		}
	}

    void Awake()
    {
        _instance = this;

		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);

		// 결제 중간에 비정상 종료되었을 때 검증을 다시 보내기 위해 
		// 이전에 저장한 거래 내역을 읽어들임
		_saveTrs = new SavedTransactions();
		_saveTrs.ver = 1;

		// The result is null when the file is missing or cannot be decrypted, which leaves
		// _saveTrs empty with ver 1.
		MemoryStream ms = readTrDataToMemoryStream();
		if (ms != null)
		{
			SavedTransactions st = null;
			try
			{
                st = _serializer.Deserialize(ms, null, typeof (SavedTransactions)) as SavedTransactions;
			}
			catch (Exception)
			{
                // Returning here keeps the fresh empty list, so the next Flush overwrites the
                // unreadable file.
                TorchLogger.Log("IAPManager: saved transaction file is corrupted!!");
				return;
			}

			_saveTrs = st;
		}
    }

	/// <summary>
	/// Also resets _tr to e_Begin through ClearTransaction, so call it before starting any
	/// purchase.
	/// </summary>
	public void Init()
	{
		_canPurchase = StoreKitBinding.canMakePayments();
        _inited = true;

        ClearTransaction();
	}

	public bool IsInited()
	{
		return (_inited);
	}

	public bool CanPurchase()
	{
		_canPurchase = StoreKitBinding.canMakePayments();
		return _canPurchase;
	}

	public void AddProductId(string productId)
	{
		skus_.Add(productId);
	}


	public void QueryInventory()
    {
		StoreKitBinding.requestProductData(skus_.ToArray());
	}

	public Transaction.State GetTransactionState()
	{
		return (_tr._state);
	}

	/// <summary>
	/// Copies all six fields, so the saved list and _tr never share an object, and a later
	/// ClearTransaction leaves saved entries untouched.
	/// </summary>
	private Transaction CloneTransaction(Transaction tr)
	{
		Transaction clonedTr = new Transaction();

		clonedTr._developerPayload = tr._developerPayload;
		clonedTr._orderId = tr._orderId;
		clonedTr._productId = tr._productId;
		clonedTr._originalJson = tr._originalJson;
		clonedTr._signature = tr._signature;
		clonedTr._state = tr._state;

		return (clonedTr);
	}

	/// <summary>
	/// Skips entries already stored under the same product and order id pair. Otherwise it writes
	/// to disk at once, so the record survives a crash during verification.
	/// </summary>
	public void SaveTransaction()
	{
		// 이미 저장된 거래가 있는지 체크
		foreach (var savedTr in _saveTrs.trs)
		{
			if (savedTr._productId == _tr._productId && savedTr._orderId == _tr._orderId)
			{
                TorchLogger.Log(string.Format("[IAP] already saved transaction. productId - {0}, orderId - {1}",
					_tr._productId, _tr._orderId));
				return;
			}
		}

		_saveTrs.trs.Add(CloneTransaction(_tr));
		_dirty = true;

        TorchLogger.Log(string.Format("transaction saved. productId - {0}, orderId - {1}",
		    	_tr._productId, _tr._orderId));

		Flush();
	}

	/// <summary>
	/// Entries are appended, so this returns the earliest saved transaction still waiting; it
	/// returns null when the list is empty.
	/// </summary>
	public Transaction GetSavedTransaction()
	{
		if (_saveTrs.trs.Count == 0) return (null);

		return (_saveTrs.trs[0]);
	}

	/// <summary>
	/// Removes only the first matching entry. It marks the list dirty and flushes even when nothing
	/// matched, so the file is rewritten anyway.
	/// </summary>
	public void RemoveSavedTransaction(string productId, string orderId)
	{
		Transaction rmvTr = null;
		foreach (var savedTr in _saveTrs.trs)
		{
			if (savedTr._productId == productId && savedTr._orderId == orderId)
			{
				rmvTr = savedTr;

                TorchLogger.Log(string.Format("[IAP] saved-transaction is removed. productId - {0}, orderId - {1}",
					_tr._productId, _tr._orderId));
				break;
			}
		}

		if (rmvTr != null)
		{
			_saveTrs.trs.Remove(rmvTr);
		}

		_dirty = true;

		Flush();
	}

	/// <summary>
	/// Does nothing unless SaveTransaction or RemoveSavedTransaction changed the list.
	/// </summary>
	public void Flush()
	{
		if (!_dirty) return;

		// 디스크에 기록
		MemoryStream ms = new MemoryStream();
		_serializer.Serialize(ms, _saveTrs);

		byte[] enc_data = AESCrypto.EncryptString(ms.ToArray(), 
				PridaRix.JDGameData.GetInstallId());
		
		// File.OpenWrite does not truncate, so without deleting first, a shorter payload would
		// leave old bytes at the end of the file.
		if (File.Exists(_transactionDataFilePath))
		{
			File.Delete(_transactionDataFilePath);
		}

		var fs = File.OpenWrite(_transactionDataFilePath);
		fs.Write(enc_data, 0, enc_data.Length);
		TorchLogger.Log(string.Format("SaveTransaction: write tr.jd [size={0}]", 
			fs.Length));
		fs.Close();

		_dirty = false;
	}

	/// <summary>
	/// Resets only the in-flight transaction; saved entries on disk are left as they are.
	/// </summary>
	public void ClearTransaction()
	{
		_tr._state = Transaction.State.e_Begin;
		_tr._orderId = string.Empty;
		_tr._productId = string.Empty;
		_tr._signature = string.Empty;
		_tr._developerPayload = string.Empty;
		_tr._originalJson = string.Empty;
	}

	////////////////////// platform invocation API //////////////////////
	// 구매 시작 async= StoreKit.purchaseProduct
	public void PurchaseProduct(string productId, string trid)
	{
		// Always asks for a quantity of 1. The outcome arrives later through purchaseSuccessful,
		// purchaseFailed or purchaseCancelled.
		StoreKitBinding.purchaseProduct(productId, 1);
		_tr._state = Transaction.State.e_Purchasing;
	}

    public void ConsumePurchase()
    {
        _tr._state = Transaction.State.e_ConsumeOK;
    }

	/// <summary>
	/// Ignores any result whose product or order id differs from _tr. On success it credits the
	/// reward and drops the saved entry. On failure, a nonzero statusCode gives e_VerifyHack and
	/// drops the entry, while zero gives e_VerifyFailed and keeps it for a retry.
	/// </summary>
	public void SetVerificationResult(string productId, string orderId,
			bool success, uint statusCode, uint addGem, uint addGold)
	{
		if (_tr._productId != productId || _tr._orderId != orderId)
		{
            TorchLogger.LogError(string.Format("[IAP_LOG] fatal error!! recv invalid verification result. - {0}, {1} / {2}, {3}",
				_tr._productId, productId,
				_tr._orderId, orderId));

			return;
		}

		// successful or not
		if (success)
		{
			// Only one currency is credited. With addGem 0 and addGold 500, 500 gold is added;
			// with addGem 10 and addGold 500, only 10 gems are added.
			if (addGem>0){
				PridaRix.JDGameData.Gem += addGem;
			}else {
				PridaRix.JDGameData.Gold += addGold;
			}
			
			GoldGemBPController.Instance.UpdateUI();
			
			// The game data is flushed before the saved record is removed.
			PridaRix.JDGameData.Flush();
			
			_tr._state = Transaction.State.e_VerifyOK;

			// 검증이 성공했으니 더 이상 이 거래를 저장할 필요가 없음
			RemoveSavedTransaction(productId, orderId);
		}
		else
		{
			if (statusCode > 0)
			{
			    _errorString = string.Format(TorchStringTable.Instance.GetString("not_expected_error", true), statusCode);
			    _tr._state = Transaction.State.e_VerifyHack;
			    RemoveSavedTransaction(productId, orderId);
			}
			else
			{
				_tr._state = Transaction.State.e_VerifyFailed;
				// Keep the sent data even in case of internal system error.
				// Transaction will be removed only when successfully verified
			}
		}
	}

	public Product GetProduct(string productId)
	{
		if (_map.ContainsKey(productId))
			return (_map[productId]);

		return (null);
	}

	public bool CheckHackDevice()
	{
		// Only a result of 2 counts as a hacked device; every other value returns false.
		int res = RalratiaBinding.checkDevice();
		if (res == 2)
		{
			// hacked device installed
			return (true);
		}

		return (false);
	}

    public void StartPurchaseTransaction(string productId, string trid, string productName)
    {
        // A null product id or name starts nothing, and no popup or spinner change follows.
        if (productId == null || productName == null) return;

        StartCoroutine(Process_IAP(productId, trid, productName, null));
    }

    /// <summary>
    /// Retry path for an entry from GetSavedTransaction: it skips the store purchase and goes
    /// straight to verification, passing the saved developer payload as trid.
    /// </summary>
    public void FinishUncompletedPurchaseTransaction(Transaction savedTr, string productName)
    {
        if (savedTr == null) return;

        StartCoroutine(Process_IAP(savedTr._productId, savedTr._developerPayload, 
            productName, savedTr));
    }

    /// <summary>
    /// Shown when verification could not finish. It clears _tr, but the saved record stays on disk
    /// for FinishUncompletedPurchaseTransaction to retry.
    /// </summary>
    private void showPurchaseIncompleted()
    {
        //
        // 배경 팝업 
        //
        ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2f);

        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice", true);

        //
        // 다이얼로그 메시지 
        //
        dialog._textMessage.Text = TorchStringTable.Instance.GetString("purchase_save_transaction", true);

        //
        // OK 버튼 
        //
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
        dialog._flag = ModalDialogController.MB_OK;

        Instance.ClearTransaction();

        TorchSpinner.Instance.ShowSpinner(false);
        dialog.Show(true);
    }

    /// <summary>
    /// Shows the given message in an error dialog, clears _tr and hides the spinner.
    /// </summary>
    private void showPurchaseErrorPopup(string message)
    {
        ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2f);

        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("error", true);

        dialog._textMessage.Text = message;

        //
        // OK 버튼 
        //
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
        dialog._flag = ModalDialogController.MB_OK;

        Instance.ClearTransaction();

        TorchSpinner.Instance.ShowSpinner(false);
        dialog.Show(true);
    }

    /// <summary>
    /// A null savedTr means a new store purchase; otherwise the saved transaction is only
    /// re-verified. Both paths then wait for SetVerificationResult to change the state from
    /// e_Verifying.
    /// </summary>
    private IEnumerator Process_IAP(string productId, string trid, string productName, Transaction savedTr)
    {
        if (savedTr == null)
        {
            // platform in-app-product invocation.
            Instance.PurchaseProduct(productId, trid);

            // Polls every 0.1 seconds until a StoreKit handler moves the state off e_Purchasing.
            while (Instance.GetTransactionState() == Transaction.State.e_Purchasing)
            {
                yield return new WaitForSeconds(0.1f);
            }

            if (Instance.GetTransactionState() == Transaction.State.e_PurchaseFailed)
            {
                TorchLogger.LogError("[IAP_LOG] purchase failed - error " + Instance._errorString);
                showPurchaseErrorPopup(Instance._errorString);
                yield break;
            }
            else if (Instance.GetTransactionState() == Transaction.State.e_PurchaseCanceled)
            {
                TorchLogger.LogError("[IAP_LOG] purchase canceled - error " + Instance._errorString);
                Instance.ClearTransaction();
                TorchSpinner.Instance.ShowSpinner(false);
                
                yield break;
            }

            // If the request cannot be sent, the record saved by purchaseSuccessful stays on disk
            // and the player sees the incomplete-purchase notice.
            TorchLogger.Log("[IAP_LOG] purchase OK. start verification...");

            // Successfully purchased.
            // Request backend-server to verify.
            if (ShopClient.Instance.SendPurchaseVerification(Instance._tr) == false)
            {
                showPurchaseIncompleted();
                
                yield break;
            }
        }
        else
        {
            // _tr takes a copy, so clearing it after a refusal leaves the saved entry for another try.
            Instance._tr = CloneTransaction(savedTr);
            if (ShopClient.Instance.SendPurchaseVerification(Instance._tr) == false)
            {
                // On this retry path no popup is shown, and the saved entry is kept.
                TorchLogger.Log(string.Format(
                    "[IAP] re-verification failed. productId - {0}, orderId - {1}",
                    savedTr._productId, savedTr._orderId));

                yield break;
            }
        }

        // Adds Time.deltaTime after each 0.1 second wait and gives up once the sum passes 10,
        // leaving the saved record in place.
        float nRecvTimer = 0.0f;
        while (Instance.GetTransactionState() == Transaction.State.e_Verifying)
        {
            yield return new WaitForSeconds(0.1f);

            nRecvTimer += Time.deltaTime;
            if (nRecvTimer > 10.0f)
            {
                // 검증 서버응답이 없을 때 결제 완료화면으로 넘어가지 않고 장애메시지 출력
                showPurchaseIncompleted();
                
                yield break;
            }
        }

        if (Instance.GetTransactionState() == Transaction.State.e_VerifyFailed)
        {
            TorchLogger.LogError("[IAP_LOG] verification failed - error " + Instance._errorString);
            // The saved entry was kept by SetVerificationResult, so it can be verified again
            // later.
            showPurchaseIncompleted();
            
            yield break;
        }
        else if (Instance.GetTransactionState() == Transaction.State.e_VerifyHack)
        {
            TorchLogger.LogError("[IAP_LOG] verification hacked - error " + Instance._errorString);
            // The error text was filled in by SetVerificationResult from the not_expected_error
            // string and the status code.
            showPurchaseErrorPopup(Instance._errorString);
            Instance.ClearTransaction();
            
            yield break;
        }

        // Reached on e_VerifyOK, and on any other state that is neither failure, such as the
        // e_ConsumeOK set by ConsumePurchase.
        TorchSpinner.Instance.ShowSpinner(false);

        //
        // 배경 팝업 
        //
        ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);

        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("buy", true);

        //
        // 다이얼로그 메시지 
        //
        string msg = TorchStringTable.Instance.GetString("buy_complete_a", true);
        // The buy_complete_a string is a format string that takes the product name as its first
        // argument.
        dialog._textMessage.Text = string.Format(msg, productName);

        //
        // OK 버튼 
        //
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
        dialog._flag = ModalDialogController.MB_OK;
        dialog.Show(true);

        // Clear previous transactions
        Instance.ClearTransaction();
    }

    ////////////////// private methods //////////////////
    // read the whole data as a single block
    private MemoryStream readTrDataToMemoryStream()
	{
        // Returns the decrypted contents of tr.jd positioned at the start, or null when any step
        // throws, including when the file does not exist.
        _transactionDataFilePath = Application.persistentDataPath + "/tr.jd";
		MemoryStream ms = new MemoryStream();
		try
		{
			FileStream fs = File.OpenRead(_transactionDataFilePath);
			ms.SetLength(fs.Length);
			// Reads the whole file with one Read call into the stream's own buffer, sized to the
			// file length.
			fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
			ms.Position = 0;

			TorchLogger.Log(string.Format("readTrDataToMemoryStream: load tr.jd [file size={0}][ms size={1}][ms_buf size={2}]",
				fs.Length, ms.Length, ms.GetBuffer().Length));

			fs.Close();

			int dec_len = 0;
			byte[] dec_data = AESCrypto.DecryptString(ms.ToArray(), 
				PridaRix.JDGameData.GetInstallId(), ref dec_len);

			// Only the dec_len bytes reported by DecryptString go into the new stream.
			ms = new MemoryStream();
			ms.Write(dec_data, 0, dec_len);
			ms.Position = 0;

			return (ms);
		}
		catch (Exception e)
		{
            TorchLogger.Log(string.Format("readTrDataToMemoryStream: exception {0}", e.Message));
		}

        return (null);
    }

    /// <summary>
    /// The StoreKit handlers are attached only while the component is enabled; OnDisable detaches
    /// the same set.
    /// </summary>
    void OnEnable()
	{
		// Listen to all impportant events
		StoreKitManager.productPurchaseAwaitingConfirmationEvent += productPurchaseAwaitingConfirmationEvent;
		StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessful;
		StoreKitManager.purchaseCancelledEvent += purchaseCancelled;
		StoreKitManager.purchaseFailedEvent += purchaseFailed;
		StoreKitManager.receiptValidationFailedEvent += receiptValidationFailed;
		StoreKitManager.receiptValidationRawResponseReceivedEvent += receiptValidationRawResponseReceived;
		StoreKitManager.receiptValidationSuccessfulEvent += receiptValidationSuccessful;
		StoreKitManager.productListReceivedEvent += productListReceivedEvent;
		StoreKitManager.productListRequestFailedEvent += productListRequestFailed;
		StoreKitManager.restoreTransactionsFailedEvent += restoreTransactionsFailed;
		StoreKitManager.restoreTransactionsFinishedEvent += restoreTransactionsFinished;
		StoreKitManager.paymentQueueUpdatedDownloadsEvent += paymentQueueUpdatedDownloadsEvent;
	}

	void OnDisable()
	{
		// Remove all event handlers
		StoreKitManager.productPurchaseAwaitingConfirmationEvent -= productPurchaseAwaitingConfirmationEvent;
		StoreKitManager.purchaseSuccessfulEvent -= purchaseSuccessful;
		StoreKitManager.purchaseCancelledEvent -= purchaseCancelled;
		StoreKitManager.purchaseFailedEvent -= purchaseFailed;
		StoreKitManager.receiptValidationFailedEvent -= receiptValidationFailed;
		StoreKitManager.receiptValidationRawResponseReceivedEvent -= receiptValidationRawResponseReceived;
		StoreKitManager.receiptValidationSuccessfulEvent -= receiptValidationSuccessful;
		StoreKitManager.productListReceivedEvent -= productListReceivedEvent;
		StoreKitManager.productListRequestFailedEvent -= productListRequestFailed;
		StoreKitManager.restoreTransactionsFailedEvent -= restoreTransactionsFailed;
		StoreKitManager.restoreTransactionsFinishedEvent -= restoreTransactionsFinished;
		StoreKitManager.paymentQueueUpdatedDownloadsEvent -= paymentQueueUpdatedDownloadsEvent;
	}

	// productList
	void productListReceivedEvent(List<StoreKitProduct> productList)
	{
		TorchLogger.Log("productListReceivedEvent. total products received: " + productList.Count);

		foreach (StoreKitProduct kp in productList)
		{
			// If an id arrives more than once, the first received entry is kept.
			if (!_map.ContainsKey(kp.productIdentifier))
			{
				Product product = new Product();
				product._id = kp.productIdentifier;
				product._name = kp.title;
				product._desc = kp.description;
				product._price = kp.formattedPrice;
				
				_map.Add(kp.productIdentifier, product);
			}
		}
	}

	void productListRequestFailed(string error)
	{
		TorchLogger.Log("productListRequestFailed: " + error);
	}


	// Event Handlers
	void receiptValidationSuccessful()
	{
		TorchLogger.Log("receipt validation successful");
	}


	void receiptValidationFailed(string error)
	{
		TorchLogger.Log("receipt validation failed with error: " + error);
	}


	void receiptValidationRawResponseReceived(string response)
	{
		TorchLogger.Log("receipt validation raw response: " + response);
	}


	void purchaseFailed(string error)
	{
		TorchLogger.Log("purchase failed with error: " + error);
		// Changing the state ends the polling loop in Process_IAP, which then shows _errorString.
		_tr._state = Transaction.State.e_PurchaseFailed;
		_isSuccess = false;
		_errorString = error;
	}


	void purchaseCancelled(string error)
	{
		TorchLogger.Log("purchase cancelled with error: " + error);
		// Process_IAP treats a cancel as quiet: it only clears _tr and hides the spinner.
		_tr._state = Transaction.State.e_PurchaseCanceled;
		_isSuccess = false;
		_errorString = error;
	}


	void productPurchaseAwaitingConfirmationEvent(StoreKitTransaction transaction)
	{
		TorchLogger.Log("productPurchaseAwaitingConfirmationEvent: " + transaction);
	}


	// 결제요청 메시지 응답이 optimistic 하게 이곳으로 전달됨
	void purchaseSuccessful(StoreKitTransaction transaction)
	{
		TorchLogger.Log("purchased product: " + transaction);

		// Moves the state straight to e_Verifying, so Process_IAP leaves its purchase loop and
		// sends verification. The receipt is kept in _signature for the server.
		_tr._state = Transaction.State.e_Verifying;
		_tr._productId = transaction.productIdentifier;
		_tr._orderId = transaction.transactionIdentifier;
		_tr._developerPayload = string.Empty;
		_tr._signature = transaction.base64EncodedTransactionReceipt;
		_tr._originalJson = string.Empty;

		// Save the trnsaction data 
		// In case one unexpectively crashed during verification
		// we will need this data to send verification again
		SaveTransaction();

		// Set only after SaveTransaction, so the record is already on disk when success is
		// reported.
		_isSuccess = true;
		_errorString = string.Empty;
	}


	void restoreTransactionsFailed(string error)
	{
		TorchLogger.Log("restoreTransactionsFailed: " + error);
	}


	void restoreTransactionsFinished()
	{
		TorchLogger.Log("restoreTransactionsFinished");
	}


	void paymentQueueUpdatedDownloadsEvent(List<StoreKitDownload> downloads)
	{
		TorchLogger.Log("paymentQueueUpdatedDownloadsEvent: ");
	}
}
