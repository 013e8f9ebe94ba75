/*
 * Reads and writes two on/off switches that turn off design-smell and implementation-smell
 * tagging. They are kept as KEY=YES/NO lines in SmellTagging.config inside a .config subfolder.
 * Both methods use the app data folder when folderPath is null or empty. Reading sets both
 * switches to false when the file is missing or unreadable; saving creates the subfolder if needed
 * and rewrites the file.
 */
using Wellarex.Utils;
using System;
using System.IO;

namespace Wellarex.BE.Preferences
{
    public class SmellTaggingPreferences
    {
        /// <summary>
        /// This is a subfolder name joined under the chosen folder, not a file extension.
        /// </summary>
        private static string CONFIG = ".config";
        private static string IMPLTAG = "DisableImplSmellTagging";
        private static string DESIGNTAG = "DisableDesignSmellTagging";
        private static string TAGCONFIG_FILE = "SmellTagging.config";

        /// <summary>
        /// Both out values are always assigned. They are false after a read failure; otherwise each
        /// is true only when its key has the value YES in any letter case.
        /// </summary>
        public static void GetSmellTaggingPreferences
            (out bool disableDesignSmellsTagging, out bool disableImplSmellsTagging, String folderPath = "")
        {
            if (String.IsNullOrEmpty(folderPath))
                folderPath = RegistryReader.getWellarexAppDataDir();
            string configFolderPath =Path.Combine(folderPath, CONFIG); 

            string[] lines = { "" };
            bool readFailed = false;
            if (!String.IsNullOrEmpty(configFolderPath))
            {
                try
                {
                    lines = File.ReadAllLines(Path.Combine(configFolderPath, TAGCONFIG_FILE));
                }
                catch (FileNotFoundException)
                {
                    // A missing file is not logged; other IO errors, such as a missing folder, are
                    // logged and also give false for both switches.
                    readFailed = true;
                  
                }
                catch (IOException e)
                {
                    Logger.getInstance().log("Exception occurred while reading smell tag preferences. " + e.Message);
                    readFailed = true;
                }
            }


            if (readFailed)
            {
                disableDesignSmellsTagging = false;
                disableImplSmellsTagging = false;
                return;
            }

            bool disableDSTag = false;
            bool disableISTag = false;





            foreach (var line in lines)
            {
                char[] delimiters = { ' ', '=' };
                // As in the threshold loader, 'Key = YES' splits into more than two parts and is
                // ignored. 'DisableDesignSmellTagging=yes' matches, because only the value is
                // upper-cased; the key must match exactly.
                string[] words = line.Split(delimiters);
                if (words.Length == 2)
                {
                    if (words[0].Equals(DESIGNTAG) && words[1].ToUpper().Equals("YES"))
                        disableDSTag = true;
                    if (words[0].Equals(IMPLTAG) && words[1].ToUpper().Equals("YES"))
                        disableISTag = true;
                }
            }
            disableDesignSmellsTagging = disableDSTag;
            disableImplSmellsTagging = disableISTag;
        }
        /// <summary>
        /// Rewrites the file with both lines, each set to YES or NO, in the layout
        /// GetSmellTaggingPreferences reads.
        /// </summary>
        public static void save(bool disableDesignSmellsTagging, bool disableImplSmellsTagging, string folderPath = "")
        {
            if (String.IsNullOrEmpty(folderPath))
                folderPath = RegistryReader.getWellarexAppDataDir();

         
            string tagConfigfolderPath =Path.Combine(folderPath, CONFIG);
            if (!Directory.Exists(tagConfigfolderPath))
                Directory.CreateDirectory(tagConfigfolderPath);

            StreamWriter writer = null;
            try
            {
                // Truncating and then appending means old lines never remain. If an IO failure
                // comes after the truncation, it is logged and the file can be left empty.
                System.IO.File.WriteAllText(Path.Combine(tagConfigfolderPath, TAGCONFIG_FILE), "");
                writer = System.IO.File.AppendText(System.IO.Path.Combine(tagConfigfolderPath, TAGCONFIG_FILE));
                String line;
                String answer = "NO";
                if (disableDesignSmellsTagging)
                    answer = "YES";
                line = DESIGNTAG + "=" + answer;
                writer.WriteLine(line);
                answer = "NO";
                if (disableImplSmellsTagging)
                    answer = "YES";
                line = IMPLTAG + "=" + answer;
                writer.WriteLine(line);
            }
            catch (IOException e)
            {
                Logger.getInstance().log("Exception occurred while saving smell tagging preferences." + e.Message);
            }
            if (writer != null)
                writer.Close();
        }
    }
}
