/*
 * Shows an LWF animation as an adventure graphic object. OnInit adds a "root" child. OnDraw
 * replaces any earlier LWF object under that child with a new LWFObject, which reads its data and
 * textures through AssetFileManager callbacks. LoadCallBack centers, scales and sorts the
 * animation once it has loaded. Fading out destroys the whole object.
 */
using UnityEngine;
using System;
using LWF;


namespace Utage
{
	/// <summary>
	/// LWF用のグラフィックオブジェクト
	/// </summary>
	[AddComponentMenu("Utage/Lwf/Internal/GraphicObjectLwf")]
	public class AdvGraphicObjectLwf : AdvGraphicObject
	{
		protected GameObject currentObject;
		protected GameObject childRoot;
		
		
		public override GameObject CurrentObject { get { return currentObject; } }

		internal override void OnInit()
		{
			childRoot = UtageToolKit.AddChild(transform, new GameObject("root"));
		}

		internal override void OnDraw(GraphicInfoList graphic, float fadeTime)
		{
			//全く同じテクスチャならスルー
			if (this.Graphic == graphic) return;

			//テクスチャを変更
			if (currentObject!=null) 
			{
				GameObject.Destroy(currentObject);
			}
			GraphicInfo main = graphic.Main;
			LWFObject lwf = UtageToolKit.AddChildGameObjectComponent<LWFObject>(childRoot.transform, main.File.FileName);
			currentObject = lwf.gameObject;
			// This scale sits on the parent, so it combines with the scale LoadCallBack later sets
			// inside the LWF.
			childRoot.transform.localScale = new Vector3(main.Scale.x, main.Scale.y, 1);
			// These callbacks make LWF fetch its bytes and textures from AssetFileManager.
			Func<string, byte[]> cbLwfData = LwfDataLoader;
			Func<string, Texture2D> cbLwfTexture = LwfTextureLoader;			
			lwf.Load(
				main.File.FileName, null, string.Empty, 
				0.0f, 1.0f, 0, 
				Engine.GraphicManager.Camera, null, 
				true, false, null, 
				null, null, 
				cbLwfData, cbLwfTexture,
				null, "LWF");
			// Centering needs the loaded width and height, so it waits for this callback.
			lwf.AddLoadCallback(LoadCallBack);
		}
		
		byte[] LwfDataLoader(string path)
		{
			AssetFile file = AssetFileManager.GetFileCreateIfMissing(path);
			return file.Bytes;
		}
		
		Texture2D LwfTextureLoader(string path)
		{
			//フォルダ区切りがフォーマットによって違うので修正
			path = path.Replace(":/", "://").Replace(":\\", "://").Replace("\\", "/");
			// Texture files are found by adding ".png" to the given path.
			AssetFile file = AssetFileManager.GetFileCreateIfMissing(path + ".png");
			return file.Texture;
		}
		
		protected void LoadCallBack(LWFObject lwf)
		{
			//流石にアスペクト比固定では困るので、ここで調節
			float scale = 1/PixelsToUnits;
			// With PixelsToUnits at 100 and a width of 200, x is -200/2*0.01 = -1, which centers
			// the animation on the origin.
			float x = -lwf.lwf.width / 2 * scale;
			float y = -lwf.lwf.height / 2 * scale;
			lwf.lwf.property.Scale(scale, scale);
			lwf.lwf.property.Move(x, y);
			lwf.sortingOrder = Layer.SettingData.Order;
		}
		
		internal override void OnFadeOut(float fadeTime)
		{
			// The object is destroyed at once, without waiting for fadeTime.
			GameObject.Destroy(this.gameObject);
		}		
	}
}
