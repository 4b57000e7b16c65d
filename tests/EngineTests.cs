/*
 * Drives the chapter scene's engine with typed input lines and checks the state it prints. Each
 * test starts from Chapter, which has already entered the scene, and reuses one session, so each
 * assertion sees the state the step before left behind. WritePng writes the image headers that the
 * graphics test loads.
 */
using System.IO;
using Xunit;
using static Session;

/// <summary>What the engine calls in the chapter scene.</summary>
public class EngineTests
{
	/// <summary>
	/// Keeps the last AdvEngine line up to its sound volumes, so "AdvEngine status=Default
	/// page=idle ... position=1 se=1 ..." loses everything from " se=" and checks don't depend on
	/// volumes.
	/// </summary>
	static string Status(Session s, string lines)
	{
		string o = s.Do(lines + "\nshow AdvEngine");
		return Line(o, "AdvEngine").Split(" se=")[0];
	}

	[Fact]
	public void MessageWindowInputFollowsTheEnginesStatus()
	{
		Session s = Chapter();
		Assert.Contains("status=Default page=showing", Status(s, "text Sho こんにちは\nrightclick"));
		Assert.Contains("status=Default page=waiting", Status(s, "tap Canvas/MessageWindow"));
		// Right-click while text was showing left the window up; once the page waits, right-click
		// hides it and the next one restores it.
		Assert.Contains("status=HideMessageWindow", Status(s, "rightclick"));
		Assert.Contains("status=Default", Status(s, "rightclick"));
		Assert.Contains("status=Default page=waiting", Status(s, "rightclick\ntap Canvas/MessageWindow"));
		Assert.Contains("status=Backlog page=waiting", Status(s, "wheel up"));
		// In the backlog, right-click, wheel and message-window taps all keep it open; tapping the
		// backlog, then wheeling down, returns to Default.
		Assert.Contains("status=Backlog page=waiting", Status(s, "rightclick\nwheel up\nwheel down\ntap Canvas/MessageWindow"));
		Assert.Contains("status=Default page=idle", Status(s, "tap Canvas/Backlog\nwheel down"));
		Assert.Contains("status=Default page=showing skip=off", Status(s, "text Sho またね\nskip\ntap Canvas/MessageWindow"));
		Assert.Contains("status=Default page=idle", Status(s, "tap Canvas/MessageWindow\ntap Canvas/MessageWindow"));
	}

	[Fact]
	public void InputManagerCasesPerStatus()
	{
		Session s = Chapter();
		Assert.Contains("status=Default page=showing", Status(s, "text Sho やあ\nwheel up\nwheel down"));
		Assert.Contains("status=Backlog", Status(s, "tap Canvas/MessageWindow\nrightclick\nwheel up"));
	}

	[Fact]
	public void BacklogAndSelectionItems()
	{
		Session s = Chapter();
		string o = s.Do("text Sho おはよう\nvoice Karin やあ\ntap Canvas/MessageWindow\nwheel up\nshow Canvas/Backlog");
		// Only the voiced line gets a SoundIcon, and its index matches its item.
		Assert.Equal("Backlog\n  Item0\n    Text text=\"おはよう\"\n    CharacterName text=\"Sho\"\n  Item1\n    Text text=\"やあ\"\n    CharacterName text=\"Karin\"\n    SoundIcon target=Backlog index=1\n", o);
		Assert.Equal("Backlog\n", s.Do("tap Canvas/Backlog\nshow Canvas/Backlog"));
		o = s.Do("select はい|いいえ\nshow Canvas/Selection");
		Assert.Equal("Selection\n  Choice0\n    Text text=\"はい\"\n  Choice1\n    Text text=\"いいえ\"\n", o);
	}

	[Fact]
	public void LwfGraphicsLoadThroughTheEngine()
	{
		string resources = NewFolder();
		WritePng(Path.Combine(resources, "op.png"), 640, 480);
		WritePng(Path.Combine(resources, "ed.png"), 320, 200);
		File.WriteAllBytes(Path.Combine(resources, "op.lwf.bytes"), new byte[100]);
		File.WriteAllBytes(Path.Combine(resources, "ed.lwf.bytes"), new byte[50]);
		Session s = Chapter("Wa11", null, resources);
		string shown = "AdvEngine status=Default page=idle skip=off started=yes position={0} se=1 voice=1 ambience=1 bgm=1 default=1\n  Layer order=10\n";
		string op = "    Graphic\n      root\n        op.lwf.bytes lwf data=100 texture=640x480 scale=(0.01,0.01) move=(-3.2,-2.4) order=10\n";
		// The texture size comes from the PNG with the same base name, and data is the byte length
		// of the .lwf.bytes file. Move is half the texture size times the 0.01 scale, negated, so
		// 640x480 gives (-3.2,-2.4).
		Assert.Equal(string.Format(shown, 1) + op, s.Do("graphic op.lwf.bytes\nshow AdvEngine"));
		// Loading the same file again keeps one entry, a different file replaces it, and fadeout
		// removes the layer.
		Assert.Equal(string.Format(shown, 2) + op, s.Do("graphic op.lwf.bytes\nshow AdvEngine"));
		Assert.Equal(string.Format(shown, 3) + "    Graphic\n      root\n        ed.lwf.bytes lwf data=50 texture=320x200 scale=(0.01,0.01) move=(-1.6,-1) order=10\n", s.Do("graphic ed.lwf.bytes\nshow AdvEngine"));
		Assert.Equal(string.Format(shown, 4), s.Do("fadeout\nshow AdvEngine"));
	}

	/// <summary>The PNG signature and an IHDR chunk: what gives a texture its size.</summary>
	static void WritePng(string path, int width, int height)
	{
		byte[] png = new byte[33];
		new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 }.CopyTo(png, 0);
		for (int i = 0; i < 4; i++)
		{
			// Writes width and height big-endian at offsets 16 and 20; 640 becomes 0,0,2,128, and
			// the remaining bytes stay zero.
			png[16 + i] = (byte)(width >> (24 - 8 * i));
			png[20 + i] = (byte)(height >> (24 - 8 * i));
		}
		File.WriteAllBytes(path, png);
	}
}
