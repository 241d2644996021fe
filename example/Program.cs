/*
 * Applies each command-line argument through a Host built on LedDriverStandIn, then writes the
 * enable flag and the configuration through the host's handler. It prints the hex contents of
 * every memory bank that the script lists, reads both values back into TempModel and compares them
 * with Model. Last, it saves the handler's values as FeatureData, loads that data again and prints
 * the loaded model. The writes come before the bank dump and the reads, so both show the values
 * that were just written.
 */
using System;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Stubs;
using Utility;

namespace Example
{
    /// <summary>
    /// Writes the arguments' values to the driver stand-in, shows its memory banks and reads the values back, then saves and loads the feature data.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            LedDriverStandIn driver = new LedDriverStandIn();
            // The second argument receives error messages as text; here each one is printed with
            // an "error: " prefix.
            Host host = new Host(driver, message => Console.WriteLine("error: " + message));

            foreach (string argument in args)
            {
                host.Apply(argument);
            }

            host.Handler.WriteEnabled();
            host.Handler.WriteConfiguration();

            // Each bank number from the script is fetched from the driver and printed by
            // Convert.ToHexString as two uppercase hex digits per byte, with no separators.
            foreach (ushort memoryBank in host.Script.UsedMemoryBanks())
            {
                Console.WriteLine("memory bank {0}: {1}", memoryBank, Conversion.ParseByteArrayToHexString(driver.GetMemoryBank(memoryBank)));
            }

            host.Handler.ReadEnabled();
            host.Handler.ReadConfiguration();
            Print("read", host.Handler.TempModel);
            // Both flags are true, so the comparison covers the enable flag and the configuration.
            Console.WriteLine("read equals the model: {0}", host.Handler.TempModel.EqualsViewModelFromDevice(host.Model, true, true));

            // The cast requires the handler to also implement IFileDataHandler; if it does not, an
            // InvalidCastException ends the program here.
            IFileDataHandler fileDataHandler = (IFileDataHandler)host.Handler;
            FeatureData featureData = fileDataHandler.GetFeatureData(true);
            Console.WriteLine("saved {0} items at version {1}", featureData.ItemData.Count, featureData.FeatureVersion);
            // Both loading flags are true, so the enable flag and the configuration are both
            // requested; a null result skips the print.
            FeatureViewModel loaded = fileDataHandler.SetFeatureData(featureData, true, true);
            if (loaded != null)
            {
                Print("loaded", loaded);
            }
        }

        private static void Print(string title, FeatureViewModel model)
        {
            Console.WriteLine("{0}: {1} = {2}", title, FeatureSet.CodedLightInjector.Enabled, model.FeatureEnabled);
            foreach (Parameter parameter in model.Parameters.Values)
            {
                // TrimEnd drops the trailing space left when a parameter has no unit, so a value
                // of 10 without a unit prints as "read: X = 10" rather than "read: X = 10 ".
                Console.WriteLine(String.Format("{0}: {1} = {2} {3}", title, parameter.Name, parameter.ObjectValue, parameter.Unit).TrimEnd());
            }
        }
    }
}
