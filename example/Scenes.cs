// The scenes and Resources the game loads by name, as the Unity project would hold them: each builder
// creates a scene's objects in the order their Awake must run, sets what the scene's inspector holds,
// and leaves the rest to Inspector (blank objects named after the fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
	static class Scenes
	{
		// menu name (as MenuManager and its callers use it) -> controller; "shop" is InvenMenuController in
		// shop mode, "bossraid" has no screen (its button only shows a notice).
		static readonly string[] MenuNames = { "main", "char", "charcreate", "stage", "login", "roomlist", "lobby", "unlimitedtower", "shop", "inven", "skill", "settings", "bossraid" };
		static readonly Type[] MenuControllers = { typeof(MainMenuController), typeof(CharMenuController), typeof(CharCreateMenuController), typeof(SinglePlayMenuController), typeof(LoginMenuController), typeof(RoomListMenuController), typeof(NetworkLobbyMenuController), typeof(UnlimitedTowerMenuController), typeof(InvenMenuController), typeof(InvenMenuController), typeof(SkillMenuController), typeof(SettingsMenuController), null };

		// Resources path -> the component its prefab carries.
		static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
		{
			{ "Dialog_SimpleModal", typeof(ModalDialogController) },
			{ "Dialog_Help", typeof(HelpDialog) },
			{ "Dialog_Support", typeof(SupportDialog) },
			{ "Dialog_OpGift", typeof(OpGiftNoticeDialog) },
			{ "Dialog_RankingReward", typeof(RankingRewardDialog) },
			{ "Dialog_BuyTowerKey", typeof(BuyTowerKeyDialog) },
			{ "Dialog_BuyGem", typeof(NotEnoughGemBuyDialog) },
			{ "Dialog_DeathMatchResult", typeof(DeathMatchResultMenuController) },
			{ "UI_TowerResultMenu", typeof(TowerResultMenuController) },
			{ "UI_TitleMessage", typeof(UIButton) },
			{ "UI_NewAnim", null },
			{ "UI_SkillDisableCap", null },
			{ "UI_Assassin_InputBtns", null },
			{ "UI_Archer_InputBtns", null },
			{ "GainedItem", typeof(UIButton) },
		};

		public static string DataFolder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "data"); }
		}

		public static void Register()
		{
			UnityHost.RegisterScene("JawDropper_Start", BuildStart);
			UnityHost.RegisterScene("JawDropper_Menu", BuildMenu);
			UnityHost.RegisterScene("JawDropper_GameCommon", BuildGameCommon);
			RegisterLevels();
			foreach (KeyValuePair<string, Type> p in Prefabs)
			{
				Type type = p.Value;
				string name = p.Key;
				UnityHost.RegisterResource(name, () => Template(name, type));
			}
			RegisterRaces();
			// the dropped items' meshes, one per category (TorchItemManager.LoadPath_ItemDropPrefab)
			foreach (TorchItemDef.ItemCategory category in Enum.GetValues(typeof(TorchItemDef.ItemCategory)))
			{
				string path = "ItemDrop/" + category;
				UnityHost.RegisterResource(path, () => Make(path.Substring(9), typeof(MeshRenderer)));
			}
			RegisterItemArt();
			for (int i = 0; i < MenuNames.Length; i++)
			{
				Type type = MenuControllers[i];
				string name = MenuNames[i];
				UnityHost.RegisterResource("Menu_" + name, () => Template("Menu_" + name, type));
			}
		}

		// The race prefabs under the paths TorchRaceContext loads: the player's own character (local), the
		// other players' (simulated) and the mobs.
		static void RegisterRaces()
		{
			FieldInfo f = typeof(TorchRaceContext).GetField("_prefabPaths", BindingFlags.Static | BindingFlags.NonPublic);
			foreach (KeyValuePair<TorchRaceContext.eRaceID, string[]> race in (Dictionary<TorchRaceContext.eRaceID, string[]>)f.GetValue(null))
			{
				bool pc = race.Value[0] != null;
				for (int i = 0; i < 2; i++)
				{
					string path = race.Value[i];
					if (path == null)
					{
						continue;
					}
					Type controller = !pc ? typeof(TorchMobAIController) : i == 0 ? typeof(TorchPCLocalController) : typeof(TorchPCSimulatedController);
					bool local = pc && i == 0;
					UnityHost.RegisterResource(path, () => Race(path, controller, pc, local));
				}
			}
		}

		// The art the code loads by an item's name, a blank placeholder each as for ItemDrop: its icon
		// (InvenMenuController.CreateItemIconObject) and its equip mesh (TorchCharacterCustomizer: a
		// weapon under the wearer's class, a part under its class requirement).
		static void RegisterItemArt()
		{
			PridaRix.JDItemTable.GetItemData(TorchItemDef.ItemType.Gold);
			FieldInfo f = typeof(PridaRix.JDItemTable).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic);
			foreach (TorchItemDef.ItemData item in ((Dictionary<TorchItemDef.ItemType, TorchItemDef.ItemData>)f.GetValue(null)).Values)
			{
				string mesh = TorchItemManager.ExtractCommonPrefabName(item.name) + "_EquipMesh";
				List<string> paths = new List<string> { "ItemIcon/" + item.name };
				foreach (TorchItemDef.CharClass c in Enum.GetValues(typeof(TorchItemDef.CharClass)))
				{
					if (item.category == TorchItemDef.ItemCategory.Weapon)
					{
						paths.Add("Weapon/" + c + "/" + mesh);
					}
					else if (item.category.ToString().StartsWith("Cloth_") && c == item.req.classReq)
					{
						paths.Add(item.category + "/" + c + "/" + mesh);
					}
				}
				foreach (string path in paths)
				{
					string name = path.Substring(path.LastIndexOf('/') + 1);
					UnityHost.RegisterResource(path, () => Make(name, typeof(MeshRenderer)));
				}
			}
		}

		static GameObject Race(string path, Type controller, bool pc, bool local)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			go.AddComponent(typeof(Animation));
			go.AddComponent(typeof(CharacterController));
			go.AddComponent(typeof(RootMotionComputer));
			go.AddComponent(typeof(Seeker));
			// The player's controller is off in the prefab; the level scene turns it on
			// (ProtoLevelSceneHandler), so its Start runs there.
			((Behaviour)Inspector.Add(go, controller)).enabled = !local;
			if (pc)
			{
				Inspector.Add(go, typeof(TorchCharacterCustomizer));
			}
			if (local)
			{
				go.AddComponent(typeof(AudioListener));
			}
			return go;
		}

		// A prefab: one object with its component, the fields filled.
		static GameObject Template(string name, Type component)
		{
			GameObject go = new GameObject(name);
			if (component == typeof(SkillMenuController))
			{
				SkillMenu(go);
			}
			else if (component == typeof(SettingsMenuController))
			{
				SettingsMenu(go);
			}
			else if (component != null)
			{
				Inspector.Add(go, component);
			}
			// the dialogs the inventory and the shop open themselves lie hidden in the prefab
			InvenMenuController inven = go.GetComponent<InvenMenuController>();
			if (inven != null)
			{
				inven._enchantItemDialog.gameObject.SetActiveRecursively(false);
				inven._gachaResultDialog.gameObject.SetActiveRecursively(false);
				inven._randomBoxDetailPopup.gameObject.SetActiveRecursively(false);
			}
			// the name popup holds the name field, the level field, the title and the create button
			CharCreateMenuController create = go.GetComponent<CharCreateMenuController>();
			if (create != null)
			{
				foreach (Component c in new Component[] { create._textName, create._textLevel, create._textTitle, create._btnCreate })
				{
					c.transform.parent = create._createPopup;
				}
			}
			// the stage dialog's Normal tab (its name ties with _selectedStageBtn's for the handler)
			SinglePlayMenuController stage = go.GetComponent<SinglePlayMenuController>();
			if (stage != null)
			{
				stage._dialogStageInfo_Normal.scriptWithMethodToInvoke = stage;
				stage._dialogStageInfo_Normal.methodToInvoke = "OnBtnSelectNormalMode";
			}
			if (name == "UI_TitleMessage")
			{
				Make("anim", typeof(MeshRenderer), typeof(SpriteAnimHandler)).transform.parent = go.transform;
			}
			return go;
		}

		// The settings screen's prefab: a language button per language TorchStringTable offers.
		static void SettingsMenu(GameObject go)
		{
			SettingsMenuController menu = (SettingsMenuController)Inspector.AddComponent(go, typeof(SettingsMenuController));
			List<SettingsMenuController.LangContext> langs = new List<SettingsMenuController.LangContext>();
			foreach (TorchStringTable.LangID id in Enum.GetValues(typeof(TorchStringTable.LangID)))
			{
				if (id != TorchStringTable.LangID.e_None)
				{
					SettingsMenuController.LangContext lang = new SettingsMenuController.LangContext();
					lang._langId = id;
					lang._rdoLang = Make("_rdoLang_" + id, typeof(UIButton)).GetComponent<UIButton>();
					lang._rdoLang.transform.parent = go.transform;
					langs.Add(lang);
				}
			}
			menu._langList = langs.ToArray();
			Inspector.Fill(menu);
		}

		// The skill screen's prefab: a button per active skill level under _activeSkillButtons
		// ("Btn_Skill<index><level>"), one per passive skill (with its gauge) under _passiveSkillButtons,
		// and the relocation dialog's groups (the skill groups with more than one skill to choose from),
		// as TorchSkillLevelTable numbers them.
		static void SkillMenu(GameObject go)
		{
			SkillMenuController menu = (SkillMenuController)Inspector.AddComponent(go, typeof(SkillMenuController));
			TorchRaceContext.eRaceID race = TorchRaceContext.eRaceID.e_Assassin;
			menu._activeSkillButtons = Make("_activeSkillButtons");
			menu._activeSkillButtons.transform.parent = go.transform;
			Dictionary<int, List<int>> groups = new Dictionary<int, List<int>>();
			for (uint i = 0; TorchSkillLevelTable.GetSkillLevelData(race, i, 1) != null; i++)
			{
				for (uint lv = 1; TorchSkillLevelTable.GetSkillLevelData(race, i, lv) != null; lv++)
				{
					Make("Btn_Skill" + i + lv, typeof(UIButton)).transform.parent = menu._activeSkillButtons.transform;
				}
				int group = TorchSkillLevelTable.GetSkillLevelData(race, i, 1).SkillGroup;
				if (!groups.ContainsKey(group))
				{
					groups[group] = new List<int>();
				}
				groups[group].Add((int)i);
			}
			menu._passiveSkillButtons = Make("_passiveSkillButtons");
			menu._passiveSkillButtons.transform.parent = go.transform;
			List<SkillMenuController.PassiveSkillButtonPair> passives = new List<SkillMenuController.PassiveSkillButtonPair>();
			foreach (PassiveSkillLevelData row in TorchSkillLevelTable._passiveSkills)
			{
				if (row.SkillLevel == 1)
				{
					SkillMenuController.PassiveSkillButtonPair pair = new SkillMenuController.PassiveSkillButtonPair();
					pair._skillIndex = row.SkillIndex;
					pair._button = Make("Btn_Passive" + row.SkillIndex, typeof(UIButton)).GetComponent<UIButton>();
					pair._button.transform.parent = menu._passiveSkillButtons.transform;
					Make("Btn_Gage", typeof(UIButton)).transform.parent = pair._button.transform;
					passives.Add(pair);
				}
			}
			menu._passiveSkillButtonPairs = passives.ToArray();
			GameObject reloc = Make("_skillRelocationDialog");
			reloc.transform.parent = go.transform;
			SkillRelocationDialog dialog = (SkillRelocationDialog)Inspector.AddComponent(reloc, typeof(SkillRelocationDialog));
			List<SkillRelocationDialog.SkillButtonGroup> choices = new List<SkillRelocationDialog.SkillButtonGroup>();
			foreach (KeyValuePair<int, List<int>> g in groups)
			{
				if (g.Value.Count < 2)
				{
					continue;
				}
				SkillRelocationDialog.SkillButtonGroup group = new SkillRelocationDialog.SkillButtonGroup();
				group._skillGroup = g.Key;
				group._btnEquipedSkill = Make("Btn_Equiped" + g.Key, typeof(UIButton)).GetComponent<UIButton>();
				group._btnEquipedSkill.transform.parent = reloc.transform;
				group._btnPairs = new SkillRelocationDialog.SkillButtonPair[g.Value.Count];
				for (int k = 0; k < g.Value.Count; k++)
				{
					group._btnPairs[k] = new SkillRelocationDialog.SkillButtonPair();
					group._btnPairs[k]._skillIndex = g.Value[k];
					group._btnPairs[k]._btn = Make("Btn_Reloc" + g.Value[k], typeof(UIButton)).GetComponent<UIButton>();
					group._btnPairs[k]._btn.transform.parent = reloc.transform;
				}
				choices.Add(group);
			}
			dialog._skillButtonGroups = choices.ToArray();
			Inspector.Fill(dialog);
			menu._skillRelocationDialog = dialog;
			Inspector.Fill(menu);
		}

		static TextAsset Text(string name, string file)
		{
			TextAsset asset = new TextAsset();
			asset.name = name;
			asset.text = File.ReadAllText(Path.Combine(DataFolder, file));
			return asset;
		}

		static GameObject Make(string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			foreach (Type t in components)
			{
				Inspector.AddComponent(go, t);
			}
			return go;
		}

		// Fills every component of go the host has not set by hand.
		static GameObject Filled(GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
			{
				if (b.gameObject == go)
				{
					Inspector.Fill(b);
				}
			}
			return go;
		}

		// JawDropper_Start: the persistent singletons, in the order their Awake relies on:
		// the SDK manager, the config, the save (ConfigSceneHandler), the strings, purchases, network, shop.
		static void BuildStart()
		{
			Filled(Make("RalratiaManager", typeof(RalratiaManager)));
			Make("RalratiaiOSListener", typeof(RalratiaiOSListener));
			Make("AndroidToUnity", typeof(AndroidToUnity));
			Filled(Make("JDConfig", typeof(JDConfig)));
			Make("ConfigSceneHandler", typeof(ConfigSceneHandler));
			Filled(Make("TorchStringTable", typeof(TorchStringTable)));
			Filled(Make("IAPManager", typeof(IAPManager)));
			GameObject net = Make("Network", typeof(Network));
			net.GetComponent<Network>()._assetServerList = Text("ServerList", "ServerList.txt");
			Filled(net);
			GameObject shop = Make("ShopClient", typeof(ShopClient));
			shop.GetComponent<ShopClient>()._assetShopProductTable = Text("ShopProductTable", "ShopProductTable.txt");
			Filled(shop);
			Filled(Make("AudioManager", typeof(AudioManager)));
			Filled(Make("TorchQualitySetting", typeof(TorchQualitySetting)));
			Filled(Make("TorchMobLevelTable", typeof(TorchMobLevelTable)));
			Make("TorchPCSkillTable", typeof(TorchPCSkillTable)).GetComponent<TorchPCSkillTable>()._pcSkills = Skills.PCSkills();
			Filled(Make("TorchGlobalPrefabs", typeof(TorchGlobalPrefabs)));
			Filled(Make("TorchEffectPrefabs", typeof(TorchEffectPrefabs)));
			Filled(Make("TorchItemManager", typeof(TorchItemManager)));
			Filled(Make("TorchRaceContext", typeof(TorchRaceContext)));
			GameObject loading = Make("TorchLoadingManager", typeof(TorchLoadingManager));
			loading.GetComponent<TorchLoadingManager>()._assetTips = Text("TipTable", "TipTable.txt");
			Filled(loading);
			Filled(Make("TorchSpinner", typeof(TorchSpinner)));
		}

		// A UI camera with EZ GUI's UIManager, as each of the game's UI scenes has.
		static GameObject UICamera()
		{
			GameObject cam = Make("UICamera", typeof(Camera), typeof(UIManager));
			EZCameraSettings settings = new EZCameraSettings();
			settings.camera = cam.GetComponent<Camera>();
			cam.GetComponent<UIManager>().uiCameras = new EZCameraSettings[] { settings };
			return cam;
		}

		static GameObject MainCamera()
		{
			GameObject cam = Make("Main Camera", typeof(Camera), typeof(AudioListener));
			cam.tag = "MainCamera";
			return cam;
		}

		// JawDropper_Menu: the cameras and MenuManager with every menu the code names; each menu's prefab
		// is the Resources template "Menu_<name>" (MenuBack drops the prefab and reloads it by name).
		static void BuildMenu()
		{
			MainCamera();
			GameObject ui = UICamera();
			GameObject menu = Make("MenuManager", typeof(MenuManager));
			menu.transform.parent = ui.transform;
			MenuManager mm = menu.GetComponent<MenuManager>();
			mm._menus = new MenuManager.MenuContext[MenuNames.Length];
			for (int i = 0; i < MenuNames.Length; i++)
			{
				MenuManager.MenuContext c = new MenuManager.MenuContext();
				c._menuName = MenuNames[i];
				c._prefabName = "Menu_" + MenuNames[i];
				c._prefab = Resources.Load(c._prefabName) as GameObject;
				mm._menus[i] = c;
			}
			GameObject notice = Make("UI_NoticeMessage", typeof(UIButton), typeof(NoticeMessageController));
			notice.transform.parent = menu.transform;
			Make("control_text", typeof(SpriteText)).transform.parent = notice.transform;
			Filled(notice);
			Filled(menu);
			// shown by ChangeMenu once a menu lies under the current one
			mm._backButton.SetActiveRecursively(false);
			// the chat panel, hidden until the menu's chat button opens it, flags new lines on that button
			mm._chatDialog.GetComponent<ChatController>()._btnChatting = mm._btnChatting;
			mm._chatDialog.SetActiveRecursively(false);
		}
	
		// The in-game HUD parts the game finds by name under the UI camera, with the component it reads.
		static readonly string[] HudParts = { "UI_PauseBtn", "UI_HPBar", "UI_ManaBar", "UI_PCHurt", "UI_AutoTarget", "UI_ExpGauge", "UI_RageComboRoot" };

		// JawDropper_GameCommon: the level loader and the in-game UI root on UI camera 0 with its HUD.
		static void BuildGameCommon()
		{
			GameObject ui = UICamera();
			Make("UI_PauseMenu", typeof(PauseMenuController)).transform.parent = ui.transform;
			for (int i = 1; i <= 4; i++)
			{
				Make("UI_SkillBtn_" + i, typeof(UIButton)).transform.parent = ui.transform;
			}
			GameObject potions = Make("UI_PotionPanel");
			potions.transform.parent = ui.transform;
			// the potion buttons carry the potion they drink
			Make("UI_Potion_HP", typeof(UIButton), typeof(TorchItemBehaviour_Potion)).transform.parent = potions.transform;
			Make("HPPotion_Cool", typeof(SpriteText)).transform.parent = potions.transform.FindChild("UI_Potion_HP");
			GameObject mp = Make("UI_Potion_MP", typeof(UIButton), typeof(TorchItemBehaviour_Potion));
			mp.GetComponent<TorchItemBehaviour_Potion>()._potionType = TorchItemDef.ItemType.ManaPotion_Small;
			mp.transform.parent = potions.transform;
			Make("MPPotion_Cool", typeof(SpriteText)).transform.parent = potions.transform.FindChild("UI_Potion_MP");
			GameObject rage = Make("UI_RageGauge", typeof(UIButton));
			rage.transform.parent = ui.transform;
			Make("Text_AttackRate", typeof(SpriteText)).transform.parent = rage.transform;
			Make("UI_JoyStick", typeof(SimpleSprite), typeof(JoystickController)).transform.parent = ui.transform;
			foreach (string part in HudParts)
			{
				Make(part, typeof(UIButton)).transform.parent = ui.transform;
			}
			Make("UI_CharLevel", typeof(SpriteText)).transform.parent = ui.transform;
			Make("UI_DeathMatchNotice", typeof(SpriteText)).transform.parent = ui.transform;
			Make("UI_RageGauge_FullAni", typeof(MeshRenderer), typeof(SpriteAnimHandler)).transform.parent = ui.transform;
			// The HUD's pause button is the one the pause menu and the UI root hold; it calls OnPause.
			PauseMenuController pause = ui.transform.FindChild("UI_PauseMenu").GetComponent<PauseMenuController>();
			pause._pauseBtn = ui.transform.FindChild("UI_PauseBtn").GetComponent<UIButton>();
			pause._pauseBtn.scriptWithMethodToInvoke = pause;
			pause._pauseBtn.methodToInvoke = "OnPause";
			foreach (Transform t in ui.GetComponentsInChildren<Transform>())
			{
				Filled(t.gameObject);
			}
			UIRootController root = (UIRootController)Inspector.AddComponent(ui, typeof(UIRootController));
			root._btnPause = pause._pauseBtn;
			Inspector.Fill(root);
			// The menus that hide themselves in Awake lie inactive under the UI camera until
			// IsometricCameraController.SetGameCamera turns it all on: their Awake runs then and hides
			// them, and their OnEnable waits until the game shows them.
			root._gameResultMenu.gameObject.active = false;
			root._resurrectMenu.gameObject.active = false;
			pause.gameObject.active = false;
			Make("TorchLevelLoader", typeof(TorchLevelLoader));
			// the deathmatch HUD: the scores and the team mark DeathMatchContext.Show finds under it
			GameObject dm = Make("DeathMatchContext", typeof(DeathMatchContext));
			foreach (string score in new string[] { "Text_RedScore", "Text_BlueScore", "Text_GoalScore" })
			{
				Make(score, typeof(SpriteText)).transform.parent = dm.transform;
			}
			Make("MyTeam_Mark", typeof(UIButton)).transform.parent = dm.transform;
			Filled(dm);
		}

		// One builder per scene TorchSceneLevelTable names: the camera, LevelRoot with a TorchLevelConfig
		// child per level index the scene holds, the starting point and the scene handler.
		static void RegisterLevels()
		{
			FieldInfo f = typeof(TorchSceneLevelTable).GetField("_stages", BindingFlags.Instance | BindingFlags.NonPublic);
			Dictionary<string, List<int>> scenes = new Dictionary<string, List<int>>();
			foreach (TorchSceneLevelTable.StageContext stage in (List<TorchSceneLevelTable.StageContext>)f.GetValue(TorchSceneLevelTable.Instance))
			{
				if (!scenes.ContainsKey(stage._sceneName))
				{
					scenes[stage._sceneName] = new List<int>();
				}
				scenes[stage._sceneName].Add(stage._stageIndex);
			}
			foreach (KeyValuePair<string, List<int>> scene in scenes)
			{
				List<int> levels = scene.Value;
				UnityHost.RegisterScene(scene.Key, () => BuildLevel(levels));
			}
		}

		static void BuildLevel(List<int> levels)
		{
			GameObject cam = MainCamera();
			Inspector.Add(cam, typeof(IsometricCameraController));
			GameObject root = Make("LevelRoot", typeof(TorchLightSetting));
			Filled(root);
			foreach (int level in levels)
			{
				GameObject config = Make(level.ToString());
				config.transform.parent = root.transform;
				Inspector.Add(config, typeof(TorchLevelConfig));
			}
			Make("starting_point");
			Filled(Make("ProtoLevelSceneHandler", typeof(ProtoLevelSceneHandler)));
		}
	}
}
