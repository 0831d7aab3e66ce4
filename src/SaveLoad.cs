using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps Game.current in an XML file in the persistent data folder.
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
				Game.current = (Game)new XmlSerializer(typeof(Game)).Deserialize(stream);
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
			new XmlSerializer(typeof(Game)).Serialize(stream, Game.current);
		}
	}

	public static void Remove()
	{
		File.Delete(FilePath);
		Game.current = null;
	}
}
