using UnityEngine;
using System.IO;

/// <summary>
/// Keeps downloaded data in files under the persistent data folder, one per name, encrypted with
/// EncryptionHelper so they can't be edited by hand.
/// </summary>
public class DataFileManager
{
	static DataFileManager instance;
	public static DataFileManager Instance
	{
		get { return instance ?? (instance = new DataFileManager()); }
	}

	// 24 characters: the three 8-byte parts of the TripleDES key must differ.
	const string EncryptionKey = "GameDataFileStoreKey2016";

	EncryptionHelper helper = new EncryptionHelper(EncryptionKey);

	string PathOf(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".dat");
	}

	/// <summary>
	/// The text written under name, or null when there is none.
	/// </summary>
	public string ReadFile(string name)
	{
		string path = PathOf(name);
		if (!File.Exists(path))
			return null;
		return helper.ReadFile(path);
	}

	public void WriteFile(string name, string text)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		helper.WriteFile(PathOf(name), text);
	}
}
