// Stands in for the Lightservice host program, which loads the plug-in and can't be had here: it
// creates FeatureLcu2071, hands it the simulated LCU 2071 bus and one node, and runs its jobs.
using System;
using System.Globalization;
using System.Linq;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureLcu2071;
using NetworkLayout;
using Utility;

namespace Lcu2071Host
{
    /// <summary>
    /// Takes two or six hex bytes from the command line and preloads the first two into the
    /// simulated unit. It reads them through the plug-in and, given six, writes the last four as
    /// new settings. Finally it saves and reloads the model through the file interface.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The memory bank where the plug-in reads and writes its settings, the same bank the tests
        /// use.
        /// </summary>
        private const ushort FEATURE_MB = 0x6446;
        /// <summary>
        /// The settings sit in bytes 4 and 5, two settings per byte, one per nibble.
        /// </summary>
        private const byte PBU_SETTINGS_START = 0x04;

        public static int Main(string[] args)
        {
            // Each argument is plain hex digits: "21" gives 0x21, while a "0x" prefix or a value
            // above FF throws instead of reaching the usage message.
            var codes = args.Select(arg => byte.Parse(arg, NumberStyles.HexNumber)).ToArray();
            if (codes.Length != 2 && codes.Length != 6)
            {
                Console.Error.WriteLine(@"usage: Lcu2071Host byte4 byte5 [red purple green yellow] (hex)");
                return 1;
            }

            var bus = new SimulatedLcu2071Bus();
            var node = new NetworkNode();
            // Preloads the unit directly, bypassing the lock check the bus applies to writes; for
            // example, 21 73 reads back as red 1, purple 2, green 3, yellow 7.
            bus.SetMemory(node, FEATURE_MB, PBU_SETTINGS_START, codes[0], codes[1]);

            var plugin = new FeatureLcu2071.FeatureLcu2071();
            var model = (Lcu2071ViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript(FeatureSet.Lcu2071.ScriptId, bus);
            // Using one node for both reading and writing makes written bytes land where the next
            // read looks.
            handler.ReadNode = node;
            handler.WriteNode = node;
            handler.ErrorMessage += (sender, e) => Console.WriteLine(@"Error: " + e.Message);

            handler.ReadConfiguration();
            // The comparison runs before the copy, so it shows whether the fresh model already
            // matched what ReadConfiguration put into TempModel.
            Console.WriteLine(@"Read from the unit (the model equals it: {0}):", model.EqualsViewModelFromDevice(handler.TempModel, true, true));
            // After the copy, the printout and any later write start from the unit's values.
            model.Copy(handler.TempModel);
            Print(model);

            if (codes.Length == 6)
            {
                // Settings above 0x0F make the model invalid; the later save then gives no items
                // and an error message.
                model.RedSceneSettings.Value = codes[2];
                model.PurpleSceneSettings.Value = codes[3];
                model.GreenSceneSettings.Value = codes[4];
                model.YellowSceneSettings.Value = codes[5];
                handler.WriteConfiguration();

                // Reads straight from the bus, not through the plug-in, to show the raw packed
                // bytes.
                var written = bus.ReadMemoryBank(node, FEATURE_MB, PBU_SETTINGS_START, 2);
                Console.WriteLine(@"Written: bank 0x{0:X4} bytes 4 and 5: {1:X2} {2:X2}", FEATURE_MB, written[0], written[1]);
                foreach (var entry in bus.GetCommandEntries(node))
                {
                    Console.WriteLine(@"Command entry: bank 0x{0:X4}, command 0x{1:X2}, data {2}, flag {3}",
                        entry.MemoryBank, entry.Command, BitConverter.ToString(entry.Data), entry.Flag);
                }
            }

            var fileHandler = (IFileDataHandler)handler;
            // Round-trips the model through the file format without a file. A null result means
            // the load failed, and the handler has already raised its error message.
            var loaded = fileHandler.SetFeatureData(fileHandler.GetFeatureData(true), true, true);
            if (loaded != null)
            {
                Console.WriteLine(@"Saved and loaded:");
                Print(loaded);
            }
            return 0;
        }

        private static void Print(FeatureViewModel viewModel)
        {
            var names = Lcu2071ViewModelDefaults.SceneSettings;
            // Every setting of this model is a byte parameter; a value with no entry in names
            // prints nothing after its hex.
            foreach (Parameter<byte> parameter in viewModel.Parameters.Values)
            {
                Console.WriteLine(@"  {0}: 0x{1:X2} {2}", parameter.Label, parameter.Value,
                    names.ContainsKey(parameter.Value) ? names[parameter.Value] : String.Empty);
            }
        }
    }
}
