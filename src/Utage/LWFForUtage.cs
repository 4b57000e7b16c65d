/*
 * While this component exists, it makes the graphic-object factory build AdvGraphicObjectLwf for
 * files of type "Lwf". It also registers ".bytes" as a Bytes asset extension.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// LWFアセットファイルと紐づけるためのマネージャ
	/// </summary>
	[AddComponentMenu("Utage/Lwf/LwfForUtage")]
	public class LwfForUtage : MonoBehaviour
	{
		const string FileType = "Lwf";

		void Awake()
		{
			//新しく作成するオブジェクトのテンプレートを差し替える
			AdvGraphicObjectFactory.CallbackCreateCustom += OnCreateCustomGraphicObject;
			
			//拡張子登録	
			AssetFileManager.AddAssetFileTypeExtensions(AssetFileType.Bytes, new string[] { ".bytes" });
		}

		void OnDestroy()
		{
			// Removes the handler so the factory does not call a destroyed component.
			AdvGraphicObjectFactory.CallbackCreateCustom -= OnCreateCustomGraphicObject;
		}
				
		//グラフィックファイル作成時のコールバック
		void OnCreateCustomGraphicObject(string fileType, ref System.Type type)
		{					
			if (fileType == LwfForUtage.FileType)
			{
				// Other file types leave type unchanged.
				type = typeof(AdvGraphicObjectLwf);				
			}
		}
	}
}
