/*
 * Runs the startup splash sequence. A coroutine waits for RalratiaManager, shows the publisher
 * logo, then the second logo, then the game logo while the start scene loads additively; Update
 * fills the loading bar from that load's progress. Once loading ends and MenuManager.Instance
 * exists, banners appear and a touch prompt blinks, and tapping the game logo calls OnStartGame,
 * which stops the coroutine and destroys the splash objects. Update also attaches the logos to the
 * UI camera the first time UIManager.instance exists. Escape quits only after that tap handler is
 * wired.
 */
using UnityEngine;
using System.Collections;
using System;

public class LogoSceneHandler : MonoBehaviour
{
	public UIButton _publisherLogo;
	public UIButton _booleanLogo;
	public UIButton _gameLogo;
	public UIButton _langBI;
	public UIButton _btnPrivacyPolicy;
	public UIButton _imgLoading;
	public UIButton _imgLoadingBg;
	public SpriteText _textVersion;
	public GameObject _uiManager;
	public Transform _uiCamera;
	public SpriteText _textTouchScreen;	
	
	public Material _matBI_English;
	public Material _matBI_Korean;
	public Material _matBI_Japanese;
	public Material _matBI_Chinese_Simplified;
	public Material _matBI_Chinese_Traditional;
	
	
	AsyncOperation _op;
	
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad( this );
		
		DontDestroyOnLoad(_gameLogo.gameObject);
		DontDestroyOnLoad(_publisherLogo.gameObject);
		DontDestroyOnLoad(_booleanLogo.gameObject);
		DontDestroyOnLoad(_langBI.gameObject);		
		
		
		// Widths scale with how much wider the screen is than the default ratio; a 1.78 camera
		// aspect against a default of 1.5 widens each logo by about 1.19.
		float aspect = (float)Camera.mainCamera.aspect/(float)UIManager._defaultAspectRatio;
		_publisherLogo.width *= aspect;
		_booleanLogo.width *= aspect;
		_gameLogo.width *= aspect;
		_langBI.width *= aspect;
		
		
		// All four start hidden so the coroutine can reveal them one at a time.
		_publisherLogo.gameObject.SetActiveRecursively(false);
		_booleanLogo.gameObject.SetActiveRecursively(false);
		_gameLogo.gameObject.SetActiveRecursively(false);
		_langBI.gameObject.SetActiveRecursively(false);
	}
	
	void Start()
	{
		_publisherLogo.transform.parent = null;
		_booleanLogo.transform.parent = null;
		_gameLogo.transform.parent = null;

        RalratiaManager.Instance.Init();
        StartCoroutine("Process_ShowLogo");
	}
	
	IEnumerator Process_ShowLogo()
	{
		// Nothing is shown until RalratiaManager finishes initializing, since its language and
		// banner calls are used below.
		while (!RalratiaManager.Instance.IsInited())
		{
			yield return null;
		}	
			
		_publisherLogo.gameObject.SetActiveRecursively(true);
		// The first UI manager is destroyed once the first logo is up, so Update's camera hookup
		// waits for a UIManager.instance to exist.
		Destroy(_uiManager);
		_uiManager = null;
		
		
		yield return new WaitForSeconds(0.8f);
		
		_publisherLogo.gameObject.SetActiveRecursively(false);		
		_booleanLogo.gameObject.SetActiveRecursively(true);
		
		
		TorchLogger.Log("[DEBUG] here wait 2.5 seconds.");
		yield return new WaitForSeconds(1.5f);
		
		
		_booleanLogo.gameObject.SetActiveRecursively(false);
		_gameLogo.gameObject.SetActiveRecursively(true);
		
        // The bar starts empty; while it stays active, Update keeps widening it to the load
        // operation's progress.
        _imgLoading.TruncateRight(0.0f);        
        _imgLoadingBg.gameObject.active = true;

        _textVersion.Text = "v 1.0.1";
		
		// Loaded additively so the splash objects stay on screen beside the start scene.
		_op = Application.LoadLevelAdditiveAsync("JawDropper_Start");
		
		TorchStringTable.LangID langID = TorchStringTable.GetLangId();
	
		// The privacy button appears when either the device language starts with "en" or the
		// string table language is English.
		if (RalratiaManager.Instance.GetDeviceLanguage().Substring(0, 2) == "en" || langID == TorchStringTable.LangID.e_English)
		{
			_btnPrivacyPolicy.gameObject.SetActiveRecursively(true);
		}
		else
		{
			_btnPrivacyPolicy.gameObject.SetActiveRecursively(false);
		}
		
		
		// The brand image material follows the string table language; any language not listed here
		// gets the English material.
		if (langID == TorchStringTable.LangID.e_Korean)
		{
			_langBI.SetMaterial(_matBI_Korean);
		}
		else if (langID == TorchStringTable.LangID.e_Japanese)
		{
			_langBI.SetMaterial(_matBI_Japanese);
		}
		else if (langID == TorchStringTable.LangID.e_Chinese_Simplified)
		{
			_langBI.SetMaterial(_matBI_Chinese_Simplified);
		}
		else if (langID == TorchStringTable.LangID.e_Chinese_Traditional)
		{
			_langBI.SetMaterial(_matBI_Chinese_Traditional);
		}
		else
		{
			_langBI.SetMaterial(_matBI_English);
		}
        _langBI.gameObject.SetActiveRecursively(true);
        _textTouchScreen.gameObject.active = true;
        // The prompt stays blank until the string table's default font is applied after loading.
        _textTouchScreen.Text = String.Empty;
        
        while (!_op.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }
        
        // Finishing the load is not enough; the banners and prompt wait until MenuManager.Instance
        // is also set.
        while (null == MenuManager.Instance)
        {
            yield return new WaitForSeconds(0.1f);
        }

        RalratiaManager.Instance.ShowLiveButton(true);
        RalratiaManager.Instance.ShowFullBanner_1(true);
        
        _textTouchScreen.GetComponentInChildren<SpriteText>().SetFont(TorchStringTable.Instance.GetDefaultFont(),
            TorchStringTable.Instance.GetDefaultFontMaterial());
       
        _textTouchScreen.Text = TorchStringTable.Instance.GetString("touch_screen", true);
		// Wiring the game logo makes it the start button, and it is also what enables
		// Escape-to-quit in UpdateInput.
		_gameLogo.methodToInvoke = "OnStartGame";
		_gameLogo.scriptWithMethodToInvoke = this;
		
		_imgLoading.gameObject.SetActiveRecursively(false);
		
		// This blink loop never ends by itself; it stops only when OnStartGame stops the coroutine
		// by name.
		while (true)
		{
			_textTouchScreen.gameObject.active = false;
			yield return new WaitForSeconds(0.5f);
			_textTouchScreen.gameObject.active = true;
			yield return new WaitForSeconds(0.5f);
		}
	}

    void OnStartGame()
    {
        StopCoroutine("Process_ShowLogo");
        enabled = false;

        RalratiaManager.Instance.ShowLiveButton(false);
		RalratiaManager.Instance.ShowFullBanner_1(false);
		RalratiaManager.Instance.ShowFullBanner_2(true);

        _gameLogo.gameObject.SetActiveRecursively(false);
        
		Destroy( _gameLogo.gameObject );
		Destroy( _publisherLogo.gameObject );
		Destroy( _booleanLogo.gameObject );
		Destroy( _langBI.gameObject );
		Destroy( gameObject );
	}
	
	void Update()
	{
        UpdateInput();
		
		// Runs once: after _uiCamera is set this block is skipped.
		if (null == _uiCamera && null != UIManager.instance)
		{
			Camera cam = UIManager.instance.uiCameras[0].camera;

			_uiCamera = cam.transform;
			
			// Each logo is parented to the camera to get an identity rotation one unit in front of
			// it, then detached so it keeps that world pose without following the camera.
			_publisherLogo.transform.parent = _uiCamera;
			_publisherLogo.transform.localRotation = Quaternion.identity;
			_publisherLogo.transform.localPosition = Vector3.forward * 1.0f;
			_publisherLogo.RenderCamera = cam;
			_publisherLogo.transform.parent = null;
			
			_booleanLogo.transform.parent = _uiCamera;
			_booleanLogo.transform.localRotation = Quaternion.identity;
			_booleanLogo.transform.localPosition = Vector3.forward * 1.0f;
			_booleanLogo.RenderCamera = cam;
			_booleanLogo.transform.parent = null;
			
			_gameLogo.transform.parent = _uiCamera;
			_gameLogo.transform.localRotation = Quaternion.identity;
			_gameLogo.transform.localPosition = Vector3.forward * 1.0f;
			_gameLogo.RenderCamera = cam;
			
			_btnPrivacyPolicy.RenderCamera = cam;
			_imgLoading.RenderCamera = cam;
			_imgLoadingBg.RenderCamera = cam;
            _textVersion.RenderCamera = cam;
			_gameLogo.transform.parent = null;
		}
		
		if (null != _op && _imgLoading.gameObject.active)
        {
            _imgLoading.TruncateRight(_op.progress);    
		}
	}
	
	void UpdateInput()
	{
		// Escape does nothing until the game logo has its tap handler, that is, until loading has
		// finished.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (null != _gameLogo.scriptWithMethodToInvoke && _gameLogo.methodToInvoke.Length > 0)
			{
				AudioManager.Instance.Pause();
				Application.Quit();
			}
		}	
	}
	
	void OnBtnPrivacy()
	{
		string str;
		
		
		str = "http://us.publisher.example/news.php?m=policy"; 
		
		Application.OpenURL(str);
	}
}
