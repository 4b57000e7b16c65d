// Stand-in for the Utage visual-novel engine (Utage): a plain stand-in for its asset manager, a
// queue that loads one file of the resource folder a frame.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Utage
{
	public enum AssetFileType { Bytes, Texture };

	public class AssetFile
	{
		public AssetFile(string fileName) { FileName = fileName; }
		public string FileName { get; private set; }
		internal bool IsLoadEnd { get; private set; }
		public byte[] Bytes { get; private set; }
		public Texture2D Texture { get; private set; }

		internal void Load(string folder, AssetFileType type)
		{
			string path = Path.Combine(folder ?? string.Empty, FileName);
			IsLoadEnd = true;
			if (!File.Exists(path)) { Debug.LogError("file not found: " + FileName); return; }
			Bytes = File.ReadAllBytes(path);
			// A PNG's width and height stand in its IHDR chunk, big-endian, at bytes 16 and 20.
			if (type == AssetFileType.Texture && Bytes.Length >= 24)
				Texture = new Texture2D(BigEndian(Bytes, 16), BigEndian(Bytes, 20));
		}

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}

	public static class AssetFileManager
	{
		static Dictionary<string, AssetFile> files = new Dictionary<string, AssetFile>();
		static Queue<AssetFile> queue = new Queue<AssetFile>();
		static Dictionary<string, AssetFileType> types = new Dictionary<string, AssetFileType> { { ".png", AssetFileType.Texture } };
		static string folder;

		public static void AddAssetFileTypeExtensions(AssetFileType type, string[] extensions)
		{
			foreach (string ext in extensions) types[ext] = type;
		}

		public static AssetFile GetFileCreateIfMissing(string path)
		{
			AssetFile file = Get(path);
			if (!file.IsLoadEnd) Load(file);
			return file;
		}

		public static bool IsDownloadEnd() { return queue.Count == 0; }
		public static int CountDownloading() { return queue.Count; }

		/// <summary>host side: a new start of the program has loaded nothing</summary>
		public static void Clear() { files.Clear(); queue.Clear(); }

		internal static void QueueFolder(string resourceFolder)
		{
			folder = resourceFolder;
			if (resourceFolder == null || !Directory.Exists(resourceFolder)) return;
			string[] paths = Directory.GetFiles(resourceFolder);
			System.Array.Sort(paths, System.StringComparer.Ordinal);
			foreach (string path in paths)
			{
				AssetFile file = Get(Path.GetFileName(path));
				if (!file.IsLoadEnd && !queue.Contains(file)) queue.Enqueue(file);
			}
		}

		internal static void LoadNext()
		{
			if (queue.Count > 0) Load(queue.Dequeue());
		}

		static AssetFile Get(string path)
		{
			AssetFile file;
			if (!files.TryGetValue(path, out file)) files[path] = file = new AssetFile(path);
			return file;
		}

		static void Load(AssetFile file)
		{
			AssetFileType type;
			if (!types.TryGetValue(Path.GetExtension(file.FileName).ToLowerInvariant(), out type)) type = AssetFileType.Bytes;
			file.Load(folder, type);
		}
	}
}
