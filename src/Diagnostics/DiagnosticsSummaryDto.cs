namespace FortuneKit.Diagnostics;

/// <summary>環境診断の結果と推奨AIモード / PC check lines and the recommended AI mode.</summary>
public sealed record DiagnosticsSummaryDto(IReadOnlyList<DiagnosticLineDto> Lines, string RecommendedAiMode);
