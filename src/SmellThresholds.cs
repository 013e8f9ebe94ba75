/*
 * Keeps one shared object holding each smell's YES/NO flag and numeric limits, loaded from and
 * saved to a KEY=VALUE text file in one folder. The first getInstance call fixes that folder,
 * either from RegistryReader or from the caller's path, and the constructor parses the file at
 * once into storedDTO. Later calls return the same object until resetInstance clears it. Loading
 * splits each line at '=' and uppercases the key, and fillDTO splits the value on spaces and
 * commas into a flag and up to three limits. saveDTO rewrites the whole file through writeDTO in
 * the layout fillDTO reads.
 */
using Wellarex.Utils;
using System;
using System.Globalization;
using System.IO;

namespace Wellarex.BE.Preferences
{
    /// <summary>
    /// Singleton of SmellThresholds contains all the thresholdsfor different code smells such as imperative abstraction, unutilized abstreaction.
    /// </summary>
    public class SmellThresholds
    {
        /// <summary>
        /// Shared object handed out by both getInstance overloads; it is null until the first call
        /// and again after resetInstance.
        /// </summary>
        private static SmellThresholds instance = null;
        /// <summary>
        /// Filled once by the constructor from the file. Later edits to the file and calls to
        /// saveDTO do not update it, so a re-read needs resetInstance followed by getInstance.
        /// </summary>
        private SmellThresholdDTO storedDTO;

        /// <summary>
        /// Name of the file inside folderPath that getStoredDTO reads and saveDTO overwrites.
        /// </summary>
        public const string SMELL_THRESHOLD_FILE = "SmellThreshold.config";
        /// <summary>
        /// These strings are the keys before '=' in the file. fillDTO matches them after trimming
        /// and uppercasing the key text, and writeDTO writes them unchanged, so changing one makes
        /// files saved with the old spelling fall through the switch unread.
        /// </summary>
        public const string UNN_ABS = "UNNECESSARY ABSTRACTION";
        public const string IMP_ABS = "IMPERATIVE ABSTRACTION";
        public const string MUL_ABS = "MULTIFACETED ABSTRACTION";
        public const string UNUT_ABS = "UNUTILIZED ABSTRACTION";
        public const string DUP_ABS = "DUPLICATE ABSTRACTION";
        public const string DEF_ENC = "DEFICIENT ENCAPSULATION";
        public const string UXP_ENC = "UNEXPLOITED ENCAPSULATION";
        public const string BRO_MOD = "BROKEN MODULARIZATION";
        public const string INS_MOD = "INSUFFICIENT MODULARIZATION";
        public const string HUB_MOD = "HUB-LIKE MODULARIZATION";
        public const string CYC_MOD = "CYCLICALLY-DEPENDENT MODULARIZATION";
        public const string WID_HIE = "WIDE HIERARCHY";
        public const string DEE_HIE = "DEEP HIERARCHY";
        public const string MUL_HIE = "MULTIPATH HIERARCHY";
        public const string CYC_HIE = "CYCLIC HIERARCHY";
        public const string REB_HIE = "REBELLIOUS HIERARCHY";
        public const string UNF_HIE = "UNFACTORED HIERARCHY";
        public const string MIS_HIE = "MISSING HIERARCHY";
        public const string BRO_HIE = "BROKEN HIERARCHY";
        /// <summary>
        /// Private keys appear in the file exactly like the public ones, but code outside this
        /// class cannot refer to them.
        /// </summary>
        private const string LONG_MTH = "LONG METHOD";
        private const string CMP_MTH = "COMPLEX METHOD";
        private const string LNG_PL = "LONG PARAMETER LIST";
        private const string LNG_ID = "LONG IDENTIFIER";
        private const string LNG_STMT = "LONG STATEMENT";
        private const string CMP_COND = "COMPLEX CONDITIONAL";
        private const string VIR_CON = "VIRTUAL CALL FROM CONSTRUCTOR";
        private const string EMP_CTH = "EMPTY CATCH BLOCK";
        private const string MGC_NO = "MAGIC NUMBER";
        private const string DUP_COD = "DUPLICATE CODE";
        private const string MIS_DEF = "MISSING DEFAULT";
        public const string A_CYC_MOD = "CYCLIC DEPENDENCY";
        public const string A_UNS_DEP = "UNSTABLE DEPENDENCY";
        public const string A_AMB_INT = "AMBIGUOUS INTERFACE";
        public const string A_GOD_COM = "GOD COMPONENT";
        public const string A_FEA_CON = "FEATURE CONCENTRATION";
        public const string A_SCA_FUN = "SCATTERED FUNCTIONALITY";
        public const string A_DEN_STR = "DENSE STRUCTURE";

        /// <summary>
        /// The only flag text that enables a smell. fillDTO compares the uppercased first value
        /// part with it, so yes and Yes also count, while any other text, including NO or true,
        /// disables.
        /// </summary>
        public const string YES = "YES";
        /// <summary>
        /// Written by getYesNo for a disabled smell; fillDTO never compares against it, because
        /// every non-YES value already means disabled.
        /// </summary>
        public const string NO = "NO";

        /// <summary>
        /// Folder holding the threshold file. When it is null, loading returns a freshly
        /// constructed DTO and saving writes nothing.
        /// </summary>
        private string folderPath;

        /// <summary>
        /// Private, so instances come only through getInstance; the folder comes from
        /// RegistryReader and the file is parsed right away, so any read problem is logged during
        /// construction.
        /// </summary>
        private SmellThresholds()
        {
            folderPath = RegistryReader.getWellarexAppDataDir();
            storedDTO = getStoredDTO();
        }
        /// <summary>
        /// Used by getInstance(path) to load from a caller-chosen folder; the path takes effect
        /// only when no instance exists yet.
        /// </summary>
        private SmellThresholds(string path)
        {
            folderPath = path;
            storedDTO = getStoredDTO();
        }

        /// <summary>
        /// Starts from a freshly constructed SmellThresholdDTO and overwrites only the settings
        /// named in usable lines. A missing file, an unknown key or a malformed line therefore
        /// leaves that setting at the DTO's own initial value.
        /// </summary>
        private SmellThresholdDTO getStoredDTO()
        {
            SmellThresholdDTO dto = new SmellThresholdDTO();
            if (folderPath != null)
            {
                // Placeholder kept when the read fails: its single empty line splits into one
                // piece, fails the two-piece check and so changes nothing.
                string[] lines = { "" };
                try
                {
                    // Throws IOException subclasses such as FileNotFoundException or
                    // DirectoryNotFoundException when the file or folder is absent, which the
                    // catch below turns into a log entry.
                    lines = File.ReadAllLines(Path.Combine(folderPath, SMELL_THRESHOLD_FILE));
                }
                catch (IOException e)
                {
                    // Logged and swallowed so construction still succeeds; the loop below then
                    // sees only the placeholder line.
                    Logger.getInstance().log("Smell threshold profile couldn't find; using the default profile." + e.Message);
                }
                // Lines are applied in file order, so if a key appears twice, the later line wins
                // for every part it sets.
                foreach (var line in lines)
                {
                    // A line with no '=' or with two of them, such as A=B=C, yields a length other
                    // than 2 and is skipped.
                    var keyAndValue = line.Split('=');
                    if (keyAndValue.Length == 2)
                    {
                        try
                        {
                            // The key is trimmed and uppercased, so " long method " matches LONG
                            // METHOD. The value is passed untouched, so fillDTO sees a leading
                            // space as an extra empty part.
                            fillDTO(dto, keyAndValue[0].Trim().ToUpper(), keyAndValue[1]);
                        }
                        catch (FormatException)
                        {
                            // An empty or non-numeric limit keeps its previous value.
                        }
                    }

                }
            }
            return dto;
        }

        /// <summary>
        /// Splits the value on both spaces and commas; the case for the key then checks the part
        /// count before touching the DTO. Each case sets the flag from the first part and parses as
        /// many limits as that key supports, in order. A FormatException on one limit therefore
        /// leaves the flag and any earlier limits from the same line already applied.
        /// </summary>
        private void fillDTO(SmellThresholdDTO dto, string key, string value)
        {
            // Separators are not collapsed. "YES, 5" gives three parts ("YES", "", "5") and " YES"
            // gives two ("", "YES"), which can push a line over its part limit or turn the flag
            // off.
            var parts = value.Split(new char[] { ' ', ',' });
            // There is no default branch, so unknown or misspelt keys are skipped without any log
            // entry.
            switch (key)
            {
                case UNN_ABS:
                    // Accepts "flag" or "flag,limit"; the limit is read with Convert.ToInt32,
                    // which throws on an empty or non-numeric part, and getStoredDTO catches that
                    // exception.
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.UNN_ABS = true;
                        }
                        else
                        {
                            dto.UNN_ABS = false;
                        }
                        // Example: "YES,7" gives parts YES and 7, enabling the smell with limit 7;
                        // "NO" alone disables it and keeps the limit it already had.
                        if (parts.Length > 1)
                        {
                            dto.UNN_ABS_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                // Same layout as the case above: a flag plus at most one integer limit.
                case IMP_ABS:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.IMP_ABS = true;
                        }
                        else
                        {
                            dto.IMP_ABS = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.IMP_ABS_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                // Takes up to four parts: a flag, a fractional limit parsed with the invariant
                // culture, then two integer limits.
                case MUL_ABS:
                    if (parts.Length > 0 && parts.Length < 5)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.MUL_ABS = true;
                        }
                        else
                        {
                            dto.MUL_ABS = false;
                        }
                        if (parts.Length > 1)
                        {
                            // Invariant parsing makes "0.25" read the same in every locale. A
                            // decimal comma cannot work here because commas separate parts:
                            // "YES,0,25" would set this limit to 0 and the next one to 25.
                            dto.MUL_ABS_Threshold = Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
                        }
                        if (parts.Length > 2)
                        {
                            // Integer limits use Convert.ToInt32, which parses with the current
                            // culture rather than the invariant one used for the fraction above.
                            dto.MUL_ABS_Threshold2 = Convert.ToInt32(parts[2]);
                        }
                        if (parts.Length > 3)
                        {
                            // The fourth part; with "YES,0.5,3" only three parts exist, so this
                            // limit keeps its earlier value.
                            dto.MUL_ABS_Threshold3 = Convert.ToInt32(parts[3]);
                        }
                    }
                    break;
                // Flag-only key. A value with a second part, such as "YES,3", exceeds the one-part
                // limit, so the whole line is ignored and the flag stays as it was.
                case UNUT_ABS:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.UNUT_ABS = true;
                        }
                        else
                        {
                            dto.UNUT_ABS = false;
                        }
                    }
                    break;
                // Flag plus one integer limit; writeDTO emits exactly these two parts for this
                // key.
                case DUP_ABS:
                    if (parts.Length > 0 && parts.Length < 4)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.DUP_ABS = true;
                        }
                        else
                        {
                            dto.DUP_ABS = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.DUP_ABS_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                // Flag plus two integer limits read from the second and third parts; a line with
                // only one limit leaves the second at its earlier value.
                case DEF_ENC:
                    if (parts.Length > 0 && parts.Length < 4)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.DEF_ENC = true;
                        }
                        else
                        {
                            dto.DEF_ENC = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.DEF_ENC_Threshold = Convert.ToInt32(parts[1]);
                        }
                        if (parts.Length > 2)
                        {
                            dto.DEF_ENC_Threshold2 = Convert.ToInt32(parts[2]);
                        }
                    }
                    break;
                case UXP_ENC:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.UXP_ENC = true;
                        }
                        else
                        {
                            dto.UXP_ENC = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.UXP_ENC_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case BRO_MOD:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.BRO_MOD = true;
                        }
                        else
                        {
                            dto.BRO_MOD = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.BRO_MOD_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                // Flag plus two integer limits; writeDTO emits both, giving three parts within the
                // limit of four.
                case HUB_MOD:
                    if (parts.Length > 0 && parts.Length < 4)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.HUB_MOD = true;
                        }
                        else
                        {
                            dto.HUB_MOD = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.HUB_MOD_Threshold = Convert.ToInt32(parts[1]);
                        }
                        if (parts.Length > 2)
                        {
                            dto.HUB_MOD_Threshold2 = Convert.ToInt32(parts[2]);
                        }
                    }
                    break;
                // Flag plus three integer limits, up to four parts. For example, "YES,10,20,30"
                // sets the three limits to 10, 20 and 30 in that order.
                case INS_MOD:
                    if (parts.Length > 0 && parts.Length < 5)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.INS_MOD = true;
                        }
                        else
                        {
                            dto.INS_MOD = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.INS_MOD_Threshold = Convert.ToInt32(parts[1]);
                        }
                        if (parts.Length > 2)
                        {
                            dto.INS_MOD_Threshold2 = Convert.ToInt32(parts[2]);
                        }
                        if (parts.Length > 3)
                        {
                            dto.INS_MOD_Threshold3 = Convert.ToInt32(parts[3]);
                        }
                    }
                    break;
                // Flag-only key, like every case here that accepts fewer than two parts.
                case CYC_MOD:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.CYC_MOD = true;
                        }
                        else
                        {
                            dto.CYC_MOD = false;
                        }
                    }
                    break;
                // Flag plus one integer limit, as for the other keys that accept fewer than three
                // parts.
                case WID_HIE:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.WID_HIE = true;
                        }
                        else
                        {
                            dto.WID_HIE = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.WID_HIE_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case DEE_HIE:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.DEE_HIE = true;
                        }
                        else
                        {
                            dto.DEE_HIE = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.DEE_HIE_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case MUL_HIE:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.MUL_HIE = true;
                        }
                        else
                        {
                            dto.MUL_HIE = false;
                        }
                    }
                    break;
                case CYC_HIE:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.CYC_HIE = true;
                        }
                        else
                        {
                            dto.CYC_HIE = false;
                        }
                    }
                    break;
                case REB_HIE:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.REB_HIE = true;
                        }
                        else
                        {
                            dto.REB_HIE = false;
                        }
                    }
                    break;
                case UNF_HIE:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.UNF_HIE = true;
                        }
                        else
                        {
                            dto.UNF_HIE = false;
                        }
                    }
                    break;
                case MIS_HIE:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.MIS_HIE = true;
                        }
                        else
                        {
                            dto.MIS_HIE = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.MIS_HIE_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case BRO_HIE:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.BRO_HIE = true;
                        }
                        else
                        {
                            dto.BRO_HIE = false;
                        }
                    }
                    break;
                // The key text is LONG METHOD while the DTO members use the LNG_MTH prefix; this
                // case and writeDTO must keep the same pairing.
                case LONG_MTH:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.LNG_MTH = true;
                        }
                        else
                        {
                            dto.LNG_MTH = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.LNG_MTH_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case CMP_MTH:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.CMP_MTH = true;
                        }
                        else
                        {
                            dto.CMP_MTH = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.CMP_MTH_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case LNG_PL:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.LNG_PL = true;
                        }
                        else
                        {
                            dto.LNG_PL = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.LNG_PL_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case LNG_ID:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.LNG_ID = true;
                        }
                        else
                        {
                            dto.LNG_ID = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.LNG_ID_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case LNG_STMT:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.LNG_STMT = true;
                        }
                        else
                        {
                            dto.LNG_STMT = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.LNG_STMT_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case CMP_COND:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.CMP_COND = true;
                        }
                        else
                        {
                            dto.CMP_COND = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.CMP_COND_Threshold = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                case VIR_CON:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.VIR_CON = true;
                        }
                        else
                        {
                            dto.VIR_CON = false;
                        }
                    }
                    break;
                // The key EMPTY CATCH BLOCK maps to the DTO member EPT_CTCH, both here and in
                // writeDTO.
                case EMP_CTH:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.EPT_CTCH = true;
                        }
                        else
                        {
                            dto.EPT_CTCH = false;
                        }
                    }
                    break;
                case MGC_NO:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.MGC_NO = true;
                        }
                        else
                        {
                            dto.MGC_NO = false;
                        }
                    }
                    break;
                case DUP_COD:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.DUP_COD = true;
                        }
                        else
                        {
                            dto.DUP_COD = false;
                        }
                    }
                    break;
                case MIS_DEF:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.MIS_DEF = true;
                        }
                        else
                        {
                            dto.MIS_DEF = false;
                        }
                    }
                    break;
                // The keys from here on are the A_-prefixed constants, parsed the same way as the
                // earlier keys.
                case A_CYC_MOD:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_CYC_MOD = true;
                        }
                        else
                        {
                            dto.A_CYC_MOD = false;
                        }
                    }
                    break;
                case A_AMB_INT:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_AMB_INT = true;
                        }
                        else
                        {
                            dto.A_AMB_INT = false;
                        }
                    }
                    break;
                // The flag goes to A_DEN_STR, but the limit is stored in DEN_STR_Threshold, which
                // has no A_ prefix.
                case A_DEN_STR:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_DEN_STR = true;
                        }
                        else
                        {
                            dto.A_DEN_STR = false;
                        }
                        if (parts.Length > 1)
                        {
                            // Parsed as a decimal with the invariant culture. For example,
                            // "YES,0.5" enables the smell with limit 0.5, and a non-numeric limit
                            // throws only after the flag is already set.
                            dto.DEN_STR_Threshold = Convert.ToDecimal(parts[1], CultureInfo.InvariantCulture);
                        }
                    }
                    break;
                // Flag, then a fractional limit, then an integer limit: up to three parts.
                case A_FEA_CON:
                    if (parts.Length > 0 && parts.Length < 4)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_FEA_CON = true;
                        }
                        else
                        {
                            dto.A_FEA_CON = false;
                        }
                        if (parts.Length > 1)
                        {
                            // Parsed as a double with the invariant culture and then narrowed to
                            // float, so digits beyond float precision are dropped.
                            dto.FEA_CON_Threshold1 = (float)Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
                        }
                        if (parts.Length > 2)
                        {
                            // Integer limit in the third part; "YES,0.75,4" sets 0.75 and then 4.
                            dto.FEA_CON_Threshold2 = Convert.ToInt32(parts[2]);
                        }
                    }
                    break;
                // Flag plus two integer limits, matching the three parts writeDTO emits for this
                // key.
                case A_GOD_COM:
                    if (parts.Length > 0 && parts.Length < 4)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_GOD_COM = true;
                        }
                        else
                        {
                            dto.A_GOD_COM = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.GOD_COM_Threshold1 = Convert.ToInt32(parts[1]);
                        }
                        if (parts.Length > 2)
                        {
                            dto.GOD_COM_Threshold2 = Convert.ToInt32(parts[2]);
                        }
                    }
                    break;
                // Flag plus one integer limit.
                case A_SCA_FUN:
                    if (parts.Length > 0 && parts.Length < 3)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_SCA_FUN = true;
                        }
                        else
                        {
                            dto.A_SCA_FUN = false;
                        }
                        if (parts.Length > 1)
                        {
                            dto.SCA_FUN_Threshold1 = Convert.ToInt32(parts[1]);
                        }
                    }
                    break;
                // Flag-only key; writeDTO emits just YES or NO for it.
                case A_UNS_DEP:
                    if (parts.Length > 0 && parts.Length < 2)
                    {
                        if (parts[0].ToUpper().Equals(YES))
                        {
                            dto.A_UNS_DEP = true;
                        }
                        else
                        {
                            dto.A_UNS_DEP = false;
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Builds the shared object on first use with the folder from RegistryReader; because the
        /// constructor reads the file, the first call does file I/O.
        /// </summary>
        public static SmellThresholds getInstance()
        {
            if (instance == null)
                instance = new SmellThresholds();
            return instance;
        }
        /// <summary>
        /// The path is used only if no instance exists yet. Once either overload has built the
        /// object, a later call with a different path still returns the object bound to the first
        /// folder, so call resetInstance before switching folders.
        /// </summary>
        public static SmellThresholds getInstance(string path)
        {
            if (instance == null)
                instance = new SmellThresholds(path);
            return instance;
        }

        /// <summary>
        /// Returns the DTO parsed when this object was constructed; it does not re-read the file.
        /// </summary>
        public SmellThresholdDTO getStoredSmellThresholdDTO()
        {
            return storedDTO;
        }

        /// <summary>
        /// Replaces the whole file with the lines writeDTO produces for the given DTO. It does
        /// nothing when folderPath is null and leaves storedDTO unchanged.
        /// </summary>
        public void saveDTO(SmellThresholdDTO dto)
        {
            if (folderPath != null)
            {
                StreamWriter sw = null;
                try
                {
                    // Creates the folder on the first save, so the write below does not fail with
                    // DirectoryNotFoundException.
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    // Truncates any existing file, or creates it, so the appending writer below
                    // starts from an empty file instead of adding to old lines.
                    File.WriteAllText(Path.Combine(folderPath, SMELL_THRESHOLD_FILE), "");

                    // Opens the same file for appending; after the truncation above, writing
                    // starts at the beginning.
                    sw = File.AppendText(Path.Combine(folderPath, SMELL_THRESHOLD_FILE));
                    // If dto is null, writeDTO writes nothing and the file stays empty, so the
                    // next load falls back to the DTO's initial values.
                    writeDTO(sw, dto);
                }
                catch (IOException e)
                {
                    // Write errors are logged here and not passed on to the caller.
                    Logger.getInstance().log("Exception occurred while writing smell threshold profile." + e.Message);
                }
                // Closing flushes the buffered lines to disk; sw is still null if the failure
                // happened before AppendText returned.
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Writes one KEY=VALUE line for each key fillDTO handles, in a fixed order. Each line's
        /// part count fits inside the limit its case checks, so a saved file loads back with every
        /// flag and limit set.
        /// </summary>
        private void writeDTO(StreamWriter writer, SmellThresholdDTO dto)
        {
            if (dto == null)
                return;
            // Writes the flag and then the limits, separated by commas with no spaces. For
            // example, UNNECESSARY ABSTRACTION=YES,5 splits into two parts in fillDTO.
            writer.WriteLine(UNN_ABS + "=" + getYesNo(dto.UNN_ABS) + "," + dto.UNN_ABS_Threshold);
            writer.WriteLine(IMP_ABS + "=" + getYesNo(dto.IMP_ABS) + "," + dto.IMP_ABS_Threshold);
            // The fractional limit is rounded to two places and written in invariant form, so its
            // '.' matches the invariant parse. Math.Round rounds halves to even, so 0.125 is
            // written as 0.12, and reloading can shift the value slightly.
            writer.WriteLine(MUL_ABS + "=" + getYesNo(dto.MUL_ABS) + "," + Math.Round(dto.MUL_ABS_Threshold, 2).ToString(CultureInfo.InvariantCulture) + "," + dto.MUL_ABS_Threshold2 + "," + dto.MUL_ABS_Threshold3);
            // Flag-only keys get just the YES or NO part, matching their one-part limit in
            // fillDTO.
            writer.WriteLine(UNUT_ABS + "=" + getYesNo(dto.UNUT_ABS));
            writer.WriteLine(DUP_ABS + "=" + getYesNo(dto.DUP_ABS) + "," + dto.DUP_ABS_Threshold);

            writer.WriteLine(DEF_ENC + "=" + getYesNo(dto.DEF_ENC) + "," + dto.DEF_ENC_Threshold + "," + dto.DEF_ENC_Threshold2);
            writer.WriteLine(UXP_ENC + "=" + getYesNo(dto.UXP_ENC) + "," + dto.UXP_ENC_Threshold);

            writer.WriteLine(BRO_MOD + "=" + getYesNo(dto.BRO_MOD) + "," + dto.BRO_MOD_Threshold);
            // Three integer limits after the flag make four parts, within this key's
            // fewer-than-five check.
            writer.WriteLine(INS_MOD + "=" + getYesNo(dto.INS_MOD) + "," + dto.INS_MOD_Threshold + "," + dto.INS_MOD_Threshold2 + "," + dto.INS_MOD_Threshold3);
            writer.WriteLine(HUB_MOD + "=" + getYesNo(dto.HUB_MOD) + "," + dto.HUB_MOD_Threshold + "," + dto.HUB_MOD_Threshold2);
            writer.WriteLine(CYC_MOD + "=" + getYesNo(dto.CYC_MOD));

            writer.WriteLine(WID_HIE + "=" + getYesNo(dto.WID_HIE) + "," + dto.WID_HIE_Threshold);
            writer.WriteLine(DEE_HIE + "=" + getYesNo(dto.DEE_HIE) + "," + dto.DEE_HIE_Threshold);
            writer.WriteLine(MUL_HIE + "=" + getYesNo(dto.MUL_HIE));
            writer.WriteLine(CYC_HIE + "=" + getYesNo(dto.CYC_HIE));
            writer.WriteLine(REB_HIE + "=" + getYesNo(dto.REB_HIE));
            writer.WriteLine(UNF_HIE + "=" + getYesNo(dto.UNF_HIE));
            writer.WriteLine(MIS_HIE + "=" + getYesNo(dto.MIS_HIE) + "," + dto.MIS_HIE_Threshold);
            writer.WriteLine(BRO_HIE + "=" + getYesNo(dto.BRO_HIE));

            writer.WriteLine(LONG_MTH + "=" + getYesNo(dto.LNG_MTH) + "," + dto.LNG_MTH_Threshold);
            writer.WriteLine(CMP_MTH + "=" + getYesNo(dto.CMP_MTH) + "," + dto.CMP_MTH_Threshold);
            writer.WriteLine(LNG_PL + "=" + getYesNo(dto.LNG_PL) + "," + dto.LNG_PL_Threshold);
            writer.WriteLine(LNG_ID + "=" + getYesNo(dto.LNG_ID) + "," + dto.LNG_ID_Threshold);
            writer.WriteLine(LNG_STMT + "=" + getYesNo(dto.LNG_STMT) + "," + dto.LNG_STMT_Threshold);
            writer.WriteLine(CMP_COND + "=" + getYesNo(dto.CMP_COND) + "," + dto.CMP_COND_Threshold);
            writer.WriteLine(VIR_CON + "=" + getYesNo(dto.VIR_CON));
            writer.WriteLine(EMP_CTH + "=" + getYesNo(dto.EPT_CTCH));
            writer.WriteLine(MGC_NO + "=" + getYesNo(dto.MGC_NO));
            writer.WriteLine(DUP_COD + "=" + getYesNo(dto.DUP_COD));
            writer.WriteLine(MIS_DEF + "=" + getYesNo(dto.MIS_DEF));

            writer.WriteLine(A_CYC_MOD + "=" + getYesNo(dto.A_CYC_MOD));
            writer.WriteLine(A_AMB_INT + "=" + getYesNo(dto.A_AMB_INT));
            // DEN_STR_Threshold is rounded to two places and written in invariant form to match
            // its invariant decimal parse.
            writer.WriteLine(A_DEN_STR + "=" + getYesNo(dto.A_DEN_STR) + "," + Math.Round(dto.DEN_STR_Threshold, 2).ToString(CultureInfo.InvariantCulture));
            // The float limit is rounded to two places before writing; the second limit is written
            // as a plain integer.
            writer.WriteLine(A_FEA_CON + "=" + getYesNo(dto.A_FEA_CON) + "," + Math.Round(dto.FEA_CON_Threshold1, 2).ToString(CultureInfo.InvariantCulture) + "," + dto.FEA_CON_Threshold2);
            writer.WriteLine(A_GOD_COM + "=" + getYesNo(dto.A_GOD_COM) + "," + dto.GOD_COM_Threshold1 + "," + dto.GOD_COM_Threshold2);
            writer.WriteLine(A_SCA_FUN + "=" + getYesNo(dto.A_SCA_FUN) + "," + dto.SCA_FUN_Threshold1);
            writer.WriteLine(A_UNS_DEP + "=" + getYesNo(dto.A_UNS_DEP));


        }

        /// <summary>
        /// Maps the flag to the exact YES or NO text; on reading, fillDTO treats anything but YES
        /// as false.
        /// </summary>
        private string getYesNo(bool enabled)
        {
            if (enabled)
            {
                return YES;
            }
            return NO;
        }

        /// <summary>
        /// Drops the shared object, so the next getInstance call builds a new one and re-reads the
        /// file, possibly from a different folder.
        /// </summary>
        public static void resetInstance()
        {
            instance = null;
        }
    }
}
