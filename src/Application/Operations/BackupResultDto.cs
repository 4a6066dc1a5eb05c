namespace FortuneKit.Application.Operations;

/// <summary>バックアップの結果 / Backup result.</summary>
public sealed record BackupResultDto(string Message, string OutputPath);
