/*
 * Declares four named threshold profile values with no attached behavior.
 */
using Wellarex.Utils;

namespace Wellarex.BE.Preferences
{
    public enum MetricThresholdProfile
    {
        STANDARD,
        STRINGENT,
        LENIENT,
        CUSTOM

    }
}
