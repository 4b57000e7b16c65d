// Stand-in for the LWF animation renderer (LWF): a plain stand-in that loads an animation's data
// and texture through the given loaders and keeps its size, scale, move and sorting order.
// It draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LWF
{
	public class Movie { }

	public class Property
	{
		public float scaleX = 1, scaleY = 1, moveX, moveY;
		public void Scale(float x, float y) { scaleX = x; scaleY = y; }
		public void Move(float x, float y) { moveX = x; moveY = y; }
	}

	/// <summary>A loaded animation: the data's size and the texture's width and height.</summary>
	public class Player
	{
		public int dataSize;
		public float width, height;
		public Property property = new Property();
	}

	public class LWFObject : MonoBehaviour
	{
		public Player lwf;
		public int sortingOrder;
		List<Action<LWFObject>> loadCallbacks = new List<Action<LWFObject>>();

		/// <summary>Gets the data through dataLoader, then the texture named by the path up to its first dot.</summary>
		public void Load(string path, string texturePrefix, string fontPrefix,
			float zOffset, float zRate, int renderQueueOffset,
			Camera camera, object handler,
			bool autoUpdate, bool useAdditionalColor, object shader,
			object textureLoadHandler, object textureUnloadHandler,
			Func<string, byte[]> dataLoader, Func<string, Texture2D> textureLoader,
			object errorHandler, string layerName)
		{
			byte[] data = dataLoader(path);
			Texture2D texture = data == null ? null : textureLoader(path.Split('.')[0]);
			if (texture == null) { Debug.LogError("LWF couldn't load " + path); return; }
			lwf = new Player { dataSize = data.Length, width = texture.width, height = texture.height };
			foreach (Action<LWFObject> callback in loadCallbacks) callback(this);
			loadCallbacks.Clear();
		}

		/// <summary>Calls back once loaded, at once if it already is.</summary>
		public void AddLoadCallback(Action<LWFObject> callback)
		{
			if (lwf != null) callback(this);
			else loadCallbacks.Add(callback);
		}
	}
}
