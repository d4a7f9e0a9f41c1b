/*
 * Holds the localized string table and the per-language font assets. The static GetLangId resolves
 * the language once and caches it. Awake and SetLangId fill the lookup dictionary and pick the
 * matching font context. The component survives scene loads, and GetLangId can be called before
 * any instance exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TorchStringTable : MonoBehaviour
{
	/// <summary>
	/// A font asset plus its two materials for one language.
	/// </summary>
	[Serializable]
	public class FontContext
	{
		public TextAsset _font;
		public Material _fontMat;
		public Material _fontMatDrawAlways;
	}

	[Serializable]	
	public enum LangID {
		e_None,
		e_Korean,
		e_English,
		e_Japanese,
		e_Chinese_Simplified,
		e_Chinese_Traditional,
	};

	// support custom fonts
	public FontContext _koreanFont;
	public FontContext _englishFont;
	public FontContext _japaneseFont;
	public FontContext _chineseSimplifiedFont;
	public FontContext _chineseTraditionalFont;

	/// <summary>
	/// Set by buildLookUpTable to the font context of the current language.
	/// </summary>
	[HideInInspector]
	public FontContext _currFontContext;

	private static TorchStringTable _instance = null;
	private static LangID _langId = LangID.e_None;
	private Dictionary<string, string> Table = new Dictionary<string, string>();

	/// <summary>
	/// Falls back to a scene search when Awake has not run yet, and returns null if no
	/// TorchStringTable exists.
	/// </summary>
	public static TorchStringTable Instance
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(TorchStringTable)) as TorchStringTable;
				if (_instance == null) {
					return null;
				}
			}

			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(this.transform.gameObject);
		
		buildLookUpTable();

	}

	/// <summary>
	/// Clears and refills Table for the current language. A value outside the switch leaves the
	/// table empty and the font context unchanged.
	/// </summary>
	void buildLookUpTable()
	{
		Table.Clear();

		LangID langId = GetLangId();

		switch (langId) {
			case LangID.e_Korean: {
				_currFontContext = _koreanFont;
				TorchLocalizedStringTable.BuildStringTable_e_Korean(Table);
			} break;
			case LangID.e_English: {
				_currFontContext = _englishFont;
				TorchLocalizedStringTable.BuildStringTable_e_English(Table);
			} break;
			case LangID.e_Japanese: {
				_currFontContext = _japaneseFont;
				TorchLocalizedStringTable.BuildStringTable_e_Japanese(Table);
			} break;
			case LangID.e_Chinese_Simplified: {
				_currFontContext = _chineseSimplifiedFont;
				TorchLocalizedStringTable.BuildStringTable_e_Chinese_Simplified(Table);
			} break;
			case LangID.e_Chinese_Traditional: {
				_currFontContext = _chineseTraditionalFont;
				TorchLocalizedStringTable.BuildStringTable_e_Chinese_Traditional(Table);
			} break;
		}
	}

	/// <summary>
	/// Resolution order is the cached value, then the saved Settings_Lang, then the system language
	/// with English as the default. A detected value is saved and flushed so detection happens only
	/// once.
	/// </summary>
	public static LangID GetLangId()
	{
		if (_langId == LangID.e_None) {
			_langId = (LangID)PridaRix.JDGameData.Settings_Lang;
			if (_langId == LangID.e_None) {
				_langId = LangID.e_English;

				switch (Application.systemLanguage) {
					case SystemLanguage.Korean: {
						_langId = LangID.e_Korean;
					} break;
					case SystemLanguage.Japanese: {
						_langId = LangID.e_Japanese;
					} break;
					// Chinese is split by the platform locale string: zh_CN or zh-Hans select
					// Simplified, and anything else selects Traditional.
					case SystemLanguage.Chinese: {
						string currentLanguage = RalratiaBinding.getCurrentLanguage();
						if (("zh_CN" == currentLanguage) ||
							("zh-Hans" == currentLanguage)) {
							_langId = LangID.e_Chinese_Simplified;
						} else {
							// system language is traditional chinese
							// or we cannot get proper info
							_langId = LangID.e_Chinese_Traditional;
						}
						
						TorchLogger.Log("[DEBUG] currentLanguage = " + currentLanguage);

					} break;
				}
				
				PridaRix.JDGameData.Settings_Lang = (int)_langId;
				PridaRix.JDGameData.FlushSettings();
			}
		}
		return _langId;
	}

	/// <summary>
	/// Rebuilds the table only when the language actually changes, then persists the new choice.
	/// </summary>
	public static void SetLangId(LangID langId)
	{
		if (_langId != langId) {
			_langId = langId;
			Instance.buildLookUpTable();

			PridaRix.JDGameData.Settings_Lang = (int)_langId;
			PridaRix.JDGameData.FlushSettings();
		}
	}
		
	/// <summary>
	/// A missing key returns "[NO_KEY] " plus the key instead of throwing. With parseMultiLine, the
	/// two-character sequence backslash-n in stored text becomes a real line break.
	/// </summary>
	public string GetString(string key, bool parseMultiLine = true)
	{
		string foundStr = string.Empty;

		if (!Table.TryGetValue(key, out foundStr))
		{
			return "[NO_KEY] " + key;		
		}
		
		return parseMultiLine ? foundStr.Replace("\\n", "\n") : foundStr;
	}

	/// <summary>
	/// Unknown language ids fall back to the English font; the two material getters below follow
	/// the same rule.
	/// </summary>
	public TextAsset GetFont(LangID langId)
	{
		
		switch (langId) {
			case LangID.e_Korean: return _koreanFont._font;
			case LangID.e_Japanese: return _japaneseFont._font;
			case LangID.e_English: return _englishFont._font;
			case LangID.e_Chinese_Traditional: return _chineseTraditionalFont._font;
			case LangID.e_Chinese_Simplified: return _chineseSimplifiedFont._font;
		}

		return _englishFont._font;
	}

	public Material GetFontMaterial(LangID langId)
	{
		switch (langId) {
			case LangID.e_Korean: return _koreanFont._fontMat;
			case LangID.e_Japanese: return _japaneseFont._fontMat;
			case LangID.e_English: return _englishFont._fontMat;
			case LangID.e_Chinese_Traditional: return _chineseTraditionalFont._fontMat;
			case LangID.e_Chinese_Simplified: return _chineseSimplifiedFont._fontMat;
		}
		
		return _englishFont._fontMat;
	}

	public Material GetFontMaterial_DrawAlways(LangID langId)
	{
		switch (langId) {
			case LangID.e_Korean: return _koreanFont._fontMatDrawAlways;
			case LangID.e_Japanese: return _japaneseFont._fontMatDrawAlways;
			case LangID.e_English: return _englishFont._fontMatDrawAlways;
			case LangID.e_Chinese_Traditional: return _chineseTraditionalFont._fontMatDrawAlways;
			case LangID.e_Chinese_Simplified: return _chineseSimplifiedFont._fontMatDrawAlways;
		}
		
		return _englishFont._fontMatDrawAlways;
	}

	/// <summary>
	/// These use GetLangId, so they follow any change made through SetLangId.
	/// </summary>
	public TextAsset GetDefaultFont()
	{
		return GetFont(GetLangId());
	}

	public Material GetDefaultFontMaterial()
	{
		return GetFontMaterial(GetLangId());
	}

	public Material GetDefaultFontMaterial_DrawAlways()
	{
		return GetFontMaterial_DrawAlways(GetLangId());
	}
}
