namespace FortuneKit.Application.Operations;

/// <summary>PDFの配色テンプレート / A PDF design theme.</summary>
public sealed record ReportDesignThemeInfo(string Id, string Name);
