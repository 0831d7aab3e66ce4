using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Keeps Game.current, every field of its [Serializable] classes, in an XML file in the persistent
/// data folder.
/// </summary>
public class SaveLoad
{
	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "game.xml"); }
	}

	public static void Load()
	{
		if (File.Exists(FilePath))
		{
			using (FileStream stream = File.OpenRead(FilePath))
			{
				Game.current = (Game)new DataContractSerializer(typeof(Game)).ReadObject(stream);
			}
		}
		else
		{
			Game.current = new Game();
		}
	}

	public static void Save()
	{
		if (Game.current == null)
		{
			return;
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream stream = File.Create(FilePath))
		{
			new DataContractSerializer(typeof(Game)).WriteObject(stream, Game.current);
		}
	}

	public static void Remove()
	{
		File.Delete(FilePath);
		Game.current = null;
	}
}
