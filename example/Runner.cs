/*
 * Drives the game from text. The constructor clears static state from any earlier run, registers
 * the scenes and runs two frames so that scene 0 is built and started. Each Run call then turns
 * one line into one action and advances time through Host.Frame, in frames of 1/60 s. Act chooses
 * the action by the first word, while Find, Click and Show resolve object paths, call methods and
 * print the active tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Utage;

/// <summary>
/// The host's part: starts the player and turns typed lines into taps, time and the scenario's
/// commands. Program.Main and the tests feed it lines.
/// </summary>
public class Runner
{
	public Runner(string resourceFolder, string saveFolder)
	{
		// a new start of the program: no static state is left from a run before
		Host.Reset(saveFolder);
		AssetFileManager.Clear();
		AdvGraphicObjectFactory.CallbackCreateCustom = null;
		LoadScreenMgr.defaultScreen = string.Empty;
		Scenes.Register(resourceFolder);
		Application.LoadLevel(0);
		// LoadLevel only marks scene 0 as pending. This frame builds it and calls Start and
		// Update, and the next frame runs the steps of coroutines started here, which are
		// scheduled one frame later.
		Host.Frame();
		Host.Frame();
	}

	public void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		int frames = 1;
		AdvEngine engine = UnityEngine.Object.FindObjectOfType<AdvEngine>();
		// A failure, such as a missing word or an unknown object, prints the action word and the
		// message, and the frames still run.
		try { Act(w, line, engine, ref frames); }
		catch (Exception e) { Console.WriteLine(w[0] + ": " + e.Message); }
		for (int i = 0; i < frames; i++) Host.Frame();
	}

	void Act(string[] w, string line, AdvEngine engine, ref int frames)
	{
		switch (w[0])
		{
			case "click": Click(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
			case "type": Find(w[1]).GetComponent<InputField>().text = Rest(line, 2); break;
			// At 60 frames a second, wait 1.5 gives 90 frames and wait 0 gives none.
			case "wait": frames = (int)Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) * 60); break;
			// Input is cleared after each frame, so the Moved touch is seen for one frame and the
			// Ended touch in the frame that Run runs next.
			case "swipe":
				Input.AddTouch(TouchPhase.Moved, float.Parse(w[1], CultureInfo.InvariantCulture));
				Host.Frame();
				Input.AddTouch(TouchPhase.Ended, 0);
				break;
			case "rightclick": Input.PressRightButton(); break;
			case "wheel": Input.Scroll(w[1] == "up" ? 0.1f : -0.1f); break;
			case "tap": Find(w[1]).SendMessage("OnTouchDown", new TouchData2D()); break;
			// The argument is all the text after the second word, so send X a b passes "a b"; with
			// no third word it is null.
			case "send": engine.SendMessageCommand("StoryMgr", w[1], w.Length > 2 ? Rest(line, 2) : null); break;
			case "text":
			case "voice": engine.ShowText(w[1], Rest(line, 2), w[0] == "voice"); break;
			case "select": engine.Select(Rest(line, 1).Split('|')); break;
			case "skip": engine.Config.ToggleSkip(); break;
			case "graphic": engine.DrawGraphic(w[1], "Lwf"); break;
			case "fadeout": engine.FadeOutGraphic(); break;
			case "show": Show(w.Length > 1 ? w[1] : null); break;
			default: Console.WriteLine("unknown action: " + w[0]); break;
		}
	}

	/// <summary>
	/// Returns the line after its first words words, with inner spacing kept: with 2, "text Hana
	/// hi  there" gives "hi  there". Too few words give an empty string.
	/// </summary>
	static string Rest(string line, int words)
	{
		string rest = line.TrimStart();
		for (int i = 0; i < words; i++)
		{
			int space = rest.IndexOf(' ');
			rest = space < 0 ? string.Empty : rest.Substring(space + 1).TrimStart();
		}
		return rest;
	}

	/// <summary>An object by its path from its root, active or not.</summary>
	static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		// The first root with the first name is taken, then each further name descends one child
		// level; a missing name ends the walk.
		Transform t = Host.Roots.Where(g => g.name == names[0]).Select(g => g.transform).FirstOrDefault();
		for (int i = 1; i < names.Length && t != null; i++) t = t.FindChild(names[i]);
		if (t == null) throw new ArgumentException("no object " + path);
		return t.gameObject;
	}

	/// <summary>What a button wired to that public method does.</summary>
	static void Click(GameObject go, string method, string[] args)
	{
		// The GameObject is searched before its components, and only the first public method
		// matching the name and the argument count is called.
		foreach (object target in new object[] { go }.Concat(go.GetComponents<Component>()))
			foreach (MethodInfo m in target.GetType().GetMethods())
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != args.Length) continue;
				// Words convert in the invariant culture, so decimals use a dot; a word that can't
				// convert throws, and Run prints it.
				object[] values = ps.Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				object result = Host.Invoke(m, target, values);
				if (m.ReturnType != typeof(void)) Console.WriteLine(result);
				return;
			}
		Console.WriteLine("no method " + method + " on " + go.name);
	}

	static void Show(string path)
	{
		// No path prints every active root; a named object that is inactive in the hierarchy
		// prints nothing.
		foreach (GameObject go in path == null ? Host.Roots : new[] { Find(path) })
			if (go.activeInHierarchy) Print(go, 0);
	}

	static void Print(GameObject go, int depth)
	{
		StringBuilder s = new StringBuilder(new string(' ', depth * 2) + go.name);
		Transform t = go.transform;
		// Each depth indents two spaces; position, scale and rotation appear only when they differ
		// from 0, 1 and 0.
		if (t.localPosition.x != 0 || t.localPosition.y != 0 || t.localPosition.z != 0) s.Append(" pos=" + t.localPosition);
		if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) s.Append(" scale=" + t.localScale);
		if (t.eulerAngles.x != 0 || t.eulerAngles.y != 0 || t.eulerAngles.z != 0) s.Append(" rot=" + t.eulerAngles);
		foreach (Component c in go.GetComponents<Component>()) s.Append(Describe(c));
		Console.WriteLine(s);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) Print(t.GetChild(i).gameObject, depth + 1);
	}

	static string Describe(Component c)
	{
		// Each component adds at most one field, taken from the first check its type passes.
		if (c is Text) return " text=\"" + ((Text)c).text + "\"";
		if (c is InputField) return " input=\"" + ((InputField)c).text + "\"";
		if (c is TextArea2D) return " text=\"" + ((TextArea2D)c).text + "\"";
		if (c is Button) return " interactable=" + (((Button)c).interactable ? "true" : "false");
		if (c is Image)
		{
			Image image = (Image)c;
			return " sprite=" + (image.sprite ? image.sprite.name : "none") + " color=" + image.color
				+ (image.fillAmount != 1 ? " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty);
		}
		if (c is UguiView && ((UguiView)c).PrevView) return " from=" + ((UguiView)c).PrevView.name;
		if (c is LegacyUiButton) return " target=" + (((LegacyUiButton)c).Target ? ((LegacyUiButton)c).Target.name : "none") + " index=" + ((LegacyUiButton)c).Index;
		if (c is AdvGraphicLayer) return " order=" + ((AdvGraphicLayer)c).SettingData.Order;
		if (c is SoundManager)
		{
			SoundManager m = (SoundManager)c;
			return string.Format(CultureInfo.InvariantCulture, " se={0} voice={1} ambience={2} bgm={3} default={4}", m.SeVolume, m.VoiceVolume, m.AmbienceVolume, m.BgmVolume, m.DefaultVolume);
		}
		if (c is AdvEngine)
		{
			AdvEngine e = (AdvEngine)c;
			return " status=" + e.UiManager.Status + " page=" + (e.Page.IsShowingText ? "showing" : e.Page.IsWaitPage ? "waiting" : "idle")
				+ " skip=" + (e.Config.IsSkip ? "on" : "off") + " started=" + (e.IsStarted ? "yes" : "no") + " position=" + e.Position;
		}
		if (c is LWF.LWFObject)
		{
			LWF.LWFObject l = (LWF.LWFObject)c;
			if (l.lwf == null) return " lwf=not-loaded";
			return string.Format(CultureInfo.InvariantCulture, " lwf data={0} texture={1}x{2} scale=({3:0.####},{4:0.####}) move=({5:0.####},{6:0.####}) order={7}",
				l.lwf.dataSize, l.lwf.width, l.lwf.height, l.lwf.property.scaleX, l.lwf.property.scaleY, l.lwf.property.moveX, l.lwf.property.moveY, l.sortingOrder);
		}
		return string.Empty;
	}
}
