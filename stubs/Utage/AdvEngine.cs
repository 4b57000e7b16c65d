// Stand-in for the Utage visual-novel engine (Utage): a plain stand-in with no scenario player.
// The host hands the engine the scenario's commands (host side members below).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Utage
{
	public class AdvEngine : MonoBehaviour
	{
		/// <summary>host side: the asset server's folder, queued at boot</summary>
		public string resourceFolder;
		AdvUiManager uiManager = new AdvUiManager();
		AdvPage page = new AdvPage();
		AdvConfig config = new AdvConfig();
		AdvSelectionManager selectionManager = new AdvSelectionManager();
		AdvGraphicManager graphicManager = new AdvGraphicManager();
		Dictionary<string, GraphicInfoList> graphics = new Dictionary<string, GraphicInfoList>();
		bool isWaitBootLoading = true;

		public AdvUiManager UiManager { get { return uiManager; } }
		public AdvPage Page { get { return page; } }
		public AdvConfig Config { get { return config; } }
		public AdvSelectionManager SelectionManager { get { return selectionManager; } }
		public AdvGraphicManager GraphicManager { get { return graphicManager; } }
		public bool IsWaitBootLoading { get { return isWaitBootLoading; } }
		public List<AdvBacklog> Backlogs = new List<AdvBacklog>();
		public bool IsStarted { get; private set; }
		/// <summary>The count of scenario commands run: what the quick save keeps.</summary>
		public int Position { get; private set; }

		void Update()
		{
			if (isWaitBootLoading)
			{
				AssetFileManager.QueueFolder(resourceFolder);
				isWaitBootLoading = false;
			}
			else AssetFileManager.LoadNext();
		}

		public void StartGame() { IsStarted = true; }

		string QuickSavePath { get { return Path.Combine(Host.SaveFolder, "QuickSave " + Application.loadedLevelName); } }

		public void QuickSave()
		{
			Directory.CreateDirectory(Host.SaveFolder);
			File.WriteAllText(QuickSavePath, Position.ToString());
		}

		public void QuickLoad()
		{
			if (!File.Exists(QuickSavePath)) return;
			Position = int.Parse(File.ReadAllText(QuickSavePath));
			IsStarted = true;
		}

		public void DeleteQuickSave() { File.Delete(QuickSavePath); }

		// host side: the scenario's commands
		public void ShowText(string characterName, string text, bool isVoice)
		{
			Position++;
			page.Show();
			Backlogs.Add(new AdvBacklog { Text = text, CharacterName = characterName, IsVoice = isVoice });
		}

		/// <summary>The scenario's SendMessage command: OnDoCommand, then OnWait, to the named object.</summary>
		public void SendMessageCommand(string objectName, string name, string arg)
		{
			Position++;
			GameObject target = GameObject.Find(objectName);
			AdvCommandSendMessage command = new AdvCommandSendMessage(name, arg);
			target.SendMessage("OnDoCommand", command);
			target.SendMessage("OnWait", command);
		}

		public void Select(string[] choices)
		{
			Position++;
			selectionManager.Selections = new List<AdvSelection>();
			foreach (string choice in choices) selectionManager.Selections.Add(new AdvSelection { Text = choice });
		}

		/// <summary>Draws FILE on the layer; the same file is the same graphic.</summary>
		public void DrawGraphic(string file, string fileType)
		{
			Position++;
			AdvGraphicLayer layer = graphicManager.Layer;
			GraphicInfoList graphic;
			if (!graphics.TryGetValue(file, out graphic))
				graphics[file] = graphic = new GraphicInfoList(new GraphicInfo(AssetFileManager.GetFileCreateIfMissing(file)));
			if (!layer.Current)
			{
				Type type = null;
				if (AdvGraphicObjectFactory.CallbackCreateCustom != null) AdvGraphicObjectFactory.CallbackCreateCustom(fileType, ref type);
				if (type == null) { Debug.LogError("no graphic object for " + fileType); return; }
				GameObject go = UtageToolKit.AddChild(layer.transform, new GameObject("Graphic"));
				layer.Current = (AdvGraphicObject)go.AddComponent(type);
				layer.Current.Init(this, layer);
			}
			layer.Current.Draw(graphic, 0.2f);
		}

		public void FadeOutGraphic()
		{
			Position++;
			AdvGraphicObject current = graphicManager.Layer.Current;
			graphicManager.Layer.Current = null;
			if (current) current.OnFadeOut(0.2f);
		}
	}

	public class AdvUiManager
	{
		public enum UiStatus { Default, Backlog, HideMessageWindow };
		public UiStatus Status { get; set; }
	}

	public class AdvPage
	{
		public bool IsShowingText { get; private set; }
		public bool IsWaitPage { get; private set; }

		/// <summary>Ends the text animation, or the page while it waits.</summary>
		public void InputSendMessage()
		{
			if (IsShowingText) { IsShowingText = false; IsWaitPage = true; }
			else IsWaitPage = false;
		}

		internal void Show() { IsShowingText = true; IsWaitPage = false; }
	}

	public class AdvConfig
	{
		public bool IsSkip { get; private set; }
		public bool IsMouseWheelSendMessage { get; set; }
		public void ToggleSkip() { IsSkip = !IsSkip; }
	}

	public class AdvSelectionManager
	{
		public List<AdvSelection> Selections = new List<AdvSelection>();
	}

	public class AdvSelection
	{
		public string Text { get; set; }
	}

	public class AdvBacklog
	{
		public string Text { get; set; }
		public string CharacterName { get; set; }
		public bool IsVoice { get; set; }
	}

	public class AdvCommandSendMessage
	{
		public AdvCommandSendMessage(string name, string arg2) { Name = name; Arg2 = arg2; IsWait = true; }
		public string Name { get; private set; }
		public string Arg2 { get; private set; }
		public bool IsWait { get; set; }
	}
}
