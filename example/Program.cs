/*
 * Reads the metric, smell and smell-tagging preferences stored in one folder and prints them to
 * the console. It returns 1 on wrong usage and 0 otherwise. Both DTOs are listed by reflection, so
 * new DTO properties show up here without changes.
 */
using System;
using Wellarex.BE.Preferences;

namespace Wellarex.Example
{
    /// <summary>
    /// Loads the three preferences from the folder given as the one argument and prints them.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is accepted; none, or two or more, print the usage line and
            // exit with 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FOLDER");
                return 1;
            }
            string folder = args[0];

            MetricThresholds metrics = MetricThresholds.getInstance(folder);
            MetricThresholdDTO limits = metrics.getStoredMetricThresholdObject();
            Console.WriteLine("Profile: " + metrics.getStoredProfile());
            foreach (var property in typeof(MetricThresholdDTO).GetProperties())
            {
                Console.WriteLine("  " + property.Name + " = " + property.GetValue(limits));
            }

            SmellThresholdDTO smells = SmellThresholds.getInstance(folder).getStoredSmellThresholdDTO();
            Console.WriteLine("Smells switched off:");
            foreach (var property in typeof(SmellThresholdDTO).GetProperties())
            {
                // Only bool properties count as switches, so numeric limits are skipped, and a
                // switch that is true is not printed.
                if (property.PropertyType == typeof(bool) && !(bool)property.GetValue(smells))
                    Console.WriteLine("  " + property.Name);
            }

            SmellTaggingPreferences.GetSmellTaggingPreferences(out bool disableDesign, out bool disableImpl, folder);
            Console.WriteLine("Design smell tagging disabled: " + disableDesign);
            Console.WriteLine("Implementation smell tagging disabled: " + disableImpl);
            return 0;
        }
    }
}
