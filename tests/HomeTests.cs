/*
 * Runs the home scene through typed lines and checks the printed object tree, loaded level names
 * and saved values. Each test starts a Session in its own save folder, sometimes seeded with
 * PlayerPrefs through Prefs, and drives screens by clicking methods on named objects. Line picks
 * one object's last printed line, and Count tallies repeats. Steps in one test share a session, so
 * later assertions depend on earlier clicks.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>The home scene.</summary>
public class HomeTests
{
	const string Confirm = "Canvas/CharaCreateScreen/ButtonConfirm";

	[Fact]
	public void StartLoadsInitialThenStory()
	{
		string o = new Session().Do("show");
		// The first countdown text lacks the trailing dots that later ones carry.
		Assert.Contains("LoadScreen\nCanvas\n  introScr\n    TimerText text=\"3 seconds remaining\"\nUserInforMgr\n", o);
		Assert.Equal("Story", Application.loadedLevelName);
	}

	[Fact]
	public void TitleCountsLaunchesAndGoesToCreationOrHome()
	{
		Session first = new Session();
		// Each new session counts a launch: the counter is 1 in a new folder and 2 after a second
		// session on that folder.
		Assert.Equal("1", File.ReadAllText(Path.Combine(first.Save, "PlayedTime.es2")));
		string o = first.Do("wait 4\nclick UserInforMgr TouchStart\nshow Canvas");
		// With no saved character, TouchStart after the intro leads to creation and the title is
		// gone.
		Assert.Equal("CharaCreateScreen", Line(o, "CharaCreateScreen"));
		Assert.Equal(string.Empty, Line(o, "TitleScreen"));
		first.Do("type Canvas/CharaCreateScreen/InputName 花子\nclick Canvas/CharaCreateScreen setGender false\nwait 1\nclick UserInforMgr confirmCreateUser");

		Session second = new Session(first.Save);
		Assert.Equal("2", File.ReadAllText(Path.Combine(first.Save, "PlayedTime.es2")));
		// The saved female character sends the second start to the home screen and plays the
		// girl's opening track.
		o = second.Do("wait 4\nclick UserInforMgr TouchStart\nshow Canvas\nclick UserInforMgr playOpeningBGM");
		Assert.Equal("HomeScreen", Line(o, "HomeScreen"));
		Assert.Equal(string.Empty, Line(o, "CharaCreateScreen"));
		Assert.Contains("play opGirlclip", o);
	}

	[Fact]
	public void CharacterCreationFlipsGenderAndSavesTheCharacter()
	{
		Session s = new Session();
		string o = s.Do("click UserInforMgr TouchStart\ntype Canvas/CharaCreateScreen/InputName 太郎\nclick UserInforMgr CheckInputName\nshow " + Confirm);
		Assert.EndsWith("interactable=true", Line(o, "ButtonConfirm"));

		o = s.Do("click Canvas/CharaCreateScreen setGender false\nshow Canvas/CharaCreateScreen");
		// While the flip runs, both gender buttons are locked, and the male one is greyed as
		// unchosen.
		Assert.EndsWith("color=(0.5,0.5,0.5,1) interactable=false", Line(o, "ButtonMale"));
		Assert.EndsWith("color=(1,1,1,1) interactable=false", Line(o, "ButtonFemale"));
		o = s.Do("wait 0.4\nshow Canvas/CharaCreateScreen/CharaImageSelecting");
		// At 0.4 s the image is turned between 270 and 399 degrees about y and already shows the
		// female sprite; by 0.8 s the female button unlocks.
		Assert.Matches(@"rot=\(0,(2[7-9]\d|3\d\d),0\) sprite=femaleChara", o);
		o = s.Do("wait 0.4\nshow Canvas/CharaCreateScreen");
		Assert.Equal("CharaImageSelecting sprite=femaleChara color=(1,1,1,1)", Line(o, "CharaImageSelecting"));
		Assert.EndsWith("interactable=true", Line(o, "ButtonFemale"));

		o = s.Do("click UserInforMgr changingGender\nshow " + Confirm + "\nwait 0.7\nshow " + Confirm + "\nwait 0.1\nshow " + Confirm);
		// changingGender locks confirm; it is still locked at 0.7 s and open by 0.8 s.
		Assert.Equal(new[] { "false", "false", "true" }, Regex.Matches(o, "interactable=(\\w+)").Select(m => m.Groups[1].Value));

		o = s.Do("click Canvas/CharaCreateScreen setInputedCharaInfor\nclick UserInforMgr confirmCreateUser\nclick UserInforMgr playOpeningBGM\nshow Canvas/CharaCreateScreen");
		Assert.Equal("InputedName text=\"太郎\"", Line(o, "InputedName"));
		Assert.Equal("Image_Lady sprite=female color=(1,1,1,1)", Line(o, "Image_Lady"));
		Assert.Equal("Image_Man sprite=maledefault color=(0.5,0.5,0.5,1)", Line(o, "Image_Man"));
		Assert.Equal("CharaImageSelected sprite=femaleChara color=(1,1,1,1)", Line(o, "CharaImageSelected"));
		Assert.Equal("OpGirl", Line(o, "OpGirl"));
		Assert.Equal(string.Empty, Line(o, "OpBoy"));
		Assert.Contains("play opGirlclip", o);
		// The choice goes to both PlayerPrefs and ES2 with isMale 0 for female; GetInt's default
		// of 1 shows the key was written.
		Assert.Equal(0, PlayerPrefs.GetInt("isMale", 1));
		Assert.Equal("太郎", ES2.Load<string>("playerName"));
		Assert.Equal(0, ES2.Load<int>("isMale"));
	}

	[Fact]
	public void NameCheckRefusesEmptySpacedLongAndPrivateUseNames()
	{
		Session s = new Session();
		s.Do("click UserInforMgr TouchStart");
		// Each round first enables confirm with a nine-character name, so a false result proves
		// that the bad name turned it off: empty, spaced, ten characters, or private-use
		// characters.
		foreach (string name in new[] { "", "太 郎", "1234567890", "太\uE000", "\uF8FF" })
		{
			string o = s.Do("type Canvas/CharaCreateScreen/InputName 123456789\nclick UserInforMgr CheckInputName\ntype Canvas/CharaCreateScreen/InputName " + name + "\nclick UserInforMgr CheckInputName\nshow " + Confirm);
			Assert.EndsWith("interactable=false", Line(o, "ButtonConfirm"));
		}
	}

	[Fact]
	public void SoundSettingsAreStoredAndShownAtTheNextLoad()
	{
		Session s = new Session();
		// Of three click sounds, the one after TurnOffSound is silent, so two play.
		string o = s.Do("click LoadScreen LoadSceen HomeScreen\nshow Canvas/HomeScreen\nclick UserInforMgr PlaySoundOnClick\nclick UserInforMgr TurnOffSound\nclick UserInforMgr PlaySoundOnClick\nclick UserInforMgr TurnOnSound\nclick UserInforMgr PlaySoundOnClick");
		Assert.Contains("  SeOn\n  BgmOn\n", o);
		Assert.Equal(2, Count(o, "play onClickclip"));

		// Both toggles switch off; after a reload the home screen shows them off and neither the
		// opening track nor the click sound plays.
		o = s.Do("click Canvas/HomeScreen OnClickSE\nclick Canvas/HomeScreen OnClickBGM\nclick LoadScreen LoadSceen HomeScreen\nshow Canvas/HomeScreen\nclick UserInforMgr playOpeningBGM\nclick UserInforMgr PlaySoundOnClick");
		Assert.Contains("  SeOff\n  BgmOff\n", o);
		Assert.DoesNotContain("play", o);
	}

	[Fact]
	public void ChapterSelectUnlocksByVersionAndLoadsTheGirlsScene()
	{
		string save = Prefs("isMale", 0);
		Session s = new Session(save);
		string o = s.Do("click LoadScreen LoadSceen StoryGEAScr\nclick Canvas/StoryGEAScr ShowWa 0\nshow Canvas/StoryGEAScr");
		// Chapter three is the last one open; ShowWa 0 lists two entries, and ShowWa 2 lists one.
		Assert.EndsWith("interactable=true", Line(o, "Button_Chapter3"));
		Assert.EndsWith("interactable=false", Line(o, "Button_Chapter4"));
		Assert.EndsWith("interactable=false", Line(o, "Button_Chapter5"));
		Assert.EndsWith("interactable=false", Line(o, "EndWa"));
		Assert.Contains("  Entry0\n  Entry1\n  EndWa", o);
		o = s.Do("click Canvas/StoryGEAScr ShowWa 2\nshow Canvas/StoryGEAScr");
		Assert.Contains("  Entry4\n  EndWa", o);
		Assert.Equal(1, Count(o, "Entry"));

		o = s.Do("click LoadScreen LoadSceen HomeScreen\nclick Canvas/HomeScreen LoadLevel Wa11\nshow Canvas/HomeScreen/LoadingGroup");
		Assert.Equal("LoadingGroup", Line(o, "LoadingGroup"));
		// LoadLevel shows the loading group and changes level only after a delay; with isMale 0
		// the level name is the scene name plus " f".
		Assert.Equal("Story", Application.loadedLevelName);
		s.Do("wait 0.1");
		Assert.Equal("Wa11 f", Application.loadedLevelName);
	}

	[Fact]
	public void VersionsUnlockTheirEntries()
	{
		foreach (string version in new[] { "1.1", "1.2", "0.9" })
		{
			Session s = new Session();
			// The version is set on the controller before SetActive and ShowWa run.
			WaController wa = Host.Roots.First(g => g.name == "Canvas").transform.FindChild("StoryGEAScr").GetComponent<WaController>();
			wa.version = version;
			string o = s.Do("click Canvas/StoryGEAScr SetActive true\nclick Canvas/StoryGEAScr ShowWa 3\nshow Canvas/StoryGEAScr");
			string open = string.Concat(wa.activeWa.Select(a => a ? "1" : "0"));
			// There is one flag per entry: 1.2 opens all ten, 1.1 all but two, and 0.9 none.
			// ShowWa 3 then lists two, one or zero entries.
			Assert.Equal(version == "1.1" ? "1111111010" : version == "1.2" ? "1111111111" : "0000000000", open);
			Assert.Equal(version == "1.2" ? 2 : version == "1.1" ? 1 : 0, Count(o, "  Entry"));
			Assert.EndsWith("interactable=true", Line(o, "Button_Chapter5"));
		}
	}

	[Fact]
	public void HowToPagerStepsAndSnapsToPages()
	{
		Session s = new Session();
		s.Do("click LoadScreen LoadSceen HowtoScr");
		// Steps add up: five right swipes end at -2000 and a left swipe moves 500 back. Drags of
		// 80 and -120 each snap one page the way the drag went.
		string[] steps = { "click Canvas/HowtoScr SwipeRight\n" + string.Concat(Enumerable.Repeat("click Canvas/HowtoScr SwipeRight\n", 4)), "click Canvas/HowtoScr SwipeLeft\n", "swipe 80\n", "swipe -120\n" };
		string[] expected = { "(-2000,0,0)", "(-1500,0,0)", "(-1000,0,0)", "(-1500,0,0)" };
		for (int i = 0; i < steps.Length; i++)
			Assert.Equal("HowtoScr pos=" + expected[i], Line(s.Do(steps[i] + "show Canvas/HowtoScr"), "HowtoScr"));
	}

	[Fact]
	public void ResultsScreenShowsEndingsMarkerAndOverallIcon()
	{
		Session s = new Session(Prefs("isMale", 1, "score11", 300, "goodAns11", 2, "score12", 150));
		string o = s.Do("click LoadScreen LoadSceen ResultScr\nshow Canvas/ResultScr");
		// A score of 300 gives Hending and 150 gives HHending; two good answers put Ans at x 200.
		// Rows step down 200 per result.
		Assert.Contains("  Result11\n    end sprite=Hending color=(1,1,1,1)\n    Ans pos=(200,-50,0)", o);
		Assert.Contains("  Result12 pos=(0,-200,0)\n    end sprite=HHending color=(1,1,1,1)\n    A ", o);
		Assert.Contains("  Result21 pos=(0,-400,0)\n    A ", o);
		Assert.Equal("ResultIcon sprite=resultIconMaleBad color=(1,1,1,1)", Line(o, "ResultIcon"));
	}

	[Fact]
	public void ResultBandsAndAnswerSlots()
	{
		Session s = new Session(Prefs("isMale", 0, "score11", 300, "goodAns11", 3, "score12", 280, "goodAns12", 1, "score21", 270, "score22", 139, "score31", 140));
		string o = s.Do("click LoadScreen LoadSceen ResultScr\nshow Canvas/ResultScr");
		Assert.Contains("  Result11\n    end sprite=Hending color=(1,1,1,1)\n    Ans pos=(100,-50,0)", o);
		Assert.Contains("\n    end sprite=Hending color=(1,1,1,1)\n    Ans pos=(300,-50,0)", o);
		Assert.Contains("\n    end sprite=Hending color=(1,1,1,1)\n    Ans pos=(400,-50,0)", o);
		// 270 and above still gives Hending, 140 gives HHending and 139 gives Bending; three good
		// answers put Ans at x 100.
		Assert.Contains("  Result22 pos=(0,-600,0)\n    end sprite=Bending color=(1,1,1,1)\n    A ", o);
		Assert.Contains("  Result31 pos=(0,-800,0)\n    end sprite=HHending color=(1,1,1,1)\n    A ", o);
		Assert.Equal("ResultIcon sprite=resultIconFemaleHH color=(1,1,1,1)", Line(o, "ResultIcon"));
	}

	[Fact]
	public void SnsLinksSharesAndTweetsAfterLogin()
	{
		// Two post clicks give one login dialog and one posted status, in that order.
		string o = new Session().Do("click Canvas/SNSScr gotoLink\nclick Canvas/SNSScr shareFB\nclick Canvas/SNSScr postUpdateTW\nclick Canvas/SNSScr postUpdateTW");
		Assert.Contains("OpenURL http://story-site.example\nFacebook share dialog: http://story-site.example | story-site.example | 運命を、信じる？", o);
		Assert.Contains("Twitter login dialog opened\nTwitter status posted: 運命を、信じる？", o);
		Assert.Equal(1, Count(o, "Twitter status posted"));
	}

	[Fact]
	public void ReturningToANamedPanel()
	{
		Session s = new Session();
		string o = s.Do("click LoadScreen LoadSceen HowtoScr\nshow Canvas");
		Assert.Equal("Canvas\n  HowtoScr\n", o.Substring(o.IndexOf("Canvas\n")));
		Assert.Equal(1, Host.Roots.Count(g => g.name == "LoadScreen"));
		foreach (string name in new[] { "introScr", "NoSuchPanel" })
		{
			o = s.Do("click LoadScreen LoadSceen " + name + "\nshow Canvas");
			Assert.Equal("Canvas\n  introScr\n    TimerText text=\"3 seconds remaining\"\n", o.Substring(o.IndexOf("Canvas\n")));
		}
	}

	[Fact]
	public void IntroCountsDownThenGivesWayToTitle()
	{
		Session s = new Session();
		// Waits add up: at 1.1 s two seconds remain, at 3.1 s none, and at 4.1 s the title
		// replaces the intro.
		Assert.Contains("TimerText text=\"2 seconds remaining...\"", s.Do("wait 1.1\nshow Canvas"));
		Assert.Contains("TimerText text=\"0 seconds remaining...\"", s.Do("wait 2\nshow Canvas"));
		Assert.Equal("Canvas\n  TitleScreen\n", s.Do("wait 1\nshow Canvas"));

		// the change runs once: with the intro left on, the title does not come back
		s = new Session();
		Host.Roots.First(g => g.name == "Canvas").transform.FindChild("introScr").GetComponent<WaitChangePanel>().OffPanel = null;
		string o = s.Do("wait 4.1\nclick UserInforMgr TouchStart\nwait 1\nshow Canvas");
		Assert.Equal("CharaCreateScreen", Line(o, "CharaCreateScreen"));
		Assert.Equal(string.Empty, Line(o, "TitleScreen"));
	}

	[Fact]
	public void ArrowBlinks()
	{
		Session s = new Session();
		s.Do("click LoadScreen LoadSceen HomeScreen");
		// Alpha at 0.7, 1.4 and 2.1 s is about half, near zero, then near half again. The pattern
		// admits a minus sign, and the invariant culture reads the output's '.' decimal point.
		float[] alpha = new[] { "wait 0.7", "wait 0.7", "wait 0.7" }.Select(step =>
			float.Parse(Regex.Match(s.Do(step + "\nshow Canvas/HomeScreen/Arrow"), @"color=\(1,1,1,([-\d.]+)\)").Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
		Assert.InRange(alpha[0], 0.48f, 0.52f);
		Assert.InRange(alpha[1], -0.01f, 0.03f);
		Assert.InRange(alpha[2], 0.45f, 0.55f);
	}

	[Fact]
	public void DeletingSavedDataSendsTheNextStartToCreation()
	{
		Session s = new Session(Prefs("score11", 300));
		// The saved name, gender and seeded score all go: ES2 keys are removed, the PlayerPrefs
		// file is emptied, and the next start goes to creation.
		s.Do("type Canvas/CharaCreateScreen/InputName 太郎\nclick UserInforMgr confirmCreateUser\nclick UserInforMgr DeleteDefaultFolder");
		Assert.False(ES2.Exists("playerName"));
		Assert.False(ES2.Exists("isMale"));
		Assert.Equal(string.Empty, File.ReadAllText(Path.Combine(s.Save, "PlayerPrefs.txt")));
		string o = s.Do("click LoadScreen LoadSceen TitleScreen\nclick UserInforMgr TouchStart\nshow Canvas");
		Assert.Equal("CharaCreateScreen", Line(o, "CharaCreateScreen"));
	}
}
