/*
 * Holds on/off flags and numeric limits for the smell checks. The constructor turns every flag on
 * and fills the limits from MetricThresholds: most come from its public smell constants, four come
 * from the STANDARD metric preset, and the rest are literals set here. The preset values always
 * come from STANDARD, whatever profile the threshold file names.
 */
namespace Wellarex.BE.Preferences
{
    public class SmellThresholdDTO
    {
        /// <summary>
        /// Constructing one calls MetricThresholds.getInstance(). If no instance exists yet, this
        /// builds one from the app data folder and reads the threshold file, and any later
        /// getInstance(path) then ignores its path.
        /// </summary>
        public SmellThresholdDTO()
        {
            UNN_ABS = true;
            IMP_ABS = true;
            MUL_ABS = true;
            UNUT_ABS = true;
            DUP_ABS = true;
            DEF_ENC = true;
            UXP_ENC = true;
            BRO_MOD = true;
            HUB_MOD = true;
            CYC_MOD = true;
            INS_MOD = true;
            WID_HIE = true;
            DEE_HIE = true;
            REB_HIE = true;
            MUL_HIE = true;
            CYC_HIE = true;
            UNF_HIE = true;
            MIS_HIE = true;
            BRO_HIE = true;
            LNG_MTH = true;
            CMP_MTH = true;
            LNG_PL = true;
            LNG_ID = true;
            LNG_STMT = true;
            CMP_COND = true;
            VIR_CON = true;
            EPT_CTCH = true;
            MGC_NO = true;
            DUP_COD = true;
            MIS_DEF = true;
            A_CYC_MOD = true;
            A_AMB_INT = true;
            A_DEN_STR = true;
            A_FEA_CON = true;
            A_GOD_COM = true;
            A_SCA_FUN = true;
            A_UNS_DEP = true;
            UNN_ABS_Threshold = MetricThresholds.UNNABS_MAX_DATA_MEMBERS;
            IMP_ABS_Threshold = MetricThresholds.IMPABS_MIN_LOC;
            // MULABS_LCOM is a float, so when stored as a double it reads 0.800000011920929, not
            // exactly 0.8.
            MUL_ABS_Threshold = MetricThresholds.MULABS_LCOM;
            MUL_ABS_Threshold2 = MetricThresholds.MULABS_MIN_FEILDS;
            MUL_ABS_Threshold3 = MetricThresholds.MULABS_MIN_METHODS;
            DUP_ABS_Threshold = MetricThresholds.DUPABS_MIN_LINES;
            // Both encapsulation limits start from the same constant, 1.
            DEF_ENC_Threshold = MetricThresholds.DEFENC_PUB_FIELDS;
            DEF_ENC_Threshold2 = MetricThresholds.DEFENC_PUB_FIELDS;
            UXP_ENC_Threshold = MetricThresholds.UXPENC_MIN_TYPES;
            BRO_MOD_Threshold = MetricThresholds.BROMOD_MIN_DATA_MEMBERS;
            // getStandardMetricThresholdDTO is an instance method, so the shared instance is
            // needed here. STANDARD values are used regardless of the stored profile, so a
            // STRINGENT profile does not tighten these limits.
            MetricThresholdDTO standardDTO = MetricThresholds.getInstance().getStandardMetricThresholdDTO();
            // The preset holds doubles and the cast truncates them, so 20.0 becomes 20.
            HUB_MOD_Threshold = (int)standardDTO.FANIN;
            HUB_MOD_Threshold2 = (int)standardDTO.FANOUT;
            INS_MOD_Threshold = MetricThresholds.INSMOD_PUB_METHOD_COUNT;
            INS_MOD_Threshold2 = MetricThresholds.INSMOD_METHOD_COUNT;
            INS_MOD_Threshold3 = MetricThresholds.INSMOD_WMC;
            WID_HIE_Threshold = MetricThresholds.WIDHIE_MAX_NC_COUNT;
            DEE_HIE_Threshold = MetricThresholds.DEEHIE_MAX_DIT;
            MIS_HIE_Threshold = MetricThresholds.MISHIE_MIN_TYPES;
            // These three stay doubles: 100 for LNG_MTH, 8 for CMP_MTH and 5 for LNG_PL in the
            // STANDARD preset.
            LNG_MTH_Threshold = standardDTO.MLOC;
            CMP_MTH_Threshold = standardDTO.CC;
            LNG_PL_Threshold = standardDTO.PC;
            LNG_ID_Threshold = MetricThresholds.ID_MAX_LEN;
            LNG_STMT_Threshold = MetricThresholds.STMT_MAX_LEN;
            CMP_COND_Threshold = MetricThresholds.COND_MAX_LEN;
            // The remaining limits are literals with no matching MetricThresholds constant, so
            // changing that class leaves them unchanged.
            DEN_STR_Threshold = 5;
            FEA_CON_Threshold1 = 0.2f;
            FEA_CON_Threshold2 = 5;
            GOD_COM_Threshold1 = 30;
            GOD_COM_Threshold2 = 27000;
            SCA_FUN_Threshold1 = 1;
        }

        #region Fields
        public bool UNN_ABS
        {
            get; set;
        }
        /// <summary>
        /// Starts at UNNABS_MAX_DATA_MEMBERS, which is 5.
        /// </summary>
        public int UNN_ABS_Threshold
        {
            get; set;
        }
        public bool IMP_ABS
        {
            get; set;
        }
        public int IMP_ABS_Threshold
        {
            get; set;
        }
        public bool MUL_ABS
        {
            get; set;
        }
        /// <summary>
        /// A double filled from a float constant. It is the only fractional value of the MUL_ABS
        /// limits; the other two are ints that start at 7.
        /// </summary>
        public double MUL_ABS_Threshold
        {
            get; set;
        }
        public int MUL_ABS_Threshold2
        {
            get; set;
        }
        public int MUL_ABS_Threshold3
        {
            get; set;
        }
        public bool UNUT_ABS
        {
            get; set;
        }
        public bool DUP_ABS
        {
            get; set;
        }
        public int DUP_ABS_Threshold
        {
            get; set;
        }
        public bool DEF_ENC
        {
            get; set;
        }
        /// <summary>
        /// Declared before DEF_ENC_Threshold; both start at 1.
        /// </summary>
        public int DEF_ENC_Threshold2
        {
            get; set;
        }
        public int DEF_ENC_Threshold
        {
            get; set;
        }
        public int UXP_ENC_Threshold
        {
            get; set;
        }
        public bool UXP_ENC
        {
            get; set;
        }
        public bool BRO_MOD
        {
            get; set;
        }
        public int BRO_MOD_Threshold
        {
            get; set;
        }
        public bool HUB_MOD
        {
            get; set;
        }
        /// <summary>
        /// Starts at the STANDARD FANIN value (20); HUB_MOD_Threshold2 takes the STANDARD FANOUT
        /// value (20).
        /// </summary>
        public int HUB_MOD_Threshold
        {
            get; set;
        }
        public int HUB_MOD_Threshold2
        {
            get; set;
        }
        public bool CYC_MOD
        {
            get; set;
        }
        public bool WID_HIE
        {
            get; set;
        }
        public int WID_HIE_Threshold
        {
            get; set;
        }
        public bool DEE_HIE
        {
            get; set;
        }
        public int DEE_HIE_Threshold
        {
            get; set;
        }
        public bool MUL_HIE
        {
            get; set;
        }
        public bool CYC_HIE
        {
            get; set;
        }
        public bool REB_HIE
        {
            get; set;
        }
        public bool UNF_HIE
        {
            get; set;
        }
        public bool BRO_HIE
        {
            get; set;
        }
        public bool MIS_HIE
        {
            get; set;
        }
        public int MIS_HIE_Threshold
        {
            get; set;
        }
        public bool INS_MOD
        {
            get; set;
        }
        /// <summary>
        /// INS_MOD has three limits, which start at 20, 30 and 100 from the INSMOD constants.
        /// </summary>
        public int INS_MOD_Threshold
        {
            get; set;
        }
        public int INS_MOD_Threshold2
        {
            get; set;
        }
        public int INS_MOD_Threshold3
        {
            get; set;
        }
        public bool LNG_MTH
        {
            get; set;
        }
        public bool CMP_MTH
        {
            get; set;
        }
        public bool LNG_PL
        {
            get; set;
        }
        public bool LNG_STMT
        {
            get; set;
        }
        public bool VIR_CON
        {
            get; set;
        }
        public bool LNG_ID
        {
            get; set;
        }
        public bool CMP_COND
        {
            get; set;
        }
        public bool EPT_CTCH
        {
            get; set;
        }
        public bool MGC_NO
        {
            get; set;
        }
        public bool DUP_COD
        {
            get; set;
        }
        public bool MIS_DEF
        {
            get; set;
        }
        /// <summary>
        /// A double because it is copied straight from MetricThresholdDTO, unlike the int limits
        /// around it.
        /// </summary>
        public double LNG_MTH_Threshold
        {
            get; set;
        }
        public double LNG_PL_Threshold
        {
            get; set;
        }
        public double CMP_MTH_Threshold
        {
            get; set;
        }
        public int LNG_ID_Threshold
        {
            get; set;
        }
        public int LNG_STMT_Threshold
        {
            get; set;
        }
        public int CMP_COND_Threshold
        {
            get; set;
        }
        public bool A_CYC_MOD
        {
            get; set;
        }
        public bool A_AMB_INT
        {
            get; set;
        }
        public bool A_DEN_STR
        {
            get; set;
        }
        /// <summary>
        /// A decimal, unlike every other limit here; starts at 5.
        /// </summary>
        public decimal DEN_STR_Threshold
        {
            get; set;
        }
        public bool A_FEA_CON
        {
            get; set;
        }
        /// <summary>
        /// A float that starts at 0.2f; FEA_CON_Threshold2 starts at 5.
        /// </summary>
        public float FEA_CON_Threshold1
        {
            get; set;
        }
        public int FEA_CON_Threshold2
        {
            get; set;
        }
        public bool A_GOD_COM
        {
            get; set;
        }
        /// <summary>
        /// Declared before GOD_COM_Threshold1. It starts at 27000, while Threshold1 starts at 30.
        /// </summary>
        public int GOD_COM_Threshold2
        {
            get; set;
        }
        public int GOD_COM_Threshold1
        {
            get; set;
        }
        /// <summary>
        /// Starts at 1, set from a literal in the constructor.
        /// </summary>
        public int SCA_FUN_Threshold1
        {
            get; set;
        }
        public bool A_SCA_FUN
        {
            get; set;
        }
        public bool A_UNS_DEP
        {
            get; set;
        }
        #endregion
    }
}
