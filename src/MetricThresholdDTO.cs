/*
 * Holds one full set of metric thresholds as doubles. MetricThresholds fills it from the built-in
 * presets or from the threshold file, and writes it back to that file when saving.
 */
namespace Wellarex.BE.Preferences
{
    public class MetricThresholdDTO
    {
        #region Size Metrics
        public double NOF { get; set; }
        public double NOM { get; set; }
        public double NOP { get; set; }
        public double NOPF { get; set; }
        public double NOPM { get; set; }
        /// <summary>
        /// The threshold file stores this value under the key LOC, not CLOC.
        /// </summary>
        public double CLOC { get; set; }
        public double WMC { get; set; }
        public double MLOC { get; set; }
        #endregion

        #region CK Metrics
        public double LCOM { get; set; }
        public double FANOUT { get; set; }
        public double FANIN { get; set; }
        public double DIT { get; set; }
        public double NC { get; set; }
        public double PC { get; set; }
        public double CC { get; set; }
        #endregion
    }
}
