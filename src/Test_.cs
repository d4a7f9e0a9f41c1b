/*
 * Test screen for the native bindings. Start registers three banner IDs and three purchase items,
 * sends the CPI connect and shows the device UUID in m_Text. OnGUI draws a grid of 100×40 buttons,
 * each calling one binding, until the exit button hides them. CheckFullBannerClose reloads and
 * shows banner 1157 when it exists.
 */
using UnityEngine;

public class Test_ : MonoBehaviour
{
    private bool m_bShow = true;

    public void CheckFullBannerClose(string bannerID)
    {
        Debug.Log("CheckFullBannerClose() : " + bannerID);

        // Checks the banner exists before loading and showing it; off iPhone existBannerID is
        // false, so nothing happens.
        if (RalratiaBinding.existBannerID("1157"))
        {
            RalratiaBinding.loadBannerID("1157");
            RalratiaBinding.showBannerID("1157");
        }
    }

    public int iapcount;

    public GUIText m_Text;
    public GUIText m_Count;
    // Use this for initialization
    void Start()
    {
        // The banner calls run in the order create, add the IDs, then initBannerConnet.
        RalratiaBinding.createNewsBanner();
        RalratiaBinding.addBannerAddressID("1158", 1, -1);
        RalratiaBinding.addBannerAddressID("1159", 1, -1);
        // 1157 uses newstype 2 and direction 1 (Down), while 1158 and 1159 use newstype 1 and
        // direction -1.
        RalratiaBinding.addBannerAddressID("1157", 2, (int)RalratiaBinding.GVDirection.Down);
        RalratiaBinding.initBannerConnet();

        RalratiaBinding.sendCPIConnect();

        Debug.Log("Rowan - Start ResetNotification()");
        // m_Text must be assigned; off iPhone it shows SystemInfo.deviceUniqueIdentifier through
        // getUUID's fallback.
        m_Text.text = RalratiaBinding.getUUID();

        RalratiaBinding.initPurchases();
        // Items are registered with sequence numbers 1, 2 and 3, while the buy buttons below
        // request 0, 1 and 2.
        RalratiaBinding.addPurchasesItem(1, "SPIAP_1");
        RalratiaBinding.addPurchasesItem(2, "SPIAP_2");
        RalratiaBinding.addPurchasesItem(3, "SPIAP_3");

        Debug.Log("CheckDevice:" + RalratiaBinding.checkDevice());
        Debug.Log("Rowan - Start()");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // After Exit game is pressed, every later OnGUI call returns here and no buttons are
        // drawn.
        if (!m_bShow)
        {
            return;
        }

        // Buttons sit in rows at y 20, 80, 140 and 200 and in columns at x 0, 120, 240 and 360,
        // leaving 20-pixel gaps between them.
        if (GUI.Button(new Rect(0.0f, 20.0f, 100.0f, 40.0f), "full Banner 1"))
        {
            RalratiaBinding.loadBannerID("1158");
            RalratiaBinding.showBannerID("1158");
        }
        if (GUI.Button(new Rect(120.0f, 20.0f, 100.0f, 40.0f), "full Banner 2"))
        {
            RalratiaBinding.loadBannerID("1159");
            RalratiaBinding.showBannerID("1159");
        }
        if (GUI.Button(new Rect(240.0f, 20.0f, 100.0f, 40.0f), "Normal Banner"))
        {
            RalratiaBinding.loadBannerID("1157");
            RalratiaBinding.showBannerID("1157");
        }
        if (GUI.Button(new Rect(360.0f, 20.0f, 100.0f, 40.0f), "Open Review"))
        {
            RalratiaBinding.openReview();

        }

        if (GUI.Button(new Rect(0.0f, 80.0f, 100.0f, 40.0f), "Item Buy - 1"))
        {
            RalratiaBinding.requestProductData(0);
        }
        if (GUI.Button(new Rect(120.0f, 80.0f, 100.0f, 40.0f), "Item Buy - 2"))
        {
            RalratiaBinding.requestProductData(1);
        }
        if (GUI.Button(new Rect(240.0f, 80.0f, 100.0f, 40.0f), "Item Buy - 3"))
        {
            RalratiaBinding.requestProductData(2);
        }
        if (GUI.Button(new Rect(360.0f, 80.0f, 100.0f, 40.0f), "Show RalratiaLive"))
        {
            RalratiaBinding.ShowLive(true);
        }

        if (GUI.Button(new Rect(0.0f, 200.0f, 100.0f, 40.0f), "Exit game"))
        {
            // Set before exitGame, so the GUI disappears even on platforms where exitGame does
            // nothing.
            m_bShow = false;

            RalratiaBinding.exitGame();
        }
        if (GUI.Button(new Rect(0.0f, 140.0f, 100.0f, 40.0f), "request Ralratia"))
        {
            RalratiaBinding.RequestLogin();
        }

        if (GUI.Button(new Rect(120.0f, 140.0f, 100.0f, 40.0f), "DBT Show"))
        {
            RalratiaBinding.DBT_SHOW();
        }
        if (GUI.Button(new Rect(240.0f, 140.0f, 100.0f, 40.0f), "DBT Hide"))
        {
            RalratiaBinding.DBT_HIDE();
        }
        if (GUI.Button(new Rect(360.0f, 140.0f, 100.0f, 40.0f), "Profile"))
        {
            // Sends AWC_Host, which reaches native code as 0.
            RalratiaBinding.sendProfileData(RalratiaBinding.GVCHostType.AWC_Host);
        }
    }
}
