/*
 * Drives a chapter scene through Session scripts and checks the printed output, the quick-save
 * file and PlayerPrefs. Each script is a newline-separated list of steps such as click, send,
 * text, wait and show. Most tests start from Chapter(), sometimes with a chapter name and a save
 * folder. The boot tests build a Session from a Prefs save and a folder of resource files. Passing
 * an earlier session's Save, or Host.SaveFolder, into a new one is how a test checks what a new
 * start keeps.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>A chapter scene.</summary>
public class ChapterTests
{
	/// <summary>
	/// Four files, file0.bytes to file3.bytes, give the boot a queue to download over several
	/// steps; the percentages below are fractions of these four.
	/// </summary>
	static string Resources()
	{
		string folder = NewFolder();
		for (int i = 0; i < 4; i++) File.WriteAllText(Path.Combine(folder, "file" + i + ".bytes"), "data");
		return folder;
	}

	[Fact]
	public void BootDownloadsOnceThenStartsAtOnce()
	{
		string resources = Resources();
		Session s = new Session(Prefs("isMale", 1), resources);
		// Goes from the load screen into chapter Wa11, then repeats show Canvas/Boot five times so
		// that the download bar is caught part way through.
		string o = s.Do("click LoadScreen LoadSceen HomeScreen\nclick Canvas/HomeScreen LoadLevel Wa11\nwait 0.1" + string.Concat(Enumerable.Repeat("\nshow Canvas/Boot", 5)) + "\nshow");
		Assert.Contains("  DonwloadGroup\n    donwloadBar sprite=none color=(1,1,1,1) fill=0\n    textDownload text=\"0.0 %  ダウンロード中\"", o);
		// Two of the four files loaded gives fill 0.5 and 50.0 %.
		Assert.Contains("fill=0.5\n    textDownload text=\"50.0 %  ダウンロード中\"", o);
		Assert.Contains("AdvEngine status=Default page=idle skip=off started=yes", o);
		Assert.Contains("  Boot\n  MainGame\n  QueryChan sprite=imageBoy color=(1,1,1,1)\n  LoadingGroup\n", o);
		// A finished download sets the chapter's flag to 1; the next test starts with this flag
		// already saved.
		Assert.Equal(1, PlayerPrefs.GetInt("downloadedFlagWa11"));

		// Replaying in the same session must not show the download again, because the flag is
		// already set.
		o = s.Do("click StoryMgr replay\nwait 0.02\nshow");
		Assert.DoesNotContain("DonwloadGroup", o);
		Assert.Contains("started=yes", o);
		Assert.Equal("LoadingGroup", Line(o, "LoadingGroup"));
	}

	[Fact]
	public void FlaggedBootOfANewStartDownloadsOutOfSight()
	{
		string save = Prefs("downloadedFlagWa11", 1);
		Session s = new Session(save, Resources());
		string o = s.Do("click LoadScreen LoadSceen HomeScreen\nclick Canvas/HomeScreen LoadLevel Wa11\nwait 0.1\nshow\nshow\nclick Canvas/MainGame Close\nclick Canvas/Title Open\nwait 0.5\nshow");
		Assert.DoesNotContain("DonwloadGroup", o);
		// Each of the three show steps (two after the wait, one after going back to the title)
		// must include LoadingGroup.
		Assert.Equal(3, Count(o, "  LoadingGroup\n"));
		Assert.Contains("started=yes", Line(o, "AdvEngine"));
		// started once: the title that the player went back to stays
		Assert.Equal("Title", Line(o, "Title"));
	}

	[Fact]
	public void TitleMenuOpensEachViewWithTheTitleAsCaller()
	{
		Session s = Chapter();
		// Each pair is the title's tap method and the view it should open.
		foreach (string[] tap in new[] { new[] { "OnTapLoad", "SaveLoad" }, new[] { "OnTapConfig", "Config" }, new[] { "OnTapGallery", "Gallery" } })
		{
			// The view's line must name Title as its caller, and the title must be gone from
			// Canvas.
			string o = s.Do("click Canvas/Title Open\nclick Canvas/Title " + tap[0] + "\nshow Canvas");
			Assert.Equal(tap[1] + " from=Title", Line(o, tap[1]));
			Assert.Equal(string.Empty, Line(o, "Title"));
		}
		// MainGame is closed first so that OnTapStart has to bring it back while hiding the title.
		string started = s.Do("click Canvas/MainGame Close\nclick Canvas/Title Open\nclick Canvas/Title OnTapStart\nshow");
		Assert.Equal("MainGame", Line(started, "MainGame"));
		Assert.Equal(string.Empty, Line(started, "Title"));
	}

	[Fact]
	public void QuickSaveContinueAndDelete()
	{
		Session s = Chapter();
		string quickSave = Path.Combine(s.Save, "QuickSave Wa11");
		// If each step advances Position by one, the file's 3 matches a save made while handling
		// HideQuestion, the third step, before the last text.
		s.Do("text Sho こんにちは\nsend EndCountTime 50\nsend HideQuestion\ntext Sho またね");
		Assert.Equal("3", File.ReadAllText(quickSave));
		Assert.Equal(50, PlayerPrefs.GetInt("savedScore11"));
		string o = s.Do("send Unknown\nsend ShowLoadButton\nshow Canvas");
		// A message name with no handler is reported in the output instead of failing the step.
		Assert.Contains("Unknown Message:Unknown", o);
		Assert.Equal("ContinueGroup", Line(o, "ContinueGroup"));
		Assert.Equal(string.Empty, Line(o, "LoadingGroup"));

		// Replay followed by LoadAutoSave restores Position 3 and the saved score, so ending the
		// count with 0 points still reports 50.
		o = s.Do("click StoryMgr replay\nsend LoadAutoSave\nshow\nsend EndCountTime 0");
		Assert.Contains("position=3", o);
		Assert.Contains("EndCountTime Score: 50", o);
		Assert.Equal(string.Empty, Line(o, "ContinueGroup"));

		// DeleteData removes the quick-save file and the chapter's score and question-number keys,
		// so reads fall back to the -1 default.
		s.Do("send DeleteData");
		Assert.False(File.Exists(quickSave));
		Assert.Equal(-1, PlayerPrefs.GetInt("savedScore11", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("nowQuesNo11", -1));
	}

	[Fact]
	public void TimedQuestionCountsDownWithAlertAndScoresPoints()
	{
		Session s = Chapter();
		// At StartCountTime 10 the digit images M0, M1, S0 and S1 take the sprites 0, 0, 1 and 0,
		// the digits of 00:10.
		string o = s.Do("send ShowQuestion\nshow Canvas/QuestionGroup\nsend StartCountTime 10\nshow Canvas/TimeGroup");
		Assert.Contains("play selectionHappen\nQuestionGroup pos=(0,-600,0)", o);
		Assert.Contains("TextTimer text=\"00:10\"\n  M0 sprite=0 color=(1,1,1,1)\n  M1 sprite=0 color=(1,1,1,1)\n  S0 sprite=1 color=(1,1,1,1)\n  S1 sprite=0 color=(1,1,1,1)", o);
		o = s.Do("wait 5\nshow Canvas/AlertBorder\nwait 0.3\nshow Canvas/AlertBorder\nshow Canvas/TimeGroup");
		Assert.Equal(2, Count(o, "ImageTop sprite=none color=(1,0,0,"));
		Assert.NotEqual(Line(o.Substring(0, o.IndexOf("AlertBorder", 5)), "ImageTop"), Line(o, "ImageTop"));
		Assert.Contains("TextTimer text=\"00:05\"", o);

		// Sends EndCountTime with 100, with no argument and with a non-number; after two more
		// seconds the timer must still read 00:05, so the count has stopped.
		o = s.Do("send EndCountTime 100\nsend EndCountTime\nsend EndCountTime ten\nwait 2\nshow Canvas/TimeGroup\nsend HideQuestion\nshow Canvas");
		Assert.Contains("EndCountTime Score: 100\n", o);
		Assert.Contains("EndCountTime Score: 110\n", o);
		Assert.Contains("TextTimer text=\"00:05\"", o);
		// Only output after the Hide Question marker is searched for TimeGroup, so the earlier
		// TimeGroup dump is not counted.
		Assert.Equal(string.Empty, Line(o, "QuestionGroup") + Line(o, "AlertBorder") + Line(o.Substring(o.IndexOf("Hide Question")), "TimeGroup"));
	}

	[Fact]
	public void CountdownTimesOutWithTheChaptersSprite()
	{
		// Each chapter is paired with the timeout sprite it should show.
		foreach (string[] chapter in new[] { new[] { "Wa21", "timeoutKarin" }, new[] { "Wa22", "timeoutTaku" }, new[] { "Wa31", "timeoutSho" } })
		{
			Session s = Chapter(chapter[0]);
			// The non-numeric StartCountTime falls back to 10 seconds, so waiting 10 runs the
			// clock out.
			string o = s.Do("send EndCountTime 30\nsend ShowQuestion\nsend StartCountTime soon\nwait 10\nshow Canvas\nsend EndCountTime");
			Assert.Contains("Error: argument wrong fomat, default 10s", o);
			Assert.Contains("go to bad ending", o);
			Assert.Equal("TimeOut sprite=" + chapter[1] + " color=(1,1,1,1)", Line(o, "TimeOut"));
			Assert.Equal(string.Empty, Line(o, "QuestionGroup") + Line(o, "TimeGroup"));
			Assert.Contains("EndCountTime Score: 0", o);
			// The chapter number is the name after its first two letters, e.g. Wa21 gives
			// nowQuesNo21.
			Assert.Equal(1, PlayerPrefs.GetInt("nowQuesNo" + chapter[0].Substring(2), -1));
		}
		// 60 seconds reads 01:00, so M1 takes the sprite of digit 1.
		Assert.Contains("TextTimer text=\"01:00\"\n  M0 sprite=0 color=(1,1,1,1)\n  M1 sprite=1", Chapter().Do("send StartCountTime 60\nshow Canvas/TimeGroup"));
	}

	[Fact]
	public void SoundSettingsGoToTheEngine()
	{
		// isSeOn 0 sets se, voice and ambience to 0 and silences the answer sounds; isMale 0 picks
		// the girl image.
		string o = Chapter("Wa11", Prefs("isSeOn", 0, "isMale", 0)).Do("send ShowQuestion\nclick StoryMgr PlaySoundTouchAns\nclick StoryMgr PlaySoundConfirmAns\nshow");
		Assert.Contains(" se=0 voice=0 ambience=0 bgm=1 default=1", o);
		Assert.Contains("QueryChan sprite=imageGirl", o);
		Assert.DoesNotContain("play", o);
		// DefaultVolume drops to 0 only when both settings are off; with isBgmOn 0 alone, the
		// third case still gives default 1.
		o = Chapter("Wa11", Prefs("isSeOn", 0, "isBgmOn", 0)).Do("show AdvEngine");
		Assert.Contains(" se=0 voice=0 ambience=0 bgm=0 default=0", o);
		o = Chapter("Wa11", Prefs("isBgmOn", 0, "isMale", 1)).Do("click StoryMgr PlaySoundTouchAns\nclick StoryMgr PlaySoundConfirmAns\nshow");
		Assert.Contains(" se=1 voice=1 ambience=1 bgm=0 default=1", o);
		Assert.Contains("play selectionTouch\nplay selectionConfirm\n", o);
		Assert.Contains("QueryChan sprite=imageBoy", o);
	}

	[Fact]
	public void LeavingReplaysGoesOnOrReturnsHome()
	{
		Session s = Chapter();
		// Replay sets the engine's Position back to 0 after one text step.
		s.Do("text Sho こんにちは\nclick StoryMgr replay");
		Assert.Contains("position=0", s.Do("show AdvEngine"));
		s.Do("click StoryMgr nextChapter Wa12");
		Assert.Equal("Wa12", Application.loadedLevelName);
		string o = s.Do("click StoryMgr changeScreen ResultScr\nshow Canvas");
		Assert.Contains("load\nsc nameResultScr\n", o);
		Assert.Equal("Story", Application.loadedLevelName);
		// 19 is the length of "Canvas\n" (7) plus "  ResultScr\n" (12), so ResultScr must be the
		// first child of Canvas.
		Assert.Equal("Canvas\n  ResultScr\n", o.Substring(o.IndexOf("Canvas\n"), 19));
		// Exactly one LoadScreen root must remain after the scene change.
		Assert.Equal(1, Host.Roots.Count(g => g.name == "LoadScreen"));
	}

	[Fact]
	public void ChapterResultAndEndingShareTheScoreBands()
	{
		// Scores on each side of the two band edges: 270 and up is HappyEnd, 140 to 269 NormalEnd,
		// below 140 BadEnd.
		foreach (int score in new[] { 270, 269, 140, 139 })
		{
			Session s = Chapter();
			string o = s.Do("send EndCountTime " + score + "\nclick Canvas/Result Open\nclick Canvas/Ending Open\nshow Canvas");
			string lit = score >= 270 ? "HappyEnd" : score >= 140 ? "NormalEnd" : "BadEnd";
			foreach (string image in new[] { "HappyEnd", "NormalEnd", "BadEnd" })
				Assert.EndsWith(image == lit ? "(1,1,1,1)" : "(0.5,0.5,0.5,0.5)", Line(o, image));
			// LookbackButton and ConfirmQuestion appear only from 270 up; GotoHomeButton and
			// LookBack appear only below it.
			Assert.Equal(score >= 270, Line(o, "LookbackButton") != string.Empty);
			Assert.Equal(score < 270, Line(o, "GotoHomeButton") != string.Empty);
			Assert.Equal(score >= 270, Line(o, "ConfirmQuestion") != string.Empty);
			Assert.Equal(score < 270, Line(o, "LookBack") != string.Empty);
		}
	}

	[Fact]
	public void BestScoreIsKeptAndShownAtHome()
	{
		// 300 is saved into Host.SaveFolder; the second session, started from that folder, scores
		// 150, yet score11 must stay 300.
		Chapter().Do("send EndCountTime 300\nclick Canvas/Result Open");
		Session s = Chapter("Wa11", Host.SaveFolder);
		string o = s.Do("send EndCountTime 150\nclick Canvas/Result Open\nclick StoryMgr changeScreen ResultScr\nshow Canvas/ResultScr");
		Assert.Equal(300, PlayerPrefs.GetInt("score11"));
		Assert.Contains("  Result11\n    end sprite=Hending", o);
	}

	[Fact]
	public void EndingQuizAsksThreeQuestionsThenOpensLookBack()
	{
		Session s = Chapter();
		// At 280 points the ending first shows LoadingGroup with the first question, and after one
		// second only the question.
		string o = s.Do("send EndCountTime 280\nclick Canvas/Ending Open\nshow Canvas/Ending\nwait 1\nshow Canvas/Ending");
		Assert.Contains("Ending\n  LoadingGroup\n  ConfirmQuestion\n    QuesText text=\"友達の写真を本人に聞かずにネットに載せてもいい？\"", o);
		Assert.Contains("Ending\n  ConfirmQuestion\n", o);
		// The second, immediate true tap prints nothing, so the output starts with a single
		// badAnswer; then false and true earn two goodAnswer plays.
		o = s.Do("click Canvas/Ending onTapAns true\nclick Canvas/Ending onTapAns true\nshow Canvas/Ending\nwait 1\nclick Canvas/Ending onTapAns false\nwait 1\nclick Canvas/Ending onTapAns true\nshow Canvas");
		Assert.StartsWith("play badAnswer\nEnding\n  ConfirmQuestion\n    QuesText text=\"炎上している人を一緒に責めれば、正義の味方になれる？\"", o);
		Assert.Contains("play goodAnswer\nplay goodAnswer\n", o);
		Assert.Equal("LookBack", Line(o, "LookBack"));
		Assert.Equal(2, PlayerPrefs.GetInt("goodAns11"));

		Session again = Chapter("Wa11", s.Save);
		again.Do("send EndCountTime 280\nclick Canvas/Ending Open\nwait 1\nclick Canvas/Ending onTapAns true\nwait 1\nclick Canvas/Ending onTapAns true\nwait 1\nclick Canvas/Ending onTapAns true");
		Assert.Equal(2, PlayerPrefs.GetInt("goodAns11"));
	}

	[Fact]
	public void LookBackShowsTheChaptersFeedback()
	{
		string o = Chapter("Wa22").Do("click Canvas/LookBack Open\nshow Canvas/LookBack");
		// The expected text comes from ConfirmQuesList.feedBack22, the entry for chapter Wa22.
		Assert.Equal("FeedbackText text=\"" + new ConfirmQuesList().feedBack22 + "\"", Line(o, "FeedbackText"));
	}

	[Fact]
	public void TempterHintsComeFromTheChaptersTable()
	{
		// Three calls give a hint line for chapter 11, an empty line for chapter 12, and "no
		// string" for chapter 99.
		string o = Chapter().Do("click StoryMgr getHintText 11 0 1\nclick StoryMgr getHintText 12 8 2\nclick StoryMgr getHintText 99 0 1");
		Assert.Equal("救えば、お前のような被害者が次々生まれるかも知れない\n\nno string\n", o);
	}
}
