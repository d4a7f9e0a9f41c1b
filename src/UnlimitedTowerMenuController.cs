/*
 * Runs the unlimited tower menu: a paged ranking table fetched from the server, the player's rank
 * and floor, reward tiers, time until rewards and remaining tries. OnEnable resets the table and
 * cache and requests page one. OnRankRangeAns caches each page's answer, shows it through
 * DisplayRankingInfo and hides the spinner; the page buttons replay cached pages or request new
 * ones. OnBtnStart spends a try and enters the tower scene offline, or opens a key purchase dialog
 * whose OK sends a shop request answered by OnBuyKey_Ans. OnDestroy closes the network unless a
 * level was entered.
 */
using UnityEngine;
using System.Collections.Generic;
using obritia.Game;

public class UnlimitedTowerMenuController : MonoBehaviour {
	public SpriteText _textTitle;
	public SpriteText _textRestDayTime;
	public UIButton _startBtn;
	public SpriteText _myRank;
	public SpriteText _textRankTitle;
	public SpriteText _textNameTitle;
	public SpriteText _textScoreTitle;
	public SpriteText _textLevelTitle;
	public SpriteText _textRestTryCount;

	public SpriteText _rankPageInfo;
	public SpriteText _prevRankPageBtn;
	public SpriteText _nextRankPageBtn;
	/// <summary>
	/// One-based page; requests ask for ranks (page-1)*6+1 to page*6, so page 3 asks for 13 to 18.
	/// </summary>
	int _currRankPage = 1;
	/// <summary>
	/// Also the number of rows in each _ranking* array that OnEnable and DisplayRankingInfo write.
	/// </summary>
	int _rankPerPage = 6;
	int _maxDisplayRank = 102;	// 1페이즈에서는 17번째 페이지까지 노출.
	/// <summary>
	/// Total ranks to page through, capped at _maxDisplayRank; 14 ranked players give 14.
	/// </summary>
	int _curTotalRank = 0;

	public SpriteText[] _rankingRank;
	public SpriteText[] _rankingName;
	public SpriteText[] _rankingFloor;
	public SpriteText[] _rankingScore;

	List<RankInfo> _infos = new List<RankInfo>();
	/// <summary>
	/// Filled by page number; cleared each time the menu opens.
	/// </summary>
	Dictionary<int, RankRangeAns> _rankRangeCache = new Dictionary<int, RankRangeAns>();

	public SpriteText _rewardTitle;
	public SpriteText[] _rankingRewards;

	public GameObject _rankingTableSpinner;

	/// <summary>
	/// Set when OnBtnStart enters the tower scene, so OnDestroy keeps the network connection open.
	/// </summary>
	bool _enterLevel = false;

	/// <summary>
	/// Loaded on first use and shared by every instance.
	/// </summary>
	static GameObject _rewardPrefab;
	static GameObject _dialogPrefab;

	void Awake()	{
		showSpinner(false);
	}

	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		MenuManager.Instance.ShowMenuButtons(true);
		MenuManager.Instance.ShowChatButton(true);
		_startBtn.Text = TorchStringTable.Instance.GetString("stage_start", true);
		_textRankTitle.Text = TorchStringTable.Instance.GetString("ranking", true);
		_textNameTitle.Text = TorchStringTable.Instance.GetString("name", true);
		_textScoreTitle.Text = TorchStringTable.Instance.GetString("score", true);
		_textLevelTitle.Text = TorchStringTable.Instance.GetString("floor", true);
		_myRank.Text = string.Format(TorchStringTable.Instance.GetString("my_rank", true), TorchStringTable.Instance.GetString("no_ranking", true));
		_textTitle.Text = TorchStringTable.Instance.GetString("unlimit_tower", true);
		// Shows 0 days 0 hours until an answer supplies the real time.
		_textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b", true), 0, 0);
		_prevRankPageBtn.Text = TorchStringTable.Instance.GetString("prev", true);
		_nextRankPageBtn.Text = TorchStringTable.Instance.GetString("next", true);

		updateRestTryCount();

		_infos.Clear();
		_rankRangeCache.Clear();
		_currRankPage = 1;

		_rankPageInfo.Text = string.Empty;

		for( int rankingCount = 0; rankingCount < _rankPerPage; rankingCount++ )
		{
			_rankingRank[rankingCount].Text = string.Empty;
			_rankingName[rankingCount].Text = string.Empty;
			_rankingFloor[rankingCount].Text = string.Empty;
			_rankingScore[rankingCount].Text = string.Empty;
		}
		refreshGoldGemBP();
		MenuManager.Instance.ShowGoldAndGemUI(true);

		_rewardTitle.Text = TorchStringTable.Instance.GetString("rank_reward", true);
		showRankingRewards();

		// This first request is the one sent with the my-rank flag true; paging requests send
		// false.
		Network.Instance.SendRankRangeReq(0, (_currRankPage - 1) * _rankPerPage + 1, _currRankPage * _rankPerPage, true, OnRankRangeAns);
		showSpinner(true);
	}

	void updateRestTryCount()	{
		_textRestTryCount.Text = "x " + PridaRix.JDGameData.TowerRestTryCount;
	}

	void showSpinner(bool isShow)	{
		_rankingTableSpinner.gameObject.SetActiveRecursively(isShow);
	}

	void OnRankRangeAns(RankRangeAns ans)
	{
		// An answer arriving while the menu is inactive is ignored.
		if( !gameObject.active )	return;

		// Answers are stored under the current page, and only the first one for a page counts as
		// new, so replays from the cache skip the reward dialog below.
		bool isNewAns = !_rankRangeCache.ContainsKey(_currRankPage);
		if( isNewAns )
			_rankRangeCache.Add(_currRankPage, ans);

		if( ans.reqMyRank )
		{
			// The floor is the point divided by 1000: a point of 12345 gives floor 12.
			int floor = (int)(ans.myRank.point / 1000u);
			_myRank.Text = string.Format(TorchStringTable.Instance.GetString("my_rank", true), ans.myRank.rank.ToString())
				+ string.Format(TorchStringTable.Instance.GetString("my_tower_level", true), floor.ToString());
			// Only a positive rank updates the stored tower level and score.
			if( ans.myRank.rank > 0 )	{
				PridaRix.JDGameData.UpdateTowerLevelScore(floor, (int)ans.myRank.point);
			}
		}
		_infos.Clear();
		foreach (RankInfo info in ans.infos)
		{
			_infos.Add(info);
		}

		_curTotalRank = Mathf.Min((int)ans.totalCount, _maxDisplayRank);
		DisplayRankingInfo();

		// A reward is shown from the first answer for a page, after which the stored tower level
		// is cleared.
		if( isNewAns && ans.rewardExist ) {
			showRankingRewardDialog(ans.reward.lastRank, ans.reward.rewardBp, ans.reward.rewardGem);
			PridaRix.JDGameData.ClearTowerLevel();
		}
		PridaRix.JDGameData.Flush();

		// 200000 seconds give 55 hours, shown as 2 days 7 hours; leftover minutes are dropped.
		uint restHour = ans.restSeconds / 3600;
		uint restDay = restHour / 24;
		restHour %= 24;

		_textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b", true), restDay, restHour);

		showSpinner(false);
	}

	void showRankingRewardDialog(uint lastRank, uint rewardBp, uint rewardGem)
	{
		if( null == _rewardPrefab )	{
			_rewardPrefab = Resources.Load("Dialog_RankingReward") as GameObject;
		}

		GameObject rewardUI = (GameObject)GameObject.Instantiate(_rewardPrefab);
		RankingRewardDialog rewardDialog = rewardUI.GetComponent<RankingRewardDialog>();

		rewardDialog.Show(true, lastRank, rewardBp, rewardGem);
	}


	void DisplayRankingInfo()
	{
		// Rounds up: 14 ranks at 6 per page give 2 full pages plus 1 for the remainder, so 3; the
		// 102 cap gives 17, and no ranks still shows page 1.
		int totalPages = _curTotalRank / _rankPerPage + ((_curTotalRank % _rankPerPage) > 0 ? 1 : 0);
		if( totalPages == 0 )	totalPages = 1;
		_rankPageInfo.Text = _currRankPage.ToString() + "/" + totalPages.ToString();

		for( int i = 0; i < _infos.Count; i++ )
		{
			uint floor = (uint)(_infos[i].point / 1000UL);

			// Names are '+'-separated; fewer than 4 parts leave the name blank in the default
			// font, otherwise the second part is shown in the font of the language id parsed from
			// the third.
			string[] names = _infos[i].name.Split('+');
			if( names.Length < 4 )	{
				_rankingName[i].SetFont(TorchStringTable.Instance.GetDefaultFont(), TorchStringTable.Instance.GetDefaultFontMaterial());
				_rankingName[i].Text = string.Empty;
			}
			else	{
				int langId = (int)TorchStringTable.GetLangId();
				int.TryParse(names[2], out langId);
				TorchStringTable.LangID langID = (TorchStringTable.LangID)langId;
				_rankingName[i].SetFont(TorchStringTable.Instance.GetFont(langID), TorchStringTable.Instance.GetFontMaterial(langID));
				_rankingName[i].Text = names[1];
			}
			_rankingRank[i].Text = _infos[i].rank.ToString();
			_rankingFloor[i].Text = floor.ToString();
			_rankingScore[i].Text = _infos[i].point.ToString();
		}

		// Rows past the answer's entries are blanked so a short last page shows no stale names.
		for( int i = _infos.Count; i < _rankPerPage; i++ )
		{
			_rankingRank[i].Text = string.Empty;
			_rankingName[i].Text = string.Empty;
			_rankingFloor[i].Text = string.Empty;
			_rankingScore[i].Text = string.Empty;
		}
	}

	public void OnClickPrevPage()
	{
		// Blocked on page 1 and while a request is outstanding, since the spinner stays visible
		// until the answer arrives.
		if( _currRankPage == 1 || _rankingTableSpinner.gameObject.active )
			return;

		_currRankPage--;
		// Earlier pages are always cached, since paging waits while a page loads.
		OnRankRangeAns(_rankRangeCache[_currRankPage]);
	}

	public void OnClickNextPage()
	{
		int totalPages = _curTotalRank / _rankPerPage + ((_curTotalRank % _rankPerPage) > 0 ? 1 : 0);
		// Uses the same rounded-up page count as DisplayRankingInfo, so paging stops at the capped
		// last page.
		if( _currRankPage >= totalPages || _rankingTableSpinner.gameObject.active )
			return;

		_currRankPage++;

		// Uncached pages are requested without the my-rank flag and show the spinner; cached ones
		// are replayed at once.
		if( !_rankRangeCache.ContainsKey(_currRankPage) )	{
			Network.Instance.SendRankRangeReq(0, (_currRankPage - 1) * _rankPerPage + 1, _currRankPage * _rankPerPage, false, OnRankRangeAns);
			showSpinner(true);
		}
		else	{
			OnRankRangeAns(_rankRangeCache[_currRankPage]);
		}
	}

	void OnDisable()
	{
		if( !gameObject.active )	return;

		MenuManager.Instance.ShowGoldAndGemUI(false);
		MenuManager.Instance.ShowChatButton(false);
    }

	void OnDestroy()	{
		// _enterLevel is false unless OnBtnStart started a tower run, so every other teardown
		// closes the connection.
		if( !_enterLevel ) {
			TorchLogger.Log("UnlimitedTowerMenu: disconnect server.");
			if( null != Network.Instance )	{
				Network.Instance.GracefulClose();
			}
		}
	}

	void refreshGoldGemBP()	{
		MenuManager.Instance.UpdateUI_Gold();
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_BP();
	}

	public void OnBtnStart()	{
		// With no tries left, the purchase dialog is created as a child one unit toward negative
		// z, and its OK calls OnBuyKey.
		if( PridaRix.JDGameData.TowerRestTryCount == 0 )	{
			if( null == _dialogPrefab )	{
				_dialogPrefab = Resources.Load("Dialog_BuyTowerKey") as GameObject;
			}

			GameObject obj = (GameObject)GameObject.Instantiate(_dialogPrefab);
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.forward * -1f;
			obj.transform.localRotation = Quaternion.identity;
			BuyTowerKeyDialog dlg = obj.GetComponent<BuyTowerKeyDialog>();
			dlg._callbackOK = OnBuyKey;
			dlg.Show(true);
		}
		else	{
			// One try is spent and saved before switching to offline tower play and loading the
			// game scene.
			PridaRix.JDGameData.TowerRestTryCount--;
			PridaRix.JDGameData.Flush();

			_enterLevel = true;

	 		Network.Instance._offlineMode = true;
			JDConfig.Instance._isNetworkPlay = false;
			JDConfig.Instance._roomType = RoomType.Tower;
			PridaRix.JDGameData.GetStatistics().towerStartCount++;
			PridaRix.JDGameData.SetDirty();
			MenuManager.Instance.EnterGameScene(false);
		}
	}

	void OnBuyKey(BuyTowerKeyDialog dialog)	{
		// The gem balance is checked locally before any request; a false return from the shop
		// client shows the disconnected notice instead of the spinner.
		if( PridaRix.JDGameData.Gem < JDConfig.TowerKeyPriceGem )	{
			InvenMenuController.ShowNotEnoughModal(PriceController.PriceType.e_Gem);
		}
		else	{
			if( !ShopClient.Instance.SendBuyTowkerKey(OnBuyKey_Ans) )	{
				InvenMenuController.ShowShopDisconnectedNotice();
			}
			else	{
				TorchSpinner.Instance.ShowSpinner(true);
			}
		}
	}

	void OnBuyKey_Ans(obritia.Shop.BuyTowerKeyAns ans)	{
		TorchSpinner.Instance.ShowSpinner(false);

		if( ans.errorCode != obritia.Shop.BuyTowerKeyAns.Error.eSuccess )	{
			showBuyErrorPopup(ans.errorCode);
		}
		else	{
			// On success gems are deducted locally and tries reset to 5, then saved and shown.
			PridaRix.JDGameData.Gem -= JDConfig.TowerKeyPriceGem;

			PridaRix.JDGameData.TowerRestTryCount = 5;
			PridaRix.JDGameData.Flush();
			updateRestTryCount();

			// gem 갱신
			MenuManager.Instance.UpdateUI_Gem();

			NoticeMessageController.Instance.Show(
				string.Format(TorchStringTable.Instance.GetString("buy_complete_a", true), TorchStringTable.Instance.GetString("tower_key", true)), 2f);
		}
	}

	void showBuyErrorPopup(obritia.Shop.BuyTowerKeyAns.Error errorCode)	{
		ModalDialogController md = UIRootController.CreateSimpleModalDialog();
		md._flag = ModalDialogController.MB_OK;
		md._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
		md._btnBackground.Text = TorchStringTable.Instance.GetString("error", true);
		// The error code's enum name is the string table key for the message.
		md._textMessage.Text = TorchStringTable.Instance.GetString(errorCode.ToString(), true);
		md.Show(true);
	}

	void showRankingRewards()	{
		// Eight tiers fill _rankingRewards[0] to [7]: ranks 1, 2-10 and 11-50, then bands up to
		// 10, 30, 50, 70 and 100 percent, paying 100, 60, 40, 30, 20, 10, 5 and 2 BP.
		string unit = TorchStringTable.Instance.GetString("rank_unit", true);
		
		SpriteText textRank01x = _rankingRewards[0];
		// English uses ordinal labels, and other languages append the localized rank unit.
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank01x.Text = "1st";
		}
		else	{
			textRank01x.Text = string.Format("1{0}", unit);
		}
		// Each tier label has a child named UI_Price whose PriceController shows the BP amount.
		Transform tfPrice01 = textRank01x.transform.FindChild("UI_Price");
		PriceController price = tfPrice01.GetComponent<PriceController>();
		price.SetPrice_BP(100);


		SpriteText textRank1050x = _rankingRewards[1];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank1050x.Text = "2nd-10th";
		}
		else	{
			textRank1050x.Text = string.Format("2~10{0}", unit);
		}
		Transform tfPrice1050 = textRank1050x.transform.FindChild("UI_Price");
		PriceController price1050 = tfPrice1050.GetComponent<PriceController>();
		price1050.SetPrice_BP(60);


		SpriteText textRank2X = _rankingRewards[2];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank2X.Text = "11th-50th";
		}
		else	{
			textRank2X.Text = string.Format("11~50{0}", unit);
		}
		Transform tfPrice2X = textRank2X.transform.FindChild("UI_Price");
		PriceController price2X = tfPrice2X.GetComponent<PriceController>();
		price2X.SetPrice_BP(40);
		

		SpriteText textRank10X = _rankingRewards[3];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank10X.Text = "-10%";
		}
		else	{
			textRank10X.Text = "~10%";
		}
		Transform tfPrice10X = textRank10X.transform.FindChild("UI_Price");
		PriceController price10X = tfPrice10X.GetComponent<PriceController>();
		price10X.SetPrice_BP(30);



		SpriteText textRank30X = _rankingRewards[4];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank30X.Text = "-30%";
		}
		else	{
			textRank30X.Text = "~30%";
		}
		Transform tfPrice30X = textRank30X.transform.FindChild("UI_Price");
		PriceController price30X = tfPrice30X.GetComponent<PriceController>();
		price30X.SetPrice_BP(20);

		SpriteText textRank50X = _rankingRewards[5];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank50X.Text = "-50%";
		}
		else	{
			textRank50X.Text = "~50%";
		}
		Transform tfPrice50X = textRank50X.transform.FindChild("UI_Price");
		PriceController price50X = tfPrice50X.GetComponent<PriceController>();
		price50X.SetPrice_BP(10);


		SpriteText textRank70X = _rankingRewards[6];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank70X.Text = "-70%";
		}
		else	{
			textRank70X.Text = "~70%";
		}
		Transform tfPrice70X = textRank70X.transform.FindChild("UI_Price");
		PriceController price70X = tfPrice70X.GetComponent<PriceController>();
		price70X.SetPrice_BP(5);
			

		SpriteText textRank100X = _rankingRewards[7];
		if( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English )	{
			textRank100X.Text = "-100%";
		}
		else	{
			textRank100X.Text = "~100%";
		}
		Transform tfPrice100X = textRank100X.transform.FindChild("UI_Price");
		PriceController price100X = tfPrice100X.GetComponent<PriceController>();
		price100X.SetPrice_BP(2);
	}
	
	void Update()
	{
	}
}
