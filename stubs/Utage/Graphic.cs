// Stand-in for the Utage visual-novel engine (Utage): a plain stand-in for its graphic layers and
// the factory that lets a plug-in choose the component for a file type.
using System;
using UnityEngine;

namespace Utage
{
	public class AdvGraphicManager
	{
		public Camera Camera;
		public float PixelsToUnits = 100;
		/// <summary>host side: the layer object that graphics are drawn under</summary>
		public AdvGraphicLayer Layer;
	}

	public class AdvGraphicLayer : MonoBehaviour
	{
		public AdvLayerSettingData SettingData = new AdvLayerSettingData();
		internal AdvGraphicObject Current;
	}

	public class AdvLayerSettingData
	{
		public int Order;
	}

	public class GraphicInfo
	{
		public GraphicInfo(AssetFile file) { File = file; Scale = new Vector2(1, 1); }
		public AssetFile File { get; private set; }
		public Vector2 Scale { get; private set; }
	}

	public class GraphicInfoList
	{
		public GraphicInfoList(GraphicInfo main) { Main = main; }
		public GraphicInfo Main { get; private set; }
	}

	public static class AdvGraphicObjectFactory
	{
		public delegate void CreateCustom(string fileType, ref Type type);
		public static CreateCustom CallbackCreateCustom;
	}

	public abstract class AdvGraphicObject : MonoBehaviour
	{
		public AdvEngine Engine { get; private set; }
		public AdvGraphicLayer Layer { get; private set; }
		public GraphicInfoList Graphic { get; private set; }
		public float PixelsToUnits { get { return Engine.GraphicManager.PixelsToUnits; } }
		public abstract GameObject CurrentObject { get; }

		internal abstract void OnInit();
		internal abstract void OnDraw(GraphicInfoList graphic, float fadeTime);
		internal abstract void OnFadeOut(float fadeTime);

		internal void Init(AdvEngine engine, AdvGraphicLayer layer) { Engine = engine; Layer = layer; OnInit(); }
		internal void Draw(GraphicInfoList graphic, float fadeTime) { OnDraw(graphic, fadeTime); Graphic = graphic; }
	}

	public static class UtageToolKit
	{
		public static GameObject AddChild(Transform parent, GameObject go)
		{
			go.transform.parent = parent;
			return go;
		}

		public static T AddChildGameObjectComponent<T>(Transform parent, string name) where T : Component
		{
			return AddChild(parent, new GameObject(name)).AddComponent<T>();
		}
	}
}
