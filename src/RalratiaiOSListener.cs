/*
 * Receives string callbacks, by method name, for purchase results, exit, banner close and the
 * profile flow, and stays alive across scene loads. A completed purchase adds its parsed argument
 * to a Test_ counter and shows the new total. Profile accept and pass call
 * RalratiaManager.SetInitOK, except that once a profile has been shown, later pass callbacks are
 * ignored.
 */
using UnityEngine;

public class RalratiaiOSListener : MonoBehaviour
{
    void Start()
    {
		DontDestroyOnLoad(this.gameObject);
    }
    
    void Update()
    {   
    }

    /// <summary>
    /// Static, so it is shared by every instance for the life of the process; nothing here resets
    /// it after OnProfileShow sets it.
    /// </summary>
    static bool _isNowShowed = false;

    public Test_ m_test;

    public void OnPurchasesComplete(string strItemID)
    {
        Debug.Log("[Unity3D] Rowan - Call OnPurchasesComplete() strItemID=" + strItemID);

        // int.Parse throws on a non-numeric argument, and m_test must be assigned. The parsed
        // value is added to the count: for example, "2" raises a count of 3 to 5.
        m_test.iapcount += int.Parse(strItemID);
        
        m_test.m_Count.text = "count : " + m_test.iapcount.ToString();        
    }

    public void OnPurchasesError(string strError)
    {
        // int.Parse throws if strError is not a number; a value of 2 reaches an empty block, so
        // every code has the same effect.
        if (int.Parse(strError) == 2)
        {
        }
    }
    
    public void GoExitRalratia(string strError)
    {
		// Pauses audio before calling Application.Quit.
		AudioManager.Instance.Pause();
        Application.Quit();
    }
    
    void OnApllicationQuit()
    {
        Debug.Log("[Unity] OnApllicationQuit");
    }
	
	
	public void FullBanner1_Close( string CloseID )
	{
		RalratiaManager.Instance.ShowPartialBanner(true);
	}
	
	
	/* iOS Profile Callback */
	public void OnProfileShow( string id )
	{
		_isNowShowed = true;
		TorchLogger.Log("[DEBUG] recv ralratia callback - OnProfileShow");
	}
	
	public void OnProfilePass( string id )
	{
		// Once OnProfileShow has run, this returns early and SetInitOK is not called from here.
		if (_isNowShowed)
		{
			TorchLogger.Log("[DEBUG] ignore ralratia callback - OnProfilePass");
			return;
		}
		TorchLogger.Log("[DEBUG] recv ralratia callback - OnProfilePass");
	    RalratiaManager.Instance.SetInitOK();
	}
	
	public void OnProfileAccept( string id )
	{
		TorchLogger.Log("[DEBUG] recv ralratia callback - OnProfileAccept");
	    // Calls SetInitOK whether or not a profile was shown.
	    RalratiaManager.Instance.SetInitOK();
	}
}
