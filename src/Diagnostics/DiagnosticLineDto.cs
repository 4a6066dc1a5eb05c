namespace FortuneKit.Diagnostics;

/// <summary>環境診断の1項目（項目名・結果・基準を満たすか） / One line of the PC check.</summary>
public sealed record DiagnosticLineDto(string Item, string Result, bool IsOk);
