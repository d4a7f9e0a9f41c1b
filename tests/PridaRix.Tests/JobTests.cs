using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

// One test a job, played as the player plays it: the start program (example/) run as its own process
// on a fresh data folder, with typed commands, reading the screens it prints. A second run on the same
// folder is a restart that reads the save back.
public class JobTests : IDisposable
{
	static readonly string[] CreateHero = { "tap _btnSelect", "type _textName Hero1", "tap _btnCreate", "tap _btnSelect" };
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

	// Boots the start program on this test's data folder, types the commands and quits; returns the
	// screens it printed: the one after the boot, then one per "texts".
	List<string> Play(params string[] commands)
	{
		ProcessStartInfo psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
		foreach (string a in new string[] { ExampleDll(), "--data", _data, "--fast" })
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

	static string[] With(string[] first, params string[] then)
	{
		List<string> all = new List<string>(first);
		all.AddRange(then);
		return all.ToArray();
	}

	// The text of the shown control whose path ends in name (the first if several), else null.
	static string Text(string screen, string name)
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
		List<string> s = Play("tap _btnSelect", "type _textName Hero1", "tap _btnCreate", "texts");
		Assert.StartsWith("[scene JawDropper_Menu, menu charcreate]", s[0]);
		Assert.StartsWith("[scene JawDropper_Menu, menu char]", s[1]);
		Assert.Equal("Hero1", Text(s[1], "_textCharName"));
		Assert.Equal("Hero1", Text(s[1], "_listSlot[0]"));
		// the character screen hides the top bar (shop, inventory, skill)
		Assert.Null(Text(s[1], "_btnShop"));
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
		List<string> s = Play(With(CreateHero, "tap _btnChatting", "frames 100", "type _chatInput hello", "type _chatInput again", "frames 75",
			"type _chatInput soon", "frames 100", "type _chatInput later", "texts"));
		string[] lines = Text(s[1], "_textMessages").Split(" | ");
		Assert.Contains("[Chat] Hero1: hello", lines);
		Assert.DoesNotContain("[Chat] Hero1: again", lines);
		Assert.DoesNotContain("[Chat] Hero1: soon", lines);
		Assert.Contains("[Chat] Hero1: later", lines);
	}
}
