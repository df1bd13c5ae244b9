/*
 * Tests the LCU 2071 plug-in against the simulated bus. The constructor gives each test a fresh
 * plug-in, view model, data handler, bus and node, with the handler's script bound to the bus and
 * both of its nodes set to the one node. Reads land in TempModel, and writes land in the simulated
 * memory and command entries, which the tests inspect directly. Saving and loading go through the
 * handler's IFileDataHandler side, and the error messages the handler raises are collected so
 * tests can assert on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using Xunit;
using Plugin = FeatureLcu2071.FeatureLcu2071;
using Lcu2071ViewModel = FeatureLcu2071.Lcu2071ViewModel;
using Lcu2071ViewModelDefaults = FeatureLcu2071.Lcu2071ViewModelDefaults;

public class Lcu2071Tests
{
    private const ushort FEATURE_MB = 0x6446;

    private readonly SimulatedLcu2071Bus bus = new SimulatedLcu2071Bus();
    private readonly NetworkNode node = new NetworkNode();
    private readonly Plugin plugin = new Plugin();
    private readonly Lcu2071ViewModel model;
    private readonly FeatureDataHandlerBase handler;
    private readonly List<string> errors = new List<string>();

    /// <summary>
    /// xUnit builds a new instance for every test, so no memory, command entries or errors carry
    /// over from one test to the next.
    /// </summary>
    public Lcu2071Tests()
    {
        model = (Lcu2071ViewModel)plugin.GetViewModel(1);
        handler = plugin.GetDataHandler(model);
        handler.Script = plugin.GetScript(FeatureSet.Lcu2071.ScriptId, bus);
        handler.ReadNode = node;
        handler.WriteNode = node;
        handler.ErrorMessage += (sender, e) => errors.Add(e.Message);
    }

    private static byte[] Values(FeatureViewModel viewModel)
    {
        // The tests rely on the parameters coming in the order red, purple, green, yellow, as the
        // label test asserts; the cast holds because every setting is a byte parameter.
        return viewModel.Parameters.Values.Select(parameter => ((Parameter<byte>)parameter).Value).ToArray();
    }

    private void SetValues(byte red, byte purple, byte green, byte yellow)
    {
        model.RedSceneSettings.Value = red;
        model.PurpleSceneSettings.Value = purple;
        model.GreenSceneSettings.Value = green;
        model.YellowSceneSettings.Value = yellow;
    }

    [Fact]
    public void ViewModelHasTheFourSettingsWithLabelsAndLimits()
    {
        Assert.Equal(new[] { "Red scene settings", "Purple scene settings", "Green scene settings", "Yellow scene settings" },
            model.Parameters.Values.Select(parameter => parameter.Label));
        // A range of 0 to 0x0F fits one nibble, which is how reading and writing pack two settings
        // into each byte.
        Assert.Equal(0, model.YellowSceneSettings.Min);
        Assert.Equal(0x0F, model.YellowSceneSettings.Max);
        Assert.True(model.IsValid);
    }

    [Fact]
    public void ReadConfigurationUnpacksTheNibblesIntoTempModel()
    {
        // Byte 4 = 0x21 gives red 1 (low nibble) and purple 2 (high nibble); byte 5 = 0x73 gives
        // green 3 and yellow 7.
        bus.SetMemory(node, FEATURE_MB, 4, 0x21, 0x73);

        handler.ReadConfiguration();

        Assert.Equal(new byte[] { 1, 2, 3, 7 }, Values(handler.TempModel));
    }

    [Fact]
    public void WriteConfigurationPacksTheNibblesAndStoresThem()
    {
        SetValues(3, 9, 1, 8);

        handler.WriteConfiguration();

        // Packing 3, 9, 1, 8 gives byte 4 = 0x93 (purple 9 high, red 3 low) and byte 5 = 0x81
        // (yellow 8 high, green 1 low).
        Assert.Equal(new byte[] { 0x93, 0x81 }, bus.ReadMemoryBank(node, FEATURE_MB, 4, 2));
        // A write must leave exactly one command entry with these fields and must lock the bank
        // again; because the simulated bus refuses writes to a locked bank, the write has to
        // unlock it first.
        var entry = Assert.Single(bus.GetCommandEntries(node));
        Assert.Equal((0x643D, 0x76, true), (entry.MemoryBank, entry.Command, entry.Flag));
        Assert.Equal(new byte[] { 1 }, entry.Data);
        Assert.True(bus.IsLocked(node, FEATURE_MB));

        // Looks up the byte whose name is "Always ON", then checks that this value survives a
        // write followed by a read.
        var alwaysOn = Lcu2071ViewModelDefaults.SceneSettings.Single(setting => setting.Value == "Always ON").Key;
        SetValues(alwaysOn, 9, 1, 8);
        handler.WriteConfiguration();
        handler.ReadConfiguration();
        Assert.Equal(Values(model), Values(handler.TempModel));
    }

    [Fact]
    public void SaveGivesOneTablePerSettingAndAnInvalidModelNone()
    {
        SetValues(3, 9, 1, 8);

        var data = ((IFileDataHandler)handler).GetFeatureData(true);

        // Each item's table holds its setting in row 0, column 0 as a boxed byte, hence the (byte)
        // cast on the expected value.
        Assert.Equal((byte)9, data.ItemData[FeatureSet.Lcu2071.PurpleSceneSettings].FeatureData.Rows[0][0]);
        Assert.Equal(4, data.ItemData.Count);
        Assert.Empty(errors);

        // 0x13 is above Max 0x0F, so the model becomes invalid.
        model.GreenSceneSettings.Value = 0x13;

        // An invalid model saves no items and raises exactly one error message.
        Assert.Empty(((IFileDataHandler)handler).GetFeatureData(true).ItemData);
        Assert.Equal("The data of feature Lcu2071 is invalid and can't be saved.", Assert.Single(errors));
    }

    [Theory]
    [InlineData(true, new byte[] { 3, 9, 1, 8 })]
    [InlineData(false, new byte[] { 0, 0, 0, 0 })]
    public void LoadTakesTheFileValuesOnlyWhenLoadingTheConfigurationIsAllowed(bool allowLoadingConfiguration, byte[] expected)
    {
        SetValues(3, 9, 1, 8);
        var data = ((IFileDataHandler)handler).GetFeatureData(true);
        // Zeroing the model after saving lets the test tell the file's values apart from the
        // current ones.
        SetValues(0, 0, 0, 0);

        var loaded = ((IFileDataHandler)handler).SetFeatureData(data, true, allowLoadingConfiguration);

        // With allowLoadingConfiguration false, the loaded model keeps the current zeros instead
        // of the file's 3, 9, 1, 8.
        Assert.Equal(expected, Values(loaded));
        Assert.True(loaded.IsValid);
    }

    [Fact]
    public void LoadWithAnItemMissingGivesTheErrorMessageAndNull()
    {
        var data = ((IFileDataHandler)handler).GetFeatureData(true);
        // Removing any one of the four items is enough to make the load fail.
        data.ItemData.Remove(FeatureSet.Lcu2071.YellowSceneSettings);

        Assert.Null(((IFileDataHandler)handler).SetFeatureData(data, true, true));
        Assert.Equal("Error while loading the values of feature Lcu2071.", Assert.Single(errors));
    }

    [Fact]
    public void ModelComparesWithWhatWasReadAndCopiesIt()
    {
        bus.SetMemory(node, FEATURE_MB, 4, 0x21, 0x73);
        handler.ReadConfiguration();
        // The fresh model differs from the read values 1, 2, 3, 7, yet it counts as equal once
        // configuration is left out of the comparison.
        Assert.False(model.EqualsViewModelFromDevice(handler.TempModel, true, true));
        Assert.True(model.EqualsViewModelFromDevice(handler.TempModel, true, false));

        model.Copy(handler.TempModel);

        Assert.True(model.EqualsViewModelFromDevice(handler.TempModel, true, true));
        // Clone keeps the values copied in from TempModel.
        Assert.Equal(new byte[] { 1, 2, 3, 7 }, Values(model.Clone() as FeatureViewModel));
    }

    /// <summary>
    /// A minimal view model of a different type, with no parameters, used to show that cross-type
    /// comparing and copying are rejected.
    /// </summary>
    private class OtherViewModel : FeatureViewModel
    {
        public OtherViewModel() : base("Other", "Other", 1, null) { Parameters = new Dictionary<string, Parameter>(); }
        public override void InitializeParameterDictionary() { }
        public override object Clone() { return new OtherViewModel(); }
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) { return false; }
    }

    [Fact]
    public void AnotherModelTypeIsNeitherEqualNorCopied()
    {
        var other = new OtherViewModel();

        Assert.False(model.EqualsViewModelFromDevice(other, true, true));
        // Copy throws ArgumentException instead of copying, and an unknown script id gives null
        // rather than a script.
        Assert.Throws<ArgumentException>(() => model.Copy(other));
        Assert.Null(plugin.GetScript("Unknown", bus));
    }

    [Fact]
    public void ChangingAValueRaisesTheChangedEventAndValidates()
    {
        var changes = 0;
        model.ViewModelChanged += (sender, e) => changes++;

        // 0x0F is the top of the range, so the model is still valid; 0x10 is one past it. Each of
        // the two assignments raises one change event.
        model.RedSceneSettings.Value = 0x0F;
        Assert.True(((IFileDataHandler)handler).IsDataValidForSaving());

        model.RedSceneSettings.Value = 0x10;
        Assert.False(((IFileDataHandler)handler).IsDataValidForSaving());
        Assert.Equal(2, changes);
    }
}
