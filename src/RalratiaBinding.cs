/*
 * Static bridge to native iOS functions linked into the player. Each public wrapper calls its
 * extern only when Application.platform is IPhonePlayer. On other platforms the void wrappers do
 * nothing, and the others return a fixed fallback: null for strings, false for bools, 0 for
 * checkDevice, and SystemInfo.deviceUniqueIdentifier for getUUID. The calls cover device info,
 * profile and CPI reporting, local notifications, news banners, purchases, the live login overlay
 * and exiting.
 */
using Prime31;
using UnityEngine;

public class RalratiaBinding
{
    /// <summary>
    /// Passed straight to _sendProfileData, so these values reach native code as their underlying
    /// ints (AWC_Host 0, IDC_Host 1); renumbering them changes what is sent.
    /// </summary>
    public enum GVCHostType
    {
        AWC_Host = 0,
        IDC_Host = 1,
    }

    /// <summary>
    /// Values 0 and 1; no method in this class takes this type.
    /// </summary>
    public enum GVAppType
    {
        Portrait = 0,
        Landscape = 1,
    }

    /// <summary>
    /// Callers cast these to int for the direction argument of addBannerAddressID; for example,
    /// Down is sent as 1.
    /// </summary>
    public enum GVDirection
    {
        Up = 0,
        Down = 1,
    }

    /// <summary>
    /// "__Internal" resolves to functions linked into the iOS player itself. Calling these externs
    /// on other platforms fails at runtime, which is why every wrapper below checks the platform
    /// first.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getCurrentLanguage();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getOsVersion();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getPhoneModel();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getVersion();
    /// <summary>
    /// Returns an int, but sendProfileData discards it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern int _sendProfileData(GVCHostType hosttype);
    /// <summary>
    /// This and the two CPI externs after it return strings that their wrappers discard.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _sendCPIConnect();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _CPIResume();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _CPISuspend();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getUUID();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern int _checkDevice();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _registerNotification();
    /// <summary>
    /// The pushID given here is the same string _deleteLocalPush later takes to remove a single
    /// entry; seconds is unsigned, so a negative value cannot be passed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _registerLocalPush(string message, uint seconds, string pushID);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _deleteLocalPush(string pushID);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _deleteAllLocalPush();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _resetNotification();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _SetGameName(string gameName, string mailAddr);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _openReview();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _createNewsBanner();
    /// <summary>
    /// newstype and direction are plain ints with no enum on this side except GVDirection, which
    /// callers cast to int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _addBannerAddressID(string addressId, int newstype, int direction);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _initBannerConnet();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _loadBannerID(string id);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _showBannerID(string id);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _freeBannerID(string id);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern bool _existBannerID(string id);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _initPurchases();
    /// <summary>
    /// Pairs an integer sequence number with a store item ID string; both pass through unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _addPurchasesItem(int itemSeq, string itemID);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _requestProductData(int iItem);
    /// <summary>
    /// The position floats and icon file name pass through unchanged; no conversion happens here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _InitRalratiaLive(float posx, float posy, string IconFileName);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _showLive(bool bShow);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _goRalratiaLive();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern bool _IsLogined();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _requestLogin();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern bool _isDlg();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern bool _isLiveDlg();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getLiveID();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern string _getlivePassword();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _exitGame();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _dbt_show();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void _dbt_hide();

    /// <summary>
    /// Off iPhone this does nothing and the app keeps running, so callers that hide UI before
    /// calling it still see that effect.
    /// </summary>
    public static void exitGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _exitGame();
        }
    }
    /// <summary>
    /// Returns null on every other platform, so callers must handle a null language.
    /// </summary>
    public static string getCurrentLanguage()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getCurrentLanguage();
        }
        return null;
    }
    /// <summary>
    /// Null off iPhone, like the other string getters.
    /// </summary>
    public static string getOsVersion()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getOsVersion();
        }
        return null;
    }
    public static string getPhoneModel()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getPhoneModel();
        }
        return null;
    }
    /// <summary>
    /// Off iPhone this returns null rather than Application.version or any other fallback.
    /// </summary>
    public static string getVersion()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getVersion();
        }
        return null;
    }
    /// <summary>
    /// The int returned by _sendProfileData is dropped, so callers cannot see the native result.
    /// </summary>
    public static void sendProfileData(GVCHostType type)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _sendProfileData(type);
        }
    }
    /// <summary>
    /// The native return string is discarded, so this can only trigger the call and not report
    /// anything back.
    /// </summary>
    public static void sendCPIConnect()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _sendCPIConnect();
        }
    }
    public static void CPIResume()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _CPIResume();
        }
    }
    public static void CPISuspend()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _CPISuspend();
        }
    }
    /// <summary>
    /// Returns 0 on other platforms, so a caller cannot tell a non-iPhone run from a native result
    /// of 0.
    /// </summary>
    public static int checkDevice()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _checkDevice();
        }
        return 0;
    }
    /// <summary>
    /// Unlike the other getters, this never returns null by fallback: off iPhone it uses
    /// SystemInfo.deviceUniqueIdentifier, so the editor and other platforms still get an identifier
    /// string.
    /// </summary>
    public static string getUUID()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getUUID();
        }
        return SystemInfo.deviceUniqueIdentifier;
    }
    public static void registerNotification()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _registerNotification();
        }
    }
    /// <summary>
    /// All three arguments pass through as given, and nothing is sent off iPhone, so scheduled
    /// notifications exist only on that platform.
    /// </summary>
    public static void registerLocalPush(string message, uint seconds, string pushID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _registerLocalPush(message, seconds, pushID);
        }
    }
    /// <summary>
    /// Removes one entry by the pushID used in registerLocalPush; deleteAllLocalPush removes them
    /// all without an ID.
    /// </summary>
    public static void deleteLocalPush(string pushID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _deleteLocalPush(pushID);
        }
    }
    public static void deleteAllLocalPush()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _deleteAllLocalPush();
        }
    }
    public static void resetNotification()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _resetNotification();
        }
    }
    public static void SetGameName(string gameName, string mailaddr)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _SetGameName(gameName, mailaddr);
        }
    }
    public static void openReview()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _openReview();
        }
    }
    public static void createNewsBanner()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _createNewsBanner();
        }
    }
    /// <summary>
    /// Test_ uses this with newstype 1 and direction -1 for two IDs, and newstype 2 with
    /// (int)GVDirection.Down, which is 1, for the third.
    /// </summary>
    public static void addBannerAddressID(string addressid, int newstype, int direction)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _addBannerAddressID(addressid, newstype, direction);
        }
    }
    /// <summary>
    /// Test_ calls this once, after it has added its three banner IDs.
    /// </summary>
    public static void initBannerConnet()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _initBannerConnet();
        }
    }
    public static void loadBannerID(string id)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _loadBannerID(id);
        }
    }
    public static void showBannerID(string id)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _showBannerID(id);
        }
    }
    public static void freeBannerID(string id)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _freeBannerID(id);
        }
    }
    /// <summary>
    /// Returns false off iPhone, so code that checks this before loading and showing a banner does
    /// nothing there.
    /// </summary>
    public static bool existBannerID(string id)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _existBannerID(id);
        }
        return false;
    }
    /// <summary>
    /// Test_ calls this before registering items with addPurchasesItem.
    /// </summary>
    public static void initPurchases()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _initPurchases();
        }
    }
    public static void addPurchasesItem(int iItemSeq, string strItemID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _addPurchasesItem(iItemSeq, strItemID);
        }
    }
    /// <summary>
    /// iItem passes through unchanged; Test_'s buttons send 0, 1 and 2.
    /// </summary>
    public static void requestProductData(int iItem)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _requestProductData(iItem);
        }
    }
    public static void InitRalratiaLive(float x, float y, string IconeName)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _InitRalratiaLive(x, y, IconeName);
        }
    }
    /// <summary>
    /// Test_ calls this with true from its Show RalratiaLive button.
    /// </summary>
    public static void ShowLive(bool bshow)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _showLive(bshow);
        }
    }
    public static void GoRalratiaLive()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _goRalratiaLive();
        }
    }
    /// <summary>
    /// False on every non-iPhone platform, so login state always reads as logged out there.
    /// </summary>
    public static bool IsLogined()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _IsLogined();
        }
        return false;
    }
    public static void RequestLogin()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _requestLogin();
        }
    }
    /// <summary>
    /// This and IsLiveDlg both report false off iPhone, so no dialog is ever seen as open on other
    /// platforms.
    /// </summary>
    public static bool IsDlg()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _isDlg();
        }
        return false;
    }
    public static bool IsLiveDlg()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _isLiveDlg();
        }
        return false;
    }
    /// <summary>
    /// Returns null off iPhone, as GetLivePassword does.
    /// </summary>
    public static string GetLiveID()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getLiveID();
        }
        return null;
    }
    public static string GetLivePassword()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getlivePassword();
        }
        return null;
    }
    /// <summary>
    /// DBT_SHOW and DBT_HIDE are the only wrappers named in capitals; both only forward to their
    /// externs on iPhone.
    /// </summary>
    public static void DBT_SHOW()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _dbt_show();
        }
    }
    public static void DBT_HIDE()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _dbt_hide();
        }
    }
}
