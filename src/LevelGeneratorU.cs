/*
 * Runs once on Start as an offline converter between two text files in a fixed folder. Each input
 * line is split on spaces and its first token is dropped. Only later tokens with more than four
 * comma-separated parts are kept, cut to their first five parts and joined again with spaces.
 */
using UnityEngine;

using System.IO;

public class LevelGeneratorU : MonoBehaviour
{
	string path = "/Users/user/Documents/U/HOMain";
	
	void Start ()
	{
		
		// Rewrites each line of levels.txt as a quoted, comma-terminated string in levels_out.txt.
		FileInfo outputFile = new FileInfo (path + "/levels_out.txt");
		StreamWriter writer = new StreamWriter (outputFile.Create ());
		
		FileInfo inputFile = new FileInfo (path + "/levels.txt");
		StreamReader reader = inputFile.OpenText ();
		while (!reader.EndOfStream)
		{
			string text = reader.ReadLine ();
			string[] strs = text.Split (new char[]{' '});
			string str = string.Empty;
			
			
			// Example: the line "L1 a,b,c,d,e,f g,h" becomes "a,b,c,d,e" followed by a comma,
			// because g,h has only two parts.
			for (int i = 1; i < strs.Length; i++)
			{
				string[] strs1 = strs [i].Split (new char[]{','});
				if (strs1.Length > 4)
				{
					if (str.Length > 0)
						str += " ";
					
					str += strs1[0] + ",";
					str += strs1[1] + ",";
					str += strs1[2] + ",";
					str += strs1[3] + ",";
					str += strs1[4];
					
					
				}
			}
					
			writer.WriteLine ('"' + str + '"' + ",");
		}
		reader.Close ();
		
		writer.Close ();
		Log.e ("GEnerator Complete");
	}
}
