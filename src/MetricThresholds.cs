/*
 * Loads the active metric threshold set from MetricThreshold.config in an app data folder and
 * writes it back. One shared instance reads the file when it is first built and caches the stored
 * set, the custom set and the profile. Later calls return these cached objects, so neither edits
 * to the file nor saveMetricThresholds change them until resetInstance is called and a new
 * instance is built. The file holds a MetricThresholdProfile=NAME line followed by KEY=value
 * lines. A STANDARD, STRINGENT or LENIENT profile takes its values from the constants below, while
 * CUSTOM uses the values in the file.
 */
using Wellarex.Utils;
using System;
using System.Globalization;
using System.IO;

namespace Wellarex.BE.Preferences
{
    public class MetricThresholds
    {
        #region Constants
        /// <summary>
        /// Each metric has three presets, as the three getters below map them: the plain name is
        /// STANDARD, _S is STRINGENT and _L is LENIENT. The _STR string is the metric's key in the
        /// threshold file.
        /// </summary>
        private const int NOF = 20;
        private const int NOF_S = 10;
        private const int NOF_L = 30;
        public const string NOF_STR = "NOF";

        private const int NOM = 30;
        private const int NOM_S = 20;
        private const int NOM_L = 40;
        public const string NOM_STR = "NOM";

        private const int NOP = 20;
        private const int NOP_S = 10;
        private const int NOP_L = 30;
        public const string NOP_STR = "NOP";

        /// <summary>
        /// STANDARD and STRINGENT both use 0 here, so only LENIENT differs for NOPF.
        /// </summary>
        private const int NOPF = 0;
        private const int NOPF_S = 0;
        private const int NOPF_L = 5;
        public const string NOPF_STR = "NOPF";

        private const int NOPM = 20;
        private const int NOPM_S = 10;
        private const int NOPM_L = 30;
        public const string NOPM_STR = "NOPM";

        /// <summary>
        /// The LOC constants and key fill the DTO's CLOC property; the DTO has no property named
        /// LOC.
        /// </summary>
        private const int LOC = 1000;
        private const int LOC_S = 500;
        private const int LOC_L = 2000;
        public const string LOC_STR = "LOC";

        private const int WMC = 100;
        private const int WMC_S = 60;
        private const int WMC_L = 200;
        public const string WMC_STR = "WMC";

        private const int MLOC = 100;
        private const int MLOC_S = 60;
        private const int MLOC_L = 150;
        public const string MLOC_STR = "MLOC";

        private const int CC = 8;
        private const int CC_S = 5;
        private const int CC_L = 12;
        public const string CC_STR = "CC";

        private const int PC = 5;
        private const int PC_S = 3;
        private const int PC_L = 7;
        public const string PC_STR = "PC";

        private const int NC = 10;
        private const int NC_S = 7;
        private const int NC_L = 15;
        public const string NC_STR = "NC";

        private const int DIT = 6;
        private const int DIT_S = 4;
        private const int DIT_L = 10;
        public const string DIT_STR = "DIT";

        /// <summary>
        /// These are floats, unlike the others. Widened to double in the DTO, 0.8f becomes
        /// 0.800000011920929, and writeDTO rounds it back to 0.8.
        /// </summary>
        private const float LCOM = 0.8f;
        private const float LCOM_S = 0.7f;
        private const float LCOM_L = 0.9f;
        public const string LCOM_STR = "LCOM";

        private const int FANOUT = 20;
        private const int FANOUT_S = 15;
        private const int FANOUT_L = 25;
        public const string FANOUT_STR = "FANOUT";

        private const int FANIN = 20;
        private const int FANIN_S = 15;
        private const int FANIN_L = 25;
        public const string FANIN_STR = "FANIN";

        /// <summary>
        /// Fixed smell-detection limits read by SmellThresholdDTO. No profile or file value changes
        /// them.
        /// </summary>
        public const  int UNNABS_MAX_DATA_MEMBERS = 5;
        public const int IMPABS_MIN_LOC = 100;
        public const float MULABS_LCOM = 0.8f;
        public const int MULABS_MIN_FEILDS = 7;
        public const int MULABS_MIN_METHODS = 7;
        public const int INSMOD_PUB_METHOD_COUNT = 20;
        public const int INSMOD_METHOD_COUNT = 30;
        public const int INSMOD_WMC = 100;
        public const int BROMOD_MIN_DATA_MEMBERS = 5;
        public const int WIDHIE_MAX_NC_COUNT = 10;
        public const int DEEHIE_MAX_DIT =  6 ;
        public const int ID_MAX_LEN = 30;
        public const int STMT_MAX_LEN = 120;
        public const int COND_MAX_LEN = 3;
        public const int DUPABS_MIN_LINES = 20;
        public const int DEFENC_PUB_FIELDS = 1;
        public const int UXPENC_MIN_TYPES = 2;
        public const int MISHIE_MIN_TYPES = 2;

        /// <summary>
        /// This file name is combined with folderPath for both reading and saving.
        /// </summary>
        public const string THRESHOLD_FILE = "MetricThreshold.config";
        public const string METRIC_THRESHOLD_PROFILE = "MetricThresholdProfile";
        /// <summary>
        /// These names must match the MetricThresholdProfile member names, because saving writes
        /// the enum's ToString() and reading compares the text against these strings.
        /// </summary>
        private const string STANDARD_PROFILE = "STANDARD";
        private const string STRINGENT_PROFILE = "STRINGENT";
        private const string LENIENT_PROFILE = "LENIENT";
        private const string CUSTOM_PROFILE = "CUSTOM";
        #endregion

        #region Fields and Properties
        /// <summary>
        /// The first getInstance call fixes the folder of this shared instance for the rest of the
        /// process, unless resetInstance clears it.
        /// </summary>
        private static MetricThresholds instance;

        /// <summary>
        /// When this is null, every file access is skipped: loading falls back to the STANDARD
        /// preset and saving does nothing.
        /// </summary>
        private string folderPath;

        /// <summary>
        /// Computed once in the constructor and returned as the same object on every getter call,
        /// so a caller that edits its properties changes what other callers see.
        /// </summary>
        private MetricThresholdDTO storedDTO;
        private MetricThresholdDTO customDTO;
        private MetricThresholdProfile storedProfile;
        #endregion

        #region Constructors
        /// <summary>
        /// folderPath must be set first, because all three loaders read the file through it. Each
        /// loader opens the file on its own, so one construction reads it several times.
        /// </summary>
        private MetricThresholds()
        {
            folderPath = RegistryReader.getWellarexAppDataDir();
            storedDTO = _getStoredMetricThresholdObject();
            customDTO = _getCustomMetricThresholdDTO();
            storedProfile = getMetricThresholdProfile();
        }
        /// <summary>
        /// Works like the default constructor but uses the folder the caller gives. A null path
        /// gives the same STANDARD fallback as a missing file.
        /// </summary>
        private MetricThresholds(string path)
        {
            folderPath = path;
            storedDTO = _getStoredMetricThresholdObject();
            customDTO = _getCustomMetricThresholdDTO();
            storedProfile = getMetricThresholdProfile();
        }

        public static MetricThresholds getInstance()
        {
            if (instance == null)
            {
                instance = new MetricThresholds();
            }
            return instance;
        }
        /// <summary>
        /// If an instance already exists, path is ignored and the existing instance is returned;
        /// call resetInstance first to load from another folder.
        /// </summary>
        public static MetricThresholds getInstance(string path)
        {
            if (instance == null)
            {
                instance = new MetricThresholds(path);
            }
            return instance;
        }
        /// <summary>
        /// The next getInstance call rebuilds everything from the file, which is how saved changes
        /// become visible.
        /// </summary>
        public static void resetInstance()
        {
            instance = null;
        }
        #endregion

        #region Methods for Stored Metric Threshold Profile
        public MetricThresholdDTO getStoredMetricThresholdObject()
        {
            return storedDTO;
        }
        /// <summary>
        /// Picks the set for the profile named in the file. For CUSTOM it parses the file again
        /// rather than reusing customDTO, which the constructor fills only after this call.
        /// </summary>
        private MetricThresholdDTO _getStoredMetricThresholdObject()
        {
            switch (getMetricThresholdProfile())
            {
                case MetricThresholdProfile.STANDARD: return getStandardMetricThresholdDTO();
                case MetricThresholdProfile.STRINGENT: return getStringentMetricThresholdDTO();
                case MetricThresholdProfile.LENIENT: return getLenientMetricThresholdDTO();
                case MetricThresholdProfile.CUSTOM: return _getCustomMetricThresholdDTO();
            }
            // Reached only for a profile value that none of the cases names.
            return getStandardMetricThresholdDTO();
        }
        #endregion

        #region Methods form Custom Metric Threshold Profile
        public MetricThresholdDTO getCustomMetricThresholdDTO()
        {
            return customDTO;
        }
        /// <summary>
        /// Reads KEY=value lines into a new DTO and returns it, or returns the STANDARD preset when
        /// no usable CC line was found.
        /// </summary>
        private MetricThresholdDTO _getCustomMetricThresholdDTO()
        {
            MetricThresholdDTO dto = new MetricThresholdDTO();
            // -1 marks CC as not yet read. If it is still -1 after the loop, the file supplied no
            // custom values and the STANDARD preset is returned.
            dto.CC = -1;
            if (folderPath != null)
            {
                // If the read fails, this single empty line splits into one part and is skipped,
                // so the -1 marker stays.
                string[] lines = { "" };
                try
                {
                    lines = File.ReadAllLines(Path.Combine(folderPath, THRESHOLD_FILE));
                }
                catch (IOException e)
                {
                    Logger.getInstance().log("Metric threshold profile couldn't find; using the default profile." + e.Message);
                }

                foreach (string line in lines)
                {
                    // Because the split is on space as well as '=', only tight KEY=value lines
                    // give exactly two words; for example, 'CC = 8' splits into four parts and is
                    // ignored.
                    char[] delimiters = { ' ', '=' };
                    string[] words = line.Split(delimiters);
                    if (words.Length == 2)
                    {
                        try
                        {
                            // This returns true only for a STANDARD, STRINGENT or LENIENT profile
                            // line. The preset then overwrites any values read so far and reading
                            // stops, so with the saved layout (profile line first) the KEY=value
                            // lines after it are never used. A CUSTOM line returns false and
                            // reading continues.
                            if (fillDTO(dto, words[0], words[1]))
                                break;
                        }
                        catch (FormatException)
                        {
                            // A non-numeric value is skipped, so that metric keeps its previous
                            // value.
                        }
                    }
                }
            }
            // Worked case: a file holding only MetricThresholdProfile=CUSTOM (saved with a null
            // DTO) never sets CC, so STANDARD is returned. A CC line reading -1 has the same
            // effect.
            if (dto.CC == -1)
                return getStandardMetricThresholdDTO();
            return dto;
        }
        /// <summary>
        /// Returns true only when a profile line has filled the DTO. Unknown keys are ignored. A
        /// non-numeric value makes Convert throw FormatException, which the caller catches.
        /// </summary>
        private bool fillDTO(MetricThresholdDTO dto, String key, String value)
        {
            // Keys are matched case-sensitively against the _STR constants.
            switch (key)
            {
                case METRIC_THRESHOLD_PROFILE: return populateDTOwithProfile(dto, value);
                case CC_STR: dto.CC = Convert.ToInt32(value); return false;
                // The LOC key fills CLOC.
                case LOC_STR: dto.CLOC = Convert.ToInt32(value); return false;
                case DIT_STR: dto.DIT = Convert.ToInt32(value); return false;
                case FANIN_STR: dto.FANIN = Convert.ToInt32(value); return false;
                case FANOUT_STR: dto.FANOUT = Convert.ToInt32(value); return false;
                // Only LCOM is parsed as a fraction, and with the invariant culture, so '0.8'
                // reads the same in every locale. All other keys go through Convert.ToInt32.
                case LCOM_STR: dto.LCOM = Convert.ToDouble(value, CultureInfo.InvariantCulture); return false;
                case MLOC_STR: dto.MLOC = Convert.ToInt32(value); return false;
                case NC_STR: dto.NC = Convert.ToInt32(value); return false;
                case NOF_STR: dto.NOF = Convert.ToInt32(value); return false;
                case NOM_STR: dto.NOM = Convert.ToInt32(value); return false;
                case NOP_STR: dto.NOP = Convert.ToInt32(value); return false;
                case NOPF_STR: dto.NOPF = Convert.ToInt32(value); return false;
                case NOPM_STR: dto.NOPM = Convert.ToInt32(value); return false;
                case PC_STR: dto.PC = Convert.ToInt32(value); return false;
                case WMC_STR: dto.WMC = Convert.ToInt32(value); return false;
            }
            return false;
        }
        /// <summary>
        /// Copies every metric from the named preset into dto and returns true so the caller stops
        /// reading. CUSTOM or any other name returns false and leaves dto unchanged.
        /// </summary>
        private bool populateDTOwithProfile(MetricThresholdDTO dto, String value)
        {
            MetricThresholdDTO preset = null;
            switch (value)
            {
                case STANDARD_PROFILE: preset = getStandardMetricThresholdDTO(); break;
                case LENIENT_PROFILE: preset = getLenientMetricThresholdDTO(); break;
                case STRINGENT_PROFILE: preset = getStringentMetricThresholdDTO(); break;
                default: return false;
            }
            if (preset != null)
            {
                dto.CC = preset.CC;
                dto.CLOC = preset.CLOC;
                dto.DIT = preset.DIT;
                dto.FANIN = preset.FANIN;
                dto.FANOUT = preset.FANOUT;
                dto.LCOM = preset.LCOM;
                dto.MLOC = preset.MLOC;
                dto.NC = preset.NC;
                dto.NOF = preset.NOF;
                dto.NOM = preset.NOM;
                dto.NOP = preset.NOP;
                dto.NOPF = preset.NOPF;
                dto.NOPM = preset.NOPM;
                dto.PC = preset.PC;
                dto.WMC = preset.WMC;
                return true;
            }
            return false;
        }
        #endregion

        #region Methods to return different Metric Threshold Profile 
        /// <summary>
        /// Each getter builds a new DTO on every call, so changes a caller makes to the result do
        /// not reach the presets or other callers.
        /// </summary>
        public MetricThresholdDTO getLenientMetricThresholdDTO()
        {
            return new MetricThresholdDTO
            {
                CC = CC_L,
                CLOC = LOC_L,
                DIT = DIT_L,
                FANIN = FANIN_L,
                FANOUT = FANOUT_L,
                LCOM = LCOM_L,
                MLOC = MLOC_L,
                NC = NC_L,
                NOF = NOF_L,
                NOM = NOM_L,
                NOP = NOP_L,
                NOPF = NOPF_L,
                NOPM = NOPM_L,
                PC = PC_L,
                WMC = WMC_L
            };
        }
        public MetricThresholdDTO getStringentMetricThresholdDTO()
        {
            return new MetricThresholdDTO
            {
                CC = CC_S,
                CLOC = LOC_S,
                DIT = DIT_S,
                FANIN = FANIN_S,
                FANOUT = FANOUT_S,
                LCOM = LCOM_S,
                MLOC = MLOC_S,
                NC = NC_S,
                NOF = NOF_S,
                NOM = NOM_S,
                NOP = NOP_S,
                NOPF = NOPF_S,
                NOPM = NOPM_S,
                PC = PC_S,
                WMC = WMC_S
            };
        }
        /// <summary>
        /// The right-hand names are this class's constants; qualifying them keeps them apart from
        /// the DTO properties of the same name on the left.
        /// </summary>
        public MetricThresholdDTO getStandardMetricThresholdDTO()
        {
            return new MetricThresholdDTO
            {
                CC = MetricThresholds.CC,
                CLOC = MetricThresholds.LOC,
                DIT = MetricThresholds.DIT,
                FANIN = MetricThresholds.FANIN,
                FANOUT = MetricThresholds.FANOUT,
                LCOM = MetricThresholds.LCOM,
                MLOC = MetricThresholds.MLOC,
                NC = MetricThresholds.NC,
                NOF = MetricThresholds.NOF,
                NOM = MetricThresholds.NOM,
                NOP = MetricThresholds.NOP,
                NOPF = MetricThresholds.NOPF,
                NOPM = MetricThresholds.NOPM,
                PC = MetricThresholds.PC,
                WMC = MetricThresholds.WMC
            };
        }
        #endregion

        #region Methods for Metric Threshold Profile
        /// <summary>
        /// Returns the profile named by the last MetricThresholdProfile=NAME line. A null folder, a
        /// missing file, a missing line or an unrecognised name gives STANDARD.
        /// </summary>
        private MetricThresholdProfile getMetricThresholdProfile()
        {
            String metricThresholdProfile = null;
            try
            {
                if (folderPath != null)
                {
                    StreamReader reader = null;
                    try
                    {
                        reader = File.OpenText(Path.Combine(folderPath, THRESHOLD_FILE));
                    }
                    catch (IOException e)
                    {
                        Logger.getInstance().log("Metric threshold profile couldn't find; using the default profile." + e.Message);
                    }

                    if (reader != null)
                    {
                        while (reader.EndOfStream == false)
                        {
                            // Unlike the DTO loader, this splits only on '=' and trims only the
                            // value. So 'MetricThresholdProfile=CUSTOM ' is accepted here, but a
                            // space before '=' makes the key fail to match.
                            String[] words = reader.ReadLine().Split(new char[] { '=' });
                            if ((words.Length == 2) && (words[0].Equals(METRIC_THRESHOLD_PROFILE)))
                            {
                                // There is no break, so a later profile line overrides an earlier
                                // one.
                                metricThresholdProfile = words[1].Trim();
                            }
                        }
                        reader.Close();
                    }
                }
            }
            catch (IOException e)
            {
                Logger.getInstance().log("Metric threshold profile couldn't find; using the default profile." + e.Message);
            }
            catch (Exception e)
            {
                // Any failure part way through is logged, and a profile found before the failure
                // is still used below.
                Logger.getInstance().log("Metric threshold profile couldn't find; using the default profile." + e.Message);
            }
            if (metricThresholdProfile == null)
                return MetricThresholdProfile.STANDARD;
            switch (metricThresholdProfile)
            {
                case STANDARD_PROFILE: return MetricThresholdProfile.STANDARD;
                case STRINGENT_PROFILE: return MetricThresholdProfile.STRINGENT;
                case LENIENT_PROFILE: return MetricThresholdProfile.LENIENT;
                case CUSTOM_PROFILE: return MetricThresholdProfile.CUSTOM;
            }
            return MetricThresholdProfile.STANDARD;
        }
        #endregion

        #region Methods to Save Metric Threshold Profile
        /// <summary>
        /// Cached at construction and not updated by saveMetricThresholds.
        /// </summary>
        public MetricThresholdProfile getStoredProfile()
        {
            return storedProfile;
        }
        /// <summary>
        /// Rewrites the whole file: the profile line first, then the DTO's values when dto is not
        /// null. The cached fields are not refreshed.
        /// </summary>
        public void saveMetricThresholds(MetricThresholdProfile metricThresholdProfile, MetricThresholdDTO dto)
        {
            if (folderPath != null)
            {
                StreamWriter writer = null;
                try
                {
                    // Truncating first and then appending leaves only the lines written here. A
                    // missing folder throws an IOException subclass, which is logged, and nothing
                    // is written.
                    System.IO.File.WriteAllText(Path.Combine(folderPath, THRESHOLD_FILE), "");
                    writer = System.IO.File.AppendText(System.IO.Path.Combine(folderPath, THRESHOLD_FILE));
                    // This must stay the first line. The loader stops at a preset profile line,
                    // which is why values written under a preset are ignored when reading.
                    String line = MetricThresholds.METRIC_THRESHOLD_PROFILE + "=" + metricThresholdProfile.ToString();
                    writer.WriteLine(line);
                    writeDTO(writer, dto);
                }
                catch (IOException e)
                {
                    Logger.getInstance().log("Exception occurred while writing metric threshold profile." + e.Message);
                }
                if (writer != null)
                    writer.Close();
            }
        }
        /// <summary>
        /// Writes one KEY=value line per metric in the format the loader reads back. A null dto
        /// writes nothing.
        /// </summary>
        private void writeDTO(StreamWriter writer, MetricThresholdDTO dto)
        {
            if (dto == null)
                return;

            writer.WriteLine(CC_STR + "=" + dto.CC);
            writer.WriteLine(LOC_STR + "=" + dto.CLOC);
            writer.WriteLine(DIT_STR + "=" + dto.DIT);
            writer.WriteLine(FANIN_STR + "=" + dto.FANIN);
            writer.WriteLine(FANOUT_STR + "=" + dto.FANOUT);
            // Rounding to two places removes the float widening noise, so 0.800000011920929 is
            // written as 0.8. The invariant culture gives the '.' separator that the loader's
            // invariant parse expects.
            writer.WriteLine(LCOM_STR + "=" + Math.Round(dto.LCOM, 2).ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(MLOC_STR + "=" + dto.MLOC);
            writer.WriteLine(NC_STR + "=" + dto.NC);
            writer.WriteLine(NOF_STR + "=" + dto.NOF);
            writer.WriteLine(NOM_STR + "=" + dto.NOM);
            writer.WriteLine(NOP_STR + "=" + dto.NOP);
            writer.WriteLine(NOPF_STR + "=" + dto.NOPF);
            writer.WriteLine(NOPM_STR + "=" + dto.NOPM);
            writer.WriteLine(PC_STR + "=" + dto.PC);
            writer.WriteLine(WMC_STR + "=" + dto.WMC);
        }
        /// <summary>
        /// Saves only the profile line. For CUSTOM, this means the next load finds no CC value and
        /// uses STANDARD.
        /// </summary>
        public void saveMetricThresholds(MetricThresholdProfile profile)
        {
            saveMetricThresholds(profile, null);
        }
        #endregion
    }
}
