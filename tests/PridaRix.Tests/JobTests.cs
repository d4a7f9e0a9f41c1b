using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// One test a job, played as the player plays it: the start program (example/) run as its own process
// on a fresh data folder, with typed commands, reading the screens it prints. A second run on the same
// folder is a restart that reads the save back.
public class JobTests : IDisposable
{
	internal static readonly string[] CreateHero = { "tap _btnSelect", "type _textName Hero1", "tap _btnCreate", "tap _btnSelect" };
	// The first stage play shows the help dialog, three pages; the blank stage then clears.
	static readonly string[] ClearStage1 = { "tap _singleBtn", "tap Btn_Stage1", "tap _dialogStageInfo_StartGame", "frames 90", "tap OnTouch", "tap OnTouch", "tap OnTouch", "frames 450" };

	string _data = Directory.CreateTempSubdirectory("pridarix-job").FullName;

	public void Dispose()
	{
		Directory.Delete(_data, true);
	}

	static string ExampleDll()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "PridaRix.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		// built beside this project's output: example/bin/<configuration>/<framework>/
		string output = Path.GetRelativePath(Path.Combine(dir, "tests", "PridaRix.Tests"), AppContext.BaseDirectory);
		return Path.Combine(dir, "example", output, "Example.dll");
	}

	List<string> Play(params string[] commands)
	{
		return Play(_data, true, commands);
	}

	// Boots the start program on the data folder (fast: frames without waiting for the clock), types
	// the commands and quits; returns the screens it printed: the one after the boot, then one per "texts".
	internal static List<string> Play(string data, bool fast, params string[] commands)
	{
		ProcessStartInfo psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
		foreach (string a in new string[] { ExampleDll(), "--data", data, fast ? "--fast" : "" })
		{
			psi.ArgumentList.Add(a);
		}
		psi.RedirectStandardInput = psi.RedirectStandardOutput = psi.RedirectStandardError = true;
		List<string> screens = new List<string>();
		using (Process p = Process.Start(psi))
		{
			Task<string> output = p.StandardOutput.ReadToEndAsync();
			Task<string> log = p.StandardError.ReadToEndAsync();
			foreach (string c in commands)
			{
				p.StandardInput.WriteLine(c);
			}
			p.StandardInput.WriteLine("quit");
			p.StandardInput.Close();
			if (!p.WaitForExit(60000))
			{
				p.Kill(true);
				Assert.Fail("the start program did not quit within a minute");
			}
			p.WaitForExit();
			string screen = null;
			foreach (string line in output.Result.Split('\n'))
			{
				if (line.StartsWith("[scene "))
				{
					screen = "";
				}
				if (null != screen)
				{
					screen += line + "\n";
					if (line.StartsWith("  buttons:"))
					{
						screens.Add(screen);
						screen = null;
					}
				}
			}
		}
		return screens;
	}

	internal static string[] With(string[] first, params string[] then)
	{
		List<string> all = new List<string>(first);
		all.AddRange(then);
		return all.ToArray();
	}

	// The text of the shown control whose path ends in name (the first if several), else null.
	internal static string Text(string screen, string name)
	{
		foreach (string line in screen.Split('\n'))
		{
			int at = line.IndexOf("/" + name + ": ");
			if (at >= 0)
			{
				return line.Substring(at + name.Length + 3);
			}
		}
		return null;
	}

	[Fact]
	public void FirstRunCreatesACharacter()
	{
		List<string> s = Play("tap _btnArcher", "texts", "tap _btnAssasin", "tap _btnSelect", "type _textName Hero1", "tap _btnCreate", "texts");
		Assert.StartsWith("[scene JawDropper_Menu, menu charcreate]", s[0]);
		// the Archer has no Select, and the name popup's create button stays hidden
		Assert.DoesNotContain("_btnCreate", s[1]);
		Assert.StartsWith("[scene JawDropper_Menu, menu char]", s[2]);
		Assert.Equal("Hero1", Text(s[2], "_textCharName"));
		Assert.Equal("Hero1", Text(s[2], "_listSlot[0]"));
		// the character screen hides the top bar (shop, inventory, skill)
		Assert.Null(Text(s[2], "_btnShop"));
	}

	[Fact]
	public void ACharacterNameIsLettersAndDigitsWeighingFourToTen()
	{
		List<string> s = Play("tap _btnSelect", "type _textName Ab!d", "tap _btnCreate", "texts", "tap _btnOK",
			"type _textName abc", "tap _btnCreate", "texts", "tap _btnOK", "type _textName \uAC00\uB098", "tap _btnCreate", "texts");
		Assert.StartsWith("[scene JawDropper_Menu, menu charcreate]", s[1]);
		Assert.EndsWith("char_name_special_char_error", Text(s[1], "_textMessage"));
		Assert.EndsWith("char_name_count_error", Text(s[2], "_textMessage"));
		// a letter outside A-Z weighs two
		Assert.StartsWith("[scene JawDropper_Menu, menu char]", s[3]);
		Assert.Equal("\uAC00\uB098", Text(s[3], "_textCharName"));
	}

	[Fact]
	public void SelectedCharacterOpensTheMainMenuAgainAfterARestart()
	{
		Assert.StartsWith("[scene JawDropper_Menu, menu main]", Play(With(CreateHero, "texts"))[1]);
		List<string> s = Play("tap _charBtn", "texts");
		Assert.StartsWith("[scene JawDropper_Menu, menu main]", s[0]);
		Assert.Equal("Hero1", Text(s[1], "_textCharName"));
	}

	[Fact]
	public void DeletedCharacterIsGoneAfterARestart()
	{
		List<string> s = Play(With(CreateHero, "tap _charBtn", "tap _listSlot[0]/Btn_Delete", "texts", "tap _btnOK", "texts"));
		Assert.NotNull(Text(s[1], "Dialog_SimpleModal(Clone)/_textMessage"));
		Assert.Equal("Hero1", Text(s[1], "_listSlot[0]"));
		Assert.Null(Text(s[2], "_listSlot[0]"));
		Assert.Null(Text(Play("tap _charBtn", "texts")[1], "_listSlot[0]"));
	}

	[Fact]
	public void CancellingADeleteKeepsTheSelectedCharacter()
	{
		Play(With(CreateHero, "tap _charBtn", "tap _listSlot[1]/Btn_Add", "tap _btnSelect", "type _textName Hero2", "tap _btnCreate", "tap OnBtnSlot1", "tap _btnSelect",
			"tap _charBtn", "tap _listSlot[1]/Btn_Delete", "tap _btnCancel", "tap _btnSelect"));
		Assert.Equal("Hero1", Text(Play("tap _charBtn", "texts")[1], "_textCharName"));
	}

	[Fact]
	public void ClearingStage1OpensStage2()
	{
		List<string> s = Play(With(CreateHero, With(ClearStage1, "texts", "tap _nextBtn", "texts")));
		Assert.NotNull(Text(s[1], "_gameResultMenu/_nextBtn"));
		Assert.StartsWith("[scene JawDropper_Menu, menu stage]", s[2]);
		Assert.EndsWith("stage 2", Text(s[2], "_dialogStageInfo_Title"));
		Assert.EndsWith("stage 2", Text(Play("tap _singleBtn", "tap Btn_Stage2", "texts")[1], "_dialogStageInfo_Title"));
	}

	[Fact]
	public void TimeAttackAfterAClearGivesAKeyOfTime()
	{
		List<string> s = Play(With(CreateHero, With(ClearStage1, "tap _nextBtn", "tap Btn_Stage1", "tap _dialogStageInfo_TimeAttack", "tap _dialogStageInfo_StartGame", "frames 450", "texts")));
		Assert.Contains("KeyOfTime01", Text(s[1], "GainedItem(Clone)"));
	}

	[Fact]
	public void GivingUpFromThePauseMenuGoesBackToTheStageMap()
	{
		List<string> s = Play(With(CreateHero, "tap _singleBtn", "tap Btn_Stage1", "tap _dialogStageInfo_StartGame", "frames 90",
			"tap OnTouch", "tap OnTouch", "tap OnTouch", "tap UI_PauseBtn", "texts", "tap _btnMainMenu", "frames 60", "texts"));
		Assert.NotNull(Text(s[1], "UI_PauseMenu/_btnMainMenu"));
		Assert.StartsWith("[scene JawDropper_Menu, menu stage]", s[2]);
	}

	[Fact]
	public void TimeAttackStaysShutBeforeANormalClear()
	{
		List<string> s = Play(With(CreateHero, "tap _singleBtn", "tap Btn_Stage1", "tap _dialogStageInfo_TimeAttack", "tap _dialogStageInfo_StartGame", "frames 30", "texts"));
		Assert.StartsWith("[scene JawDropper_Menu, menu stage]", s[1]);
	}

	[Fact]
	public void SettingsStayAfterARestart()
	{
		List<string> s = Play(With(CreateHero, "tap OnBtnOption", "texts", "tap _btnBgSound", "tap _btnGraphics", "texts", "back"));
		Assert.StartsWith("[scene JawDropper_Menu, menu settings]", s[1]);
		string sound = Text(s[2], "_btnBgSoundOnOff"), graphics = Text(s[2], "_btnGraphicsQuality");
		Assert.NotEqual(Text(s[1], "_btnBgSoundOnOff"), sound);
		Assert.NotEqual(Text(s[1], "_btnGraphicsQuality"), graphics);
		s = Play("tap OnBtnOption", "texts");
		Assert.Equal(sound, Text(s[1], "_btnBgSoundOnOff"));
		Assert.Equal(graphics, Text(s[1], "_btnGraphicsQuality"));
	}

	[Fact]
	public void HelpShowsThreePagesThenCloses()
	{
		List<string> s = Play(With(CreateHero, "tap OnBtnHelp", "texts", "tap OnTouch", "texts", "tap OnTouch", "tap OnTouch", "texts"));
		Assert.NotNull(Text(s[1], "_helpMove/_title"));
		Assert.Null(Text(s[2], "_helpMove/_title"));
		Assert.NotNull(Text(s[2], "_helpAttack/_title"));
		Assert.Null(Text(s[3], "_touchScreen"));
		Assert.StartsWith("[scene JawDropper_Menu, menu main]", s[3]);
	}

	[Fact]
	public void BackOnTheMainMenuAsksToExitEachTime()
	{
		List<string> s = Play(With(CreateHero, "back", "texts", "tap _btnCancel", "back", "texts"));
		Assert.EndsWith("exit_game_confirm", Text(s[1], "_textMessage"));
		Assert.EndsWith("exit_game_confirm", Text(s[2], "_textMessage"));
	}

	[Fact]
	public void LearningASkillWithGemsSpendsThemAndIsSaved()
	{
		List<string> s = Play(With(CreateHero, "tap _btnSkill", "tap Btn_Skill11", "texts", "tap _btnBuyGem", "texts"));
		uint gems = uint.Parse(Text(s[1], "_textGem")), price = uint.Parse(Text(s[1], "_priceGem/_textPrice"));
		Assert.Equal((gems - price).ToString(), Text(s[2], "_textGem"));
		s = Play("tap _btnSkill", "tap Btn_Skill11", "texts");
		Assert.Equal((gems - price).ToString(), Text(s[1], "_textGem"));
		Assert.Null(Text(s[1], "_priceGem/_textPrice"));
	}

	[Fact]
	public void ChatTakesOneLineInThreeSeconds()
	{
		// a line is typed 10 frames (1/3 s) after the one before; "soon" comes 3.2 s after "hello", but a
		// refused line starts the wait again
		List<string> s = Play(With(CreateHero, "tap _singleBtn", "tap _btnChatting", "frames 100", "type _chatInput hello", "type _chatInput again", "frames 75",
			"type _chatInput soon", "frames 100", "type _chatInput later", "texts"));
		string[] lines = Text(s[1], "_textMessages").Split(" | ");
		Assert.Contains("[Chat] Hero1: hello", lines);
		Assert.DoesNotContain("[Chat] Hero1: again", lines);
		Assert.DoesNotContain("[Chat] Hero1: soon", lines);
		Assert.Contains("[Chat] Hero1: later", lines);
	}
}

// The jobs that need the stand-in servers, started here for each test on the ports the game dials
// (the login port is a constant of the game), so these tests wait for each other and for another
// run's on this machine; the start programs play in real time, as the network waits need.
public class ServerJobTests : IDisposable
{
	FileStream _portLock;
	Servers.StandInServers _servers;
	List<string> _data = new List<string>();

	public ServerJobTests()
	{
		for (int i = 0; null == _portLock; i++)
		{
			try
			{
				_portLock = new FileStream(Path.Combine(Path.GetTempPath(), "pridarix-9990.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			}
			catch (IOException) when (i < 3000)
			{
				Thread.Sleep(100);
			}
		}
		Servers.Settings settings = new Servers.Settings();
		settings.gamePort = settings.udpPort = 0;
		settings.seed = 1;
		_servers = Servers.StandInServers.Start(settings);
	}

	public void Dispose()
	{
		_servers.Stop();
		_portLock.Dispose();
		foreach (string d in _data)
		{
			Directory.Delete(d, true);
		}
	}

	// A new device: the start program on a data folder of its own.
	List<string> Play(params string[] commands)
	{
		string data = Directory.CreateTempSubdirectory("pridarix-job").FullName;
		lock (_data)
		{
			_data.Add(data);
		}
		return JobTests.Play(data, false, commands);
	}

	[Fact]
	public void TheWelcomeGiftAndACpiGiftAddGems()
	{
		List<string> s = Play(JobTests.With(JobTests.CreateHero, "frames 90", "texts", "tap OnBtnRecvGift", "frames 30", "texts",
			"sdk AndroidToUnity onGetGift {\"gift\":\"cpi-1\"}", "frames 60", "texts"));
		Assert.NotNull(JobTests.Text(s[1], "Dialog_OpGift(Clone)/_textRecvGift"));
		uint gems = uint.Parse(JobTests.Text(s[1], "_textGem")), gifted = uint.Parse(JobTests.Text(s[2], "_textGem"));
		Assert.True(gifted > gems);
		Assert.EndsWith("get_free_gem", JobTests.Text(s[3], "Dialog_SimpleModal(Clone)/_textMessage"));
		Assert.True(uint.Parse(JobTests.Text(s[3], "_textGem")) > gifted);
	}

	[Fact]
	public void TheEnchantDialogsGotoShopOpensTheShopWithAnEnchantedWeapon()
	{
		// seed 1: the Magic Random Box gives Normal Stones; a gem enchant takes the weapon to +1, then the
		// gold one finds no gold and offers the shop
		List<string> s = Play(JobTests.With(JobTests.CreateHero, "tap _btnSkill", "back", "tap _btnShop", "frames 60", "texts",
			"tap _shopItemPrefab(Clone)#6/_btnItem", "tap _btnOK", "frames 60", "tap _btnOK", "back", "tap _btnInven", "texts",
			"tap _invenItemPrefab(Clone)#1", "tap OnInvenEnchantItem", "tap _btnEnchantByGem", "frames 90", "tap _btnOK", "texts",
			"tap OnInvenEnchantItem", "tap _btnEnchantByGold", "tap _btnOK", "frames 60", "texts"));
		Assert.NotNull(JobTests.Text(s[1], "_textGold"));
		Assert.Null(JobTests.Text(s[1], "_btnShop"));
		Assert.NotEqual(JobTests.Text(s[2], "_textAttack"), JobTests.Text(s[3], "_textAttack"));
		Assert.StartsWith("[scene JawDropper_Menu, menu shop]", s[4]);
		Assert.NotNull(JobTests.Text(s[4], "_shopItemPrefab(Clone)#6/_textItemName"));
	}

	[Fact]
	public void TheTowerSpendsATryAndAKeyBuysFiveMore()
	{
		// a try is given up from the pause menu, which goes back to the tower's menu
		List<string> c = new List<string>(JobTests.CreateHero) { "tap _unlimitedTowerBtn", "frames 30", "texts" };
		for (int i = 0; i < 5; i++)
		{
			c.AddRange(new string[] { "tap _startBtn", "frames 30", "tap UI_PauseBtn", "tap _btnMainMenu", "frames 20", 0 == i ? "texts" : "" });
		}
		// no try left: start offers a key
		c.AddRange(new string[] { "tap _startBtn", "tap _btnOK", "frames 30", "texts" });
		List<string> s = Play(c.ToArray());
		Assert.StartsWith("[scene JawDropper_Menu, menu unlimitedtower]", s[1]);
		Assert.Equal("x 5", JobTests.Text(s[1], "_textRestTryCount"));
		Assert.Equal("x 4", JobTests.Text(s[2], "_textRestTryCount"));
		Assert.Equal("x 5", JobTests.Text(s[3], "_textRestTryCount"));
		Assert.Equal(uint.Parse(JobTests.Text(s[1], "_textGem")) - JDConfig.TowerKeyPriceGem, uint.Parse(JobTests.Text(s[3], "_textGem")));
	}

	[Fact]
	public void TwoPlayersMeetInADeathmatchRoom()
	{
		// the first makes a room; the second, started ten seconds later, joins it while the first waits
		Task<List<string>> host = Task.Run(() => Play(JobTests.With(JobTests.CreateHero, "tap _deathMatchBtn", "frames 60", "texts",
			"tap _startBtn", "frames 30", "tap _btnOK", "frames 30", "texts", "frames 450")));
		List<string> guest = Play("frames 300", "tap _btnSelect", "type _textName Hero2", "tap _btnCreate", "tap _btnSelect", "tap _deathMatchBtn", "frames 60",
			"tap _startBtn", "frames 30", "texts");
		List<string> s = host.Result;
		Assert.StartsWith("[scene JawDropper_Menu, menu roomlist]", s[1]);
		Assert.StartsWith("[scene JawDropper_Menu, menu lobby]", s[2]);
		Assert.StartsWith("[scene JawDropper_Menu, menu lobby]", guest[1]);
		Assert.Equal(JobTests.Text(s[2], "_textRoomNo"), JobTests.Text(guest[1], "_textRoomNo"));
		Assert.Contains("/_textName#1: Hero1\n", s[2]);
		Assert.Contains("/_textName#1: Hero1\n", guest[1]);
		Assert.Contains("/_textName#4: Hero2\n", guest[1]);
	}
}
