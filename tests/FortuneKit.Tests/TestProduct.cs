/*
 * Starts the sample product exactly as Create composes it, with LocalAiStandIn and a picker that
 * always returns one fixed folder, where null means cancel.
 */
using FortuneKit.Presentation.Services;
using FortuneKit.Sample;
using FortuneKit.Stubs;

namespace FortuneKit.Tests;

/// <summary>見本製品を例と同じ組み立てで起動する / Starts the sample product as the example composes it.</summary>
internal static class TestProduct
{
    /// <summary>
    /// Makes a new empty temp folder on each call, so tests never share state files.
    /// </summary>
    public static string NewDataFolder() => Directory.CreateTempSubdirectory("fortunekit-").FullName;

    public static SampleShellViewModel Start(string dataFolder, string? pickedFolder = null, bool draftWithLocalAi = true) =>
        SampleShellViewModel.Create(dataFolder, new FixedPicker(pickedFolder), new LocalAiStandIn(), draftWithLocalAi);

    private sealed class FixedPicker(string? folder) : ISaveLocationPicker
    {
        public string? PickFolder(string title, string? initialDirectory) => folder;
    }
}
