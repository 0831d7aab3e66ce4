/*
 * Processes 25 pairs of numbered text files, 1.txt to 25.txt, held in a Russian and an English
 * folder under fixed absolute paths. MergeFiles, the only method Start calls, reads matching lines
 * from both languages and writes one combined file per number into the third folder. PrepareFiles
 * rewrites each Russian file in place, adding a space after every period. CheckFiles counts the
 * lines with ';' in each language. Each method logs its per-file result through Log.e.
 */
using UnityEngine;
using System;
using System.IO;

public class TextConverter : MonoBehaviour {

    string path = "/Users/user/Documents/U/HOZoo/Assets/Resources/TEXTS/";
    string path_ru = "/Users/user/Documents/U/HOZoo/Assets/Resources/TEXTS_RU/";
    string path_en = "/Users/user/Documents/U/HOZoo/Assets/Resources/TEXTS_EN/";

	// Use this for initialization
	void Start () {
        MergeFiles();
	}
	
    // добавляем к каждому предложению пробел
    void PrepareFiles()
    {
        // The loop runs over file numbers 1 to 25 inclusive.
        for (int l = 1; l <= 25; l++) {
            // Output goes to a temporary file because the original is still open for reading while
            // the new text is written.
            FileInfo fileInfo2 = new FileInfo(path_ru + "/" + l + "_tmp.txt");
            StreamWriter sw = new StreamWriter(fileInfo2.Create());

            FileInfo fileInfo1 = new FileInfo(path_ru + "/" + l + ".txt");
            StreamReader sr1 = fileInfo1.OpenText();
            while (!sr1.EndOfStream) {
                String s = sr1.ReadLine();
                if (s != null) {
                    // Every period gets a space after it, even one already followed by a space.
                    // "Hi.Bye" becomes "Hi. Bye", and "A. B" becomes "A.  B".
                    string s2 = s.Replace(".", ". ");
                    sw.WriteLine(s2);
                }
            }

            sr1.Close();
            sw.Close();

            // The original is deleted first because File.Move fails when the destination already
            // exists.
            File.Delete(path_ru + "/" + l + ".txt");
            File.Move(path_ru + "/" + l + "_tmp.txt", path_ru + "/" + l + ".txt");

            Log.e("PREPARE " + l + ".txt Complete");
        }
    }

    // проверяем все ли предложения на месте
    void CheckFiles()
    {
        for (int l = 1; l <= 25; l++) {
            FileInfo fileInfo1 = new FileInfo(path_ru + "/" + l + ".txt");
            StreamReader sr1 = fileInfo1.OpenText();

            FileInfo fileInfo2 = new FileInfo(path_en + "/" + l + ".txt");
            StreamReader sr2 = fileInfo2.OpenText();

            int count_correct_ru = 0;
            int count_correct_en = 0;

            while (!sr1.EndOfStream) {
                String s = sr1.ReadLine();
                if (s != null) {
                    // A line counts as correct when it contains at least one ';'.
                    var split1 = s.Split(';');

                    if (split1.Length > 1) {
                        count_correct_ru++;
                    } else {
                        Log.e(s);
                    }
                }
            }

            while (!sr2.EndOfStream) {
                String s = sr2.ReadLine();
                if (s != null) {
                    var split1 = s.Split(';');

                    if (split1.Length > 1) {
                        count_correct_en++;
                    } else {
                        Log.e(s);
                    }
                }
            }

            sr1.Close();
            sr2.Close();

            // Both files must have exactly 50 correct lines. Only failures are logged, for example
            // "CHECK 3.txt Complete FAIL 49/50".
            bool success_lang = count_correct_ru == 50 && count_correct_en == 50;
            string res_lang = success_lang ? "SUCCESS" : "FAIL";
            if (!success_lang) {
                Log.e("CHECK " + l + ".txt Complete " + res_lang + " " + count_correct_ru + "/" + count_correct_en);
            }
        }
        Log.e("FINISH");
    }

    // объединяем ру + ен
    void MergeFiles()
    {
        for (int l = 1; l <= 25; l++) {
            FileInfo fileInfo = new FileInfo(path + "/" + l + ".txt");
            StreamWriter sw = new StreamWriter(fileInfo.Create());

            FileInfo fileInfo1 = new FileInfo(path_ru + "/" + l + ".txt");
            StreamReader sr1 = fileInfo1.OpenText();

            FileInfo fileInfo2 = new FileInfo(path_en + "/" + l + ".txt");
            StreamReader sr2 = fileInfo2.OpenText();

            int count_line = 0;

            // Reading stops at the end of the shorter file, and any extra lines in the longer file
            // are ignored.
            while (!sr1.EndOfStream && !sr2.EndOfStream) {
                String s1 = sr1.ReadLine();
                String s2 = sr2.ReadLine();

                if (s1 != null && s2 != null) {
                    // The second split piece is the text between the first and second periods. "3.
                    // Red vase." splits into "3", " Red vase" and "", and the trimmed result is
                    // "Red vase".
                    var split1 = s1.Split('.');
                    var split2 = s2.Split('.');

                    // Pairs where either line has no period are skipped and do not advance
                    // count_line, so numbering counts only the pairs written.
                    if (split1.Length > 1 && split2.Length > 1) {

                        count_line++;

                        // Output lines read "<n> <english>;<russian>", with the English text
                        // first.
                        string s = "" + count_line + " " + split2[1].Trim() + ";" + split1[1].Trim();

                        sw.WriteLine(s);
                    }
                    
                }
            }

            sr1.Close();
            sr2.Close();
            sw.Close();

            // SUCCESS means exactly 50 pairs were written for this file.
            string res = (count_line == 50) ? "SUCCESS" : "FAIL";
            Log.e("Generator " + l + ".txt Complete " + res);
        }
    }
}
