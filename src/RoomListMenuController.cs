/*
 * Drives the deathmatch lobby. On enable it resets and labels the screen, requests the online user
 * count and the first ranking page, and lets the player start or create a room. Ranking data
 * arrives in two steps: a range answer fills rank, name and score for up to five rows and sends a
 * list request. The list answer then fills kill/death values and hides the spinner. Both answers
 * are cached per page, so paging redisplays stored pages without the network. The _enterLevel flag
 * decides whether destroying the menu closes the network connection.
 */
using UnityEngine;
using System.Collections.Generic;
using obritia.Game;
using PridaRix;

public class RoomListMenuController : MonoBehaviour {
    public SpriteText _textDeathMatchTitle;
    public SpriteText _textWorldRankingTitle;
    public SpriteText _textWelcome;
    public SpriteText _textRestDayTime;
    public UIButton _startBtn;

    // my records
    public SpriteText _textMyRecordsTitle;
    public SpriteText _textMyNameTitle;
    public SpriteText _textMyLevelTitle;
    public SpriteText _textMyRankTitle;
    public SpriteText _textMyScoreTitle;
    public SpriteText _textMyKDTitle;

    public SpriteText _textMyName;
    public SpriteText _textMyLevel;
    public SpriteText _textMyRank;
    public SpriteText _textMyScore;
    public SpriteText _textMyKD;

    // ranking list
    private int _currRankPage = 1;
    /// <summary>
    /// Rows per page; the ranking text arrays and rank request ranges follow it. For example, page
    /// 3 asks for ranks 11 to 15.
    /// </summary>
    private int _rankPerPage = 5;
    /// <summary>
    /// This caps _curTotalRank, so at most 100 ranks, or 20 pages, can be browsed.
    /// </summary>
    private int _maxDisplayRank = 100;
    /// <summary>
    /// Holds the entries of the displayed page in row order. OnRankListAns matches names against it
    /// to find the row for each kill/death value.
    /// </summary>
    private List<RankInfo> _infos = new List<RankInfo>();
    private Dictionary<int, RankRangeAns> _rankRangeCache = new Dictionary<int, RankRangeAns>();
    private Dictionary<int, RankListAns> _rankListCache = new Dictionary<int, RankListAns>();
    /// <summary>
    /// The server's total rank count, capped by _maxDisplayRank, used only to compute the page
    /// count.
    /// </summary>
    private int _curTotalRank = 0;
    private float _elapsed = 0.0f;

    public SpriteText _rankPageInfo;
    public SpriteText _prevRankPageBtn;
    public SpriteText _nextRankPageBtn;

    public SpriteText _textRankTitle;
    public SpriteText _textNameTitle;
    public SpriteText _textScoreTitle;
    public SpriteText _textKillDeathTitle;

    public SpriteText[] _rankingRank;
    public SpriteText[] _rankingName;
    public SpriteText[] _rankingScore;
    public SpriteText[] _rankingKillDeath;

    public SpriteText _rewardTitle;
    public SpriteText[] _rankingRewards;

    public UIScrollList _roomList;
    public GameObject _roomPrefab;

    public GameObject _rankingTableSpinner;

    /// <summary>
    /// Set when the player is entering a game; OnDestroy then leaves the network connection open.
    /// </summary>
    private bool _enterLevel = false;

    void Awake() {
        // The most recently awakened instance is the one exposed through Instance.
        _instance = this;
        showSpinner(false);
    }

    static RoomListMenuController _instance = null;
    public static RoomListMenuController Instance {
        get {
            return _instance;
        }
    }

    public Transform _createRoomPopup;

    public UIButton _btnSelectMap;
    public UIButton _btnSelectTime;
    public UIButton _btnSelectPoint;
    public UIButton _btnSelectPlayerCount;
    /// <summary>
    /// These room settings are sent with every enter-room request from this menu.
    /// </summary>
    public uint _timeLimitInMinutes = 3;
    public uint _targetScore = 500;
    public uint _maxPlayerCount = 6;

    // Use this for initialization
    void Start () {
    }

    void OnEnable() {
            transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

            _textDeathMatchTitle.Text = TorchStringTable.Instance.GetString("stage_deathmatch");
            _textWorldRankingTitle.Text = TorchStringTable.Instance.GetString("world_ranking");

            _prevRankPageBtn.Text = TorchStringTable.Instance.GetString("prev");
            _nextRankPageBtn.Text = TorchStringTable.Instance.GetString("next");

            _startBtn.Text = TorchStringTable.Instance.GetString("stage_start");

            _textRankTitle.Text = TorchStringTable.Instance.GetString("ranking");
            _textNameTitle.Text = TorchStringTable.Instance.GetString("name");
            _textScoreTitle.Text = TorchStringTable.Instance.GetString("score");
            _textKillDeathTitle.Text = TorchStringTable.Instance.GetString("kill_death");


            // These are placeholders until the room list and ranking answers replace them.
            _textWelcome.Text = string.Empty;
            _textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b"), 0, 0);

            _textMyRecordsTitle.Text = TorchStringTable.Instance.GetString("my_records");
            _textMyNameTitle.Text = TorchStringTable.Instance.GetString("char_name");
            _textMyLevelTitle.Text = TorchStringTable.Instance.GetString("level");
            _textMyRankTitle.Text = TorchStringTable.Instance.GetString("ranking");
            _textMyScoreTitle.Text = TorchStringTable.Instance.GetString("score");
            _textMyKDTitle.Text = TorchStringTable.Instance.GetString("kill_death");


            _textMyName.Text = JDGameData.Name;
            _textMyLevel.Text = JDGameData.Level.ToString();
            // My rank, score and K/D show defaults until the first ranking answers arrive.
            _textMyRank.Text = TorchStringTable.Instance.GetString("no_ranking");
            _textMyScore.Text = "0";
            _textMyKD.Text = "0/0";

            MenuManager.Instance.HideLocalPC(null);

            MenuManager.Instance.ShowMenuButtons(true);
            MenuManager.Instance.ShowChatButton(true);

            _roomList.ClearList(true);
            
            // Cleared on every enable, so leaving the screen later disconnects unless a game start
            // sets it again.
            _enterLevel = false;
            
            // Caches are dropped on each enable, so a reopened lobby always fetches fresh ranking
            // pages starting at page 1.
            _infos.Clear();
            _rankRangeCache.Clear();
            _rankListCache.Clear();

            _currRankPage = 1;

            _rankPageInfo.Text = string.Empty;

            // This loop assumes each ranking array holds at least _rankPerPage entries.
            for (int i = 0; i < _rankPerPage; i++) {
                _rankingRank[i].Text = string.Empty;
                _rankingName[i].Text = string.Empty;
                _rankingScore[i].Text = string.Empty;
                _rankingKillDeath[i].Text = string.Empty;
            }

            refreshGoldGemBP();
            MenuManager.Instance.ShowGoldAndGemUI(true);

            // reward text
            _rewardTitle.Text = TorchStringTable.Instance.GetString("rank_reward");
            showRankingRewards();

            // request ranking list
            Network.Instance.SendRankRangeReq(1, (_currRankPage - 1) * _rankPerPage + 1, _currRankPage * _rankPerPage, true, OnRankRangeAns);

            // request room list
            Network.Instance.SendGetRoomList(RoomType.DeathMatch, OnRoomListAns);

            // show waiting spinners
            showSpinner(true);

            // The create-room popup starts hidden each time the lobby opens.
            _createRoomPopup.gameObject.SetActiveRecursively(false);
    }

    void OnDisable() {
        // The gold and gem UI is hidden only when the object still reports itself active while
        // this component is disabled.
        if (gameObject.active == false) {
            return;
        }

        MenuManager.Instance.ShowGoldAndGemUI(false);
    }

    void OnDestroy() {
        // Closes the server connection when the lobby is destroyed without entering a game.
        if (_enterLevel == false) {
            TorchLogger.Log("RoomListMenuController: disconnect server.");
            if (null != Network.Instance) {
                Network.Instance.GracefulClose();
            }
        }
    }

    /// <summary>
    /// Lets other code mark a game entry so OnDestroy keeps the connection open.
    /// </summary>
    public void SetEnterLevel() {
        _enterLevel = true;
    }

    void showSpinner(bool isShow) {
        // The spinner's visibility doubles as a lock, because both paging handlers refuse to move
        // while it is shown.
        _rankingTableSpinner.gameObject.SetActiveRecursively(isShow);
    }

    void OnRoomListAns(RoomListAns ans) {
        // Answers can arrive after the lobby was deactivated; they are dropped in that case.
        if (gameObject.active == false) {
            return;
        }

        _textWelcome.Text = string.Format(TorchStringTable.Instance.GetString("online_user_count_a"), ans.totalUserCount);
    }

    void OnRankRangeAns(RankRangeAns ans) {
        if (gameObject.active == false) {
            return;
        }

        // cache
        bool isNewAns = _rankRangeCache.ContainsKey(_currRankPage) == false;
        // An answer is cached under the page shown when it arrives. Replaying a cached answer
        // through this method finds the key present, so the answer is neither re-added nor treated
        // as new.
        if (isNewAns) {
            _rankRangeCache.Add(_currRankPage, ans);
        }

        // display my info
        if (ans.reqMyRank == true) {
            // My rank and score are overwritten only from answers flagged reqMyRank.
            _textMyRank.Text = ans.myRank.rank.ToString();
            _textMyScore.Text = ans.myRank.point.ToString();
        }

        // we need lock.
        _infos.Clear();
        // _infos is rebuilt from this answer before DisplayRankingInfo runs and before the list
        // answer arrives, because that answer matches kill/death data to these rows.
        foreach (RankInfo info in ans.infos) {
            _infos.Add(info);
        }
        // For example, a totalCount of 250 is capped to 100.
        _curTotalRank = Mathf.Min((int)ans.totalCount, _maxDisplayRank);

        // display ranking list.
        DisplayRankingInfo();

        // ranking reward
       if (isNewAns && ans.rewardExist == true)
        {
            // A replayed cached answer still carries rewardExist, so only a new one opens the
            // dialog and credits the reward.
            showRankingRewardDialog(ans.reward.lastRank, ans.reward.rewardBp, ans.reward.rewardGem);
        }

       // ranking rest time
       uint restHour = ans.restSeconds / 3600;
       // restSeconds is split into days and leftover hours, and minutes are dropped. For example,
       // 200000 s gives 55 h, which shows as 2 days and 7 hours.
       uint restDay = restHour / 24;
       restHour %= 24;
       // This text is refreshed from every answer, cached ones included. The kill/death request
       // that follows is sent again even when a cached page is replayed.
       _textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b"), restDay, restHour);

        // request kill/death
        Network.Instance.SendRankListReq(2, ans.infos, ans.myRank, OnRankListAns);
    }

    /// <summary>
    /// Loaded from Resources once and shared by all instances; each reward shows a newly
    /// instantiated copy.
    /// </summary>
    static GameObject _rewardPrefab = null;
    void showRankingRewardDialog(uint lastRank, uint rewardBp, uint rewardGem)
    {
            if (null == _rewardPrefab) {
                _rewardPrefab = Resources.Load("Dialog_RankingReward") as GameObject;
            }
            GameObject go = Instantiate(_rewardPrefab) as GameObject;
            RankingRewardDialog rewardDialog = go.GetComponent<RankingRewardDialog>();
            // false selects the deathmatch notice; the dialog itself credits the BP or gem reward.
            rewardDialog.Show(false, lastRank, rewardBp, rewardGem);
    }

    void OnRankListAns(RankListAns ans) {
        if (gameObject.active == false) {
            return;
        }

        // cache
        if (_rankListCache.ContainsKey(_currRankPage) == false) {
            // Cached under the current page like range answers, so paging must stay blocked while
            // a request is pending.
            _rankListCache.Add(_currRankPage, ans);
        }

        // I need lock.
        foreach (RankInfo data in ans.infos) {
            // write my record
            string[] names = data.name.Split('+');
            // A name with more than two '+'-separated parts counts as the player's own record when
            // its first part equals the configured id and its second equals the displayed
            // character name.
            if (names.Length > 2 && names[0] == JDConfig.Instance._id && names[1] == _textMyName.Text) {
                uint kill = 0;
                uint death = 0;
                if (data.exist == true) {
                    // point packs two values: the high 32 bits are kills and the low 32 bits hold
                    // uint.MaxValue minus deaths. For example, (5 << 32) | (uint.MaxValue - 3)
                    // shows 5/3. Entries with exist false show 0/0.
                    kill = (uint)(data.point >> 32);
                    death = uint.MaxValue - (uint)(data.point);
                }
                _textMyKD.Text = kill.ToString() + "/" + death.ToString();
            }

            // find output pointer.
            for (int i = 0; i < _infos.Count; i++) {
                // Rows are matched by the full name string. The first matching row gets the value,
                // and entries with no match are skipped.
                if (_infos[i].name == data.name) {
                    uint kill = 0;
                    uint death = 0;
                    if (data.exist == true) {
                        kill = (uint)(data.point >> 32);
                        death = uint.MaxValue - (uint)(data.point);
                    }
                    _rankingKillDeath[i].Text = kill.ToString() + "/" + death.ToString();
                    break;
                }
            }
        }

        // hide waiting spinner
        showSpinner(false);
    }

    void DisplayRankingInfo() {
        // This is ceiling division: 23 ranks at 5 per page gives 4 + 1 = 5 pages. Zero ranks shows
        // as page 1 of 1.
        int totalPage = _curTotalRank / _rankPerPage + (_curTotalRank % _rankPerPage > 0 ? 1 : 0);
        if (totalPage == 0) totalPage = 1;
        _rankPageInfo.Text = _currRankPage.ToString() + "/" + totalPage.ToString();

        for (int i = 0; i < _infos.Count; i++) {
            // "character name" + guild name + cc + id
            string[] names = _infos[i].name.Split('+');
            // Names with fewer than four '+'-separated parts show a blank name in the default
            // font.
            if (names.Length < 4) {
                _rankingName[i].SetFont(TorchStringTable.Instance.GetDefaultFont(), TorchStringTable.Instance.GetDefaultFontMaterial());
                _rankingName[i].Text = string.Empty;
            }
            else {
                // names[2] is parsed as the language id for the font. A failed parse leaves cc at
                // 0, since TryParse overwrites its out argument.
                int cc = (int)TorchStringTable.GetLangId(); // default value
                int.TryParse(names[2], out cc);
                TorchStringTable.LangID langId = (TorchStringTable.LangID)cc;
                _rankingName[i].SetFont(TorchStringTable.Instance.GetFont(langId), TorchStringTable.Instance.GetFontMaterial(langId));
                // The second part is the text shown for the row.
                _rankingName[i].Text = names[1];
            }
            _rankingRank[i].Text = _infos[i].rank.ToString();
            _rankingScore[i].Text = _infos[i].point.ToString();
            // Kill/death is blanked here and filled in later by OnRankListAns.
            _rankingKillDeath[i].Text = string.Empty;
        }

        // Rows beyond the answer's entries are cleared, so a short last page leaves no stale rows.
        for (int i = _infos.Count; i < _rankPerPage; i++) {
            _rankingRank[i].Text = string.Empty;
            _rankingName[i].Text = string.Empty;
            _rankingScore[i].Text = string.Empty;
            _rankingKillDeath[i].Text = string.Empty;
        }
    }

    /// <summary>
    /// This assumes the previous page's range and list answers are both cached, so paging waits
    /// while the spinner shows.
    /// </summary>
    public void OnClickPrevPage() {
        // Page 1 is the lower bound; the previous page is shown by replaying both of its cached
        // answers.
        if (_currRankPage == 1 || _rankingTableSpinner.gameObject.active) return;

        _currRankPage--;

        OnRankRangeAns(_rankRangeCache[_currRankPage]);
        OnRankListAns(_rankListCache[_currRankPage]);
    }

    public void OnClickNextPage() {
        // Uses the same page count as DisplayRankingInfo but without the minimum of 1, so with no
        // ranks the view stays on page 1.
        int totalPage = _curTotalRank / _rankPerPage + (_curTotalRank % _rankPerPage > 0 ? 1 : 0);
        if (_currRankPage >= totalPage || _rankingTableSpinner.gameObject.active) return;

        _currRankPage++;

        // An uncached page is requested as ranks (page-1)*5+1 to page*5 without my-rank data, with
        // the spinner shown until its list answer arrives. A cached page replays both stored
        // answers at once.
        if (_rankRangeCache.ContainsKey(_currRankPage) == false) {
            Network.Instance.SendRankRangeReq(1, (_currRankPage - 1) * _rankPerPage + 1, _currRankPage * _rankPerPage, false, OnRankRangeAns);
            showSpinner(true);
        }
        else {
            OnRankRangeAns(_rankRangeCache[_currRankPage]);
            OnRankListAns(_rankListCache[_currRankPage]);
        }
    }

    void refreshGoldGemBP() {
        MenuManager.Instance.UpdateUI_Gold();
    }

    public void OnBtnStart() {
        // Switches to online deathmatch and sets _enterLevel before the enter-room request, so
        // destroying the lobby keeps the connection.
        Network.Instance._offlineMode = false;
        JDConfig.Instance._isNetworkPlay = true;
        JDConfig.Instance._roomType = RoomType.DeathMatch;
        _enterLevel = true;
        Network.Instance.SendEnterRoomReq(0, true, JDConfig.Instance._roomType, _maxPlayerCount, _timeLimitInMinutes, _targetScore);
    }

    void showRankingRewards() {
        // Fills nine reward rows with fixed gem amounts: ranks 1 to 5 get 100, 60, 40, 30 and 20,
        // and the percentage tiers get 10, 5, 2 and 1. Each row needs a child named UI_Price
        // carrying a PriceController.
        string rankUnit = TorchStringTable.Instance.GetString("rank_unit");

        {
            SpriteText txtReward = _rankingRewards[0];
            // English uses ordinals for the first three ranks, while other languages append the
            // rank_unit string to the number.
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "1st";
            }
            else {
                txtReward.Text = string.Format("{0}{1}", 1, rankUnit);
            }

            // rank1 price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(100);
        }

        {
            SpriteText txtReward = _rankingRewards[1];
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "2nd";
            }
            else {
                txtReward.Text = string.Format("{0}{1}", 2, rankUnit);
            }

            // rank2 price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(60);
        }

        {
            SpriteText txtReward = _rankingRewards[2];
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "3rd";
            }
            else {
                txtReward.Text = string.Format("{0}{1}", 3, rankUnit);
            }

            // rank3 price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(40);
        }

        {
            SpriteText txtReward = _rankingRewards[3];
            // Ranks 4 and 5 use the number plus rank_unit in every language.
            txtReward.Text = string.Format("{0}{1}", 4, rankUnit);

            // rank4 price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(30);
        }

        {
            SpriteText txtReward = _rankingRewards[4];
            txtReward.Text = string.Format("{0}{1}", 5, rankUnit);

            // rank5 price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(20);
        }

        {
            SpriteText txtReward = _rankingRewards[5];
            // Percentage tiers use a leading '-' in English and '~' otherwise.
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "-10%";
            }
            else {
                txtReward.Text = "~10%";
            }

            // top 10% price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(10);
        }

        {
            SpriteText txtReward = _rankingRewards[6];
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "-30%";
            }
            else {
                txtReward.Text = "~30%";
            }

            // top 30% price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(5);
        }

        {
            SpriteText txtReward = _rankingRewards[7];
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "-50%";
            }
            else {
                txtReward.Text = "~50%";
            }

            // top 50% price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(2);
        }

        {
            SpriteText txtReward = _rankingRewards[8];
            if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English) {
                txtReward.Text = "-100%";
            }
            else {
                txtReward.Text = "~100%";
            }

            // top 100% price object
            Transform priceObject = txtReward.transform.FindChild("UI_Price");
            PriceController priceCtrl = priceObject.GetComponent<PriceController>();
            priceCtrl.SetPrice_Gem(1);
        }
    }

    public void OnFastEnterFailed() {
        // This dialog is offered when a fast entry finds no room, and its OK button calls
        // CreateRoom.
        ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
        dialog._textMessage.Text = TorchStringTable.Instance.GetString("not_avail_room");
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
        dialog._btnCancel.Text = TorchStringTable.Instance.GetString("cancel");
        dialog._callbackOK = CreateRoom;
        dialog.Show(true);
    }
    void CreateRoom(ModalDialogController dialog) {
        // Repeats OnBtnStart's enter-room request with the same settings, but with false as the
        // second argument.
        Network.Instance.SendEnterRoomReq(0, false, JDConfig.Instance._roomType, _maxPlayerCount, _timeLimitInMinutes, _targetScore);
    }

    void Update() {  }
}
