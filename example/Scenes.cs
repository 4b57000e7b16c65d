/*
 * Builds every scene in code and registers them with Host in build order: Initial, Story, then two
 * scenes per chapter. Host runs each build while loading a scene and afterwards activates the
 * roots the build created. Obj, Add, Img, Txt and Btn create named objects, optionally inactive,
 * under a parent. Story and Chapter then wire the components to each other and fill unset art and
 * sound fields through Placeholders.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Utage;

/// <summary>
/// The game's scenes, in build order, built in code: only the objects, child names and field
/// values that the components use. Art and sounds are blank placeholders named after their fields.
/// </summary>
public static class Scenes
{
	public static void Register(string resourceFolder)
	{
		// Build order gives the indexes: Initial 0, Story 1, then each chapter followed by its f
		// scene, so Wa11 is 2, Wa11 f is 3, and so on up to Wa31 f at 11.
		Host.AddScene("Initial", () => Obj("InitialMgr").AddComponent<InitialMgr>());
		Host.AddScene("Story", Story);
		foreach (int waNo in new[] { 11, 12, 21, 22, 31 })
		{
			// Each loop pass has its own waNo, so every lambda builds its own chapter. The
			// resource folder is null when the program got no argument.
			Host.AddScene("Wa" + waNo, () => Chapter(waNo, resourceFolder));
			Host.AddScene("Wa" + waNo + " f", () => Chapter(waNo, resourceFolder));
		}
	}

	static GameObject Obj(string name, Component parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Component parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Image Img(string name, Component parent, bool active = true) { return Add<Image>(name, parent, active); }
	static Text Txt(string name, Component parent) { return Add<Text>(name, parent); }

	static Button Btn(string name, Component parent)
	{
		// The Image object is found again by name under the parent so that the Button can be
		// added, which means button names must differ from those of earlier siblings.
		Img(name, parent);
		return parent.transform.FindChild(name).gameObject.AddComponent<Button>();
	}

	/// <summary>Each unset Sprite and AudioClip field gets a blank placeholder named after it.</summary>
	static void Placeholders(object c)
	{
		// Only public fields that are still null and typed exactly Sprite or AudioClip are filled.
		// Arrays such as StoryMgr.S are left alone, and values set earlier are kept.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.GetValue(c) == null && (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)))
				f.SetValue(c, f.FieldType == typeof(Sprite) ? (object)new Sprite(f.Name) : new AudioClip(f.Name));
	}

	/// <summary>The home scene: one Canvas whose direct children are the panels.</summary>
	static void Story()
	{
		LoadScreenMgr loadScreen = Add<LoadScreenMgr>("LoadScreen");
		// The canvas is a root. Each panel below it is created inactive except introScr, which is
		// the only active panel at load.
		Transform canvas = Obj("Canvas").transform;
		loadScreen.canvas = canvas;

		WaitChangePanel intro = Add<WaitChangePanel>("introScr", canvas);
		// TitleScreen serves as both the intro's OnPanel and UserInforMgr's TitleScreen, and it
		// starts inactive.
		Transform title = Obj("TitleScreen", canvas, false).transform;
		intro.timeRemain = 3;
		intro.TimerText = Txt("TimerText", intro);
		intro.OffPanel = intro.gameObject;
		intro.OnPanel = title.gameObject;
		intro.loadScene = string.Empty;
		loadScreen.introScr = intro.gameObject;

		CreateCharacterMgr chara = Add<CreateCharacterMgr>("CharaCreateScreen", canvas, false);
		Placeholders(chara);
		chara.inputName = Add<InputField>("InputName", chara);
		chara.inputedName = Txt("InputedName", chara);
		chara.genderIcon = Obj("GenderIcon", chara).transform;
		Img("Image_Man", chara.genderIcon);
		Img("Image_Lady", chara.genderIcon);
		chara.CharaImageSelecting = Img("CharaImageSelecting", chara);
		// Placeholders ran first, so maleChara already holds its placeholder sprite here.
		chara.CharaImageSelecting.sprite = chara.maleChara;
		chara.CharaImageSelected = Img("CharaImageSelected", chara);
		chara.buttonMale = Btn("ButtonMale", chara);
		chara.buttonFemale = Btn("ButtonFemale", chara);
		Button confirm = Btn("ButtonConfirm", chara);
		// The confirm button starts out not interactable and is the same Button handed to
		// UserInforMgr as confirmBtn.
		confirm.interactable = false;
		chara.oplwfboy = Obj("OpBoy", chara, false);
		chara.oplwfgirl = Obj("OpGirl", chara, false);

		GameMgr game = Add<GameMgr>("HomeScreen", canvas, false);
		game.seOn = Obj("SeOn", game);
		game.seOff = Obj("SeOff", game);
		game.bgmOn = Obj("BgmOn", game);
		game.bgmOff = Obj("BgmOff", game);
		game.black = Obj("Black", game, false);
		game.LoadingGroup = Obj("LoadingGroup", game, false);
		Img("Arrow", game).gameObject.AddComponent<arrowController>();

		WaController wa = Add<WaController>("StoryGEAScr", canvas, false);
		wa.ChaptersObj = Obj("Chapters", wa).transform;
		for (int i = 1; i <= 5; i++) Btn("Button_Chapter" + i, wa.ChaptersObj);
		// waList is filled index by index, up to WaController.waSize, with inactive Entry objects.
		for (int i = 0; i < WaController.waSize; i++) wa.waList[i] = Obj("Entry" + i, wa, false);
		wa.endWa = Btn("EndWa", wa).gameObject;
		loadScreen.StoryGEAScr = wa.gameObject;

		Add<HowtoMgr>("HowtoScr", canvas, false).MaxItem = 4;

		ResultMgr result = Add<ResultMgr>("ResultScr", canvas, false);
		Placeholders(result);
		// The codes follow the chapter order of Register. Slot i sits 200 lower per index, so
		// Result21 (i 2) is at y -400.
		GameObject[] slots = new[] { "11", "12", "21", "22", "31" }.Select((code, i) =>
		{
			GameObject slot = Obj("Result" + code, result);
			slot.transform.localPosition = new Vector3(0, -200 * i, 0);
			Img("end", slot.transform);
			// Placeholders only fills the objects passed to it, so this Image's sprite is set
			// directly.
			Img("Ans", slot.transform).sprite = new Sprite("Ans");
			// Children A to D are named by Substring(k, 1) and placed at x 100 to 400, y -50.
			for (int k = 0; k < 4; k++) Obj("ABCD".Substring(k, 1), slot.transform).transform.localPosition = new Vector3(100 * (k + 1), -50, 0);
			return slot;
		}).ToArray();
		result.result11 = slots[0];
		result.result12 = slots[1];
		result.result21 = slots[2];
		result.result22 = slots[3];
		result.result31 = slots[4];
		result.resultIcon = Img("ResultIcon", result);

		Add<SNSmgr>("SNSScr", canvas, false);

		UserInforMgr user = Add<UserInforMgr>("UserInforMgr");
		user.gameObject.AddComponent<AudioSource>();
		Placeholders(user);
		user.TitleScreen = title.gameObject;
		user.HomeScreen = game.gameObject;
		user.CharaCreateScreen = chara.gameObject;
		user.CharaMgr = chara;
		user.opBoy = chara.oplwfboy;
		user.opGirl = chara.oplwfgirl;
		user.confirmBtn = confirm;
	}

	/// <summary>A chapter scene; a " f" scene is built like its chapter.</summary>
	static void Chapter(int waNo, string resourceFolder)
	{
		AdvEngine engine = Add<AdvEngine>("AdvEngine");
		engine.resourceFolder = resourceFolder;
		engine.Config.IsMouseWheelSendMessage = true;
		SoundManager sound = engine.gameObject.AddComponent<SoundManager>();
		engine.gameObject.AddComponent<LwfForUtage>();
		engine.GraphicManager.Layer = Add<AdvGraphicLayer>("Layer", engine);
		engine.GraphicManager.Layer.SettingData.Order = 10;

		StoryMgr story = Add<StoryMgr>("StoryMgr");
		story.gameObject.AddComponent<AudioSource>();
		story.gameObject.AddComponent<HintTextinQuesList>();
		story.waNo = waNo;
		story.advEngine = engine;
		// Both StoryMgr's public advEngine and its non-public engine field point to this engine.
		// The second is set by reflection because it is not public.
		typeof(StoryMgr).GetField("engine", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(story, engine);
		story.soundControl = sound;
		// Placeholders runs after soundControl and the other fields are set, so only the sprite
		// and clip fields that are still null get placeholders.
		Placeholders(story);
		// Ten sprites named 0 to 9, so sprite i is named i.
		story.S = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();

		Transform canvas = Obj("Canvas").transform;
		UtageUguiBootPQ boot = Add<UtageUguiBootPQ>("Boot", canvas);
		boot.DonwloadGroup = Obj("DonwloadGroup", boot, false);
		boot.donwloadBar = Img("donwloadBar", boot.DonwloadGroup.transform);
		boot.textDownload = Txt("textDownload", boot.DonwloadGroup.transform);
		UtageUguiTitlePQ title = Add<UtageUguiTitlePQ>("Title", canvas, false);
		boot.title = title;
		// One MainGame view is both the title's mainGame and StoryMgr's mainGame. SaveLoad and
		// LoadingGroup are shared the same way.
		title.mainGame = story.mainGame = Add<UtageUguiMainGamePQ>("MainGame", canvas, false);
		title.load = story.UtageSaveLoad = Add<UtageUguiSaveLoad>("SaveLoad", canvas, false);
		title.config = Add<UtageUguiConfig>("Config", canvas, false);
		title.gallery = Add<UtageUguiGallery>("Gallery", canvas, false);
		story.queryChan = Img("QueryChan", canvas);

		story.QuestionGroup = Obj("QuestionGroup", canvas, false);
		story.QuestionGroup.AddComponent<uTools.uTweenPosition>().from = new Vector3(0, -600, 0);
		story.TextQuestion = Txt("TextQuestion", story.QuestionGroup.transform);
		story.TimeGroup = Obj("TimeGroup", canvas, false);
		Transform time = story.TimeGroup.transform;
		story.TextTimer = Txt("TextTimer", time);
		story.M0 = Img("M0", time);
		story.M1 = Img("M1", time);
		story.S0 = Img("S0", time);
		story.S1 = Img("S1", time);
		story.timeOut = Img("TimeOut", canvas, false).gameObject;
		story.AlertBorder = Obj("AlertBorder", canvas, false);
		foreach (string side in new[] { "ImageLeft", "ImageRight", "ImageTop", "ImageBottom" }) Img(side, story.AlertBorder.transform);
		story.ContinueGroup = Obj("ContinueGroup", canvas, false);
		boot.LoadingGroup = story.LoadingGroup = Obj("LoadingGroup", canvas, false);

		AdvLegacyInputManager input = Add<AdvLegacyInputManager>("MessageWindow", canvas);
		input.gameObject.AddComponent<Node2D>();
		input.gameObject.AddComponent<BoxCollider2D>();
		input.InitOnCreate(engine, 800, 200);
		// Backlog and Selection stay active under the canvas, so their Update runs each frame and
		// builds items from the engine's state.
		Add<BacklogList>("Backlog", canvas).engine = engine;
		Add<SelectionList>("Selection", canvas).engine = engine;

		UtageUguiResultPQ result = Add<UtageUguiResultPQ>("Result", canvas, false);
		result.gotoHomeButton = Btn("GotoHomeButton", result).gameObject;
		result.lookbackButton = Btn("LookbackButton", result).gameObject;
		result.HappyEnd = Img("HappyEnd", result);
		result.NormalEnd = Img("NormalEnd", result);
		result.BadEnd = Img("BadEnd", result);
		result.storyMgr = story;

		UtageUguiEndingPQ ending = Add<UtageUguiEndingPQ>("Ending", canvas, false);
		ending.gameObject.AddComponent<AudioSource>();
		Placeholders(ending);
		ending.loadingGroup = Obj("LoadingGroup", ending, false);
		ending.confirmQuestion = Obj("ConfirmQuestion", ending, false);
		ending.quesText = Txt("QuesText", ending.confirmQuestion.transform);
		Btn("Ans1", ending.confirmQuestion.transform);
		Btn("Ans2", ending.confirmQuestion.transform);
		ending.storyMgr = story;
		// Result, Ending and LookBack each hold StoryMgr. Result leads to Ending, and Ending and
		// LookBack point at each other.
		result.ending = ending;

		UtageUguiLookBackPQ lookback = Add<UtageUguiLookBackPQ>("LookBack", canvas, false);
		lookback.feedbackText = Txt("FeedbackText", lookback);
		lookback.storyMgr = story;
		lookback.ending = ending;
		ending.lookback = lookback;
	}
}
