// Stand-in for Easy Save 2 (ES2): a small working replacement that keeps one file a key in the
// save folder.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
	static string PathOf(string key) { return Path.Combine(Host.SaveFolder, key + ".es2"); }

	public static void Save<T>(T value, string key)
	{
		Directory.CreateDirectory(Host.SaveFolder);
		File.WriteAllText(PathOf(key), Convert.ToString(value, CultureInfo.InvariantCulture));
	}

	public static T Load<T>(string key)
	{
		return (T)Convert.ChangeType(File.ReadAllText(PathOf(key)), typeof(T), CultureInfo.InvariantCulture);
	}

	public static bool Exists(string key) { return File.Exists(PathOf(key)); }
	public static void Delete(string key) { File.Delete(PathOf(key)); }
}
