using UnityEngine;
using System.IO;

/// <summary>
/// On Start, writes the scripts SecretPlaceLevel1 to 30 from the map and text files under path.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
	private string path = "/Users/user/Documents/U/HOMain";
	
	void Start ()
	{
		for(int i = 1; i <= 30; i ++)
		{	
			FileInfo file = new FileInfo(path + "/levels/SecretPlaceLevel" + i + ".cs");
			StreamWriter sw = new StreamWriter(file.Create());
			
			sw.WriteLine("using UnityEngine;");
			sw.WriteLine("using System.Collections;");
			sw.WriteLine(string.Empty);
			sw.WriteLine("public class SecretPlaceLevel" + i + " : Level");
			sw.WriteLine("{");
			// Level holds neither, so each script declares them.
			sw.WriteLine("\tpublic int number;");
			sw.WriteLine("\tpublic Item[] items = new Item[Item.COUNT];");
			sw.WriteLine("\tvoid Awake ()");
			sw.WriteLine("\t{");
			sw.WriteLine("\t\tnumber = " + i + ";");
            sw.WriteLine(string.Empty);
			
            FileInfo map = new FileInfo(path + "/maps/" + i + ".dat");
			FileInfo text = new FileInfo(path + "/texts/" + i + ".dat");
			
			StreamReader sr_m = map.OpenText();
			StreamReader sr_t = text.OpenText();
			
			for(int j = 0; j < Item.COUNT; j ++)
			{
				// Both files need at least Item.COUNT lines. A missing line returns null and Split
				// throws.
				string l_m = sr_m.ReadLine();
				string l_t = sr_t.ReadLine();
				
				string[] c_m = l_m.Split(' ');
				string[] c_t = l_t.Split(' ');
				l_t = string.Empty;
				// Drops the first space-separated field and rejoins the rest with single spaces.
				for(int x = 1; x < c_t.Length - 1; x ++) l_t += c_t[x] + " ";
				l_t += c_t[c_t.Length - 1];
				
				// Map fields 1 to 4 are copied as code text, field 0 is skipped, and only the
				// third field gets an f suffix. The maps mark no item as foreground.
				string line = "\t\titems[" + j + "] = new Item (" + c_m[1] + ", " + c_m[2] + ", " + c_m[3] + "f, " + c_m[4] + ", false, \"" + l_t + "\");";
				
				sw.WriteLine(line);
			}
			sr_m.Close();
			sr_t.Close();
			
			sw.WriteLine("\t}");
			sw.WriteLine("}");
			
			sw.Close();			
		}
	}
}
