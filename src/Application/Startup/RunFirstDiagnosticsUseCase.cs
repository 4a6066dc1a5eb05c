/*
 * Measures this PC and turns each reading into a line checked against a fixed minimum: 64-bit OS,
 * logical cores, memory the GC reports as available, and free space on the drive that holds the
 * user profile. The recommended mode looks only at cores and memory, so a short disk or a 32-bit
 * OS shows as not OK without changing the mode.
 */
using System.Runtime.InteropServices;
using FortuneKit.Diagnostics;

namespace FortuneKit.Application.Startup;

/// <summary>このPCがローカルAIの要件を満たすか診断する / Checks this PC against what the local AI needs.</summary>
public sealed class RunFirstDiagnosticsUseCase
{
    private const int MinCores = 4;
    private const double MinMemoryGb = 16;
    private const double MinFreeDiskGb = 20;
    /// <summary>
    /// Binary gigabyte: 17,179,869,184 bytes / Gb = 16.0.
    /// </summary>
    private const double Gb = 1024d * 1024 * 1024;

    public DiagnosticsSummaryDto Execute()
    {
        var cores = Environment.ProcessorCount;
        var memoryGb = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / Gb;
        var profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        var freeDiskGb = new DriveInfo(Path.GetPathRoot(profile)!).AvailableFreeSpace / Gb;
        var lines = new List<DiagnosticLineDto>
        {
            new("OS", $"{RuntimeInformation.OSDescription}（{RuntimeInformation.OSArchitecture}、必要: 64ビット）", Environment.Is64BitOperatingSystem),
            new("CPU（論理コア）", $"{cores} コア（必要: {MinCores} コア以上）", cores >= MinCores),
            new("メモリ", $"{memoryGb:F1} GB（必要: {MinMemoryGb} GB以上）", memoryGb >= MinMemoryGb),
            new("空き容量", $"{freeDiskGb:F1} GB（必要: {MinFreeDiskGb} GB以上）", freeDiskGb >= MinFreeDiskGb),
        };
        var mode = cores < MinCores || memoryGb < MinMemoryGb ? "AIなし高速モード" : "ローカルAI標準モード";
        return new DiagnosticsSummaryDto(lines, mode);
    }
}
