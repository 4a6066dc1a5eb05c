namespace FortuneKit.Application.Operations;

/// <summary>PDFの配色テンプレート一覧 / The known PDF design themes.</summary>
public static class ReportDesignThemeCatalog
{
    private const string DefaultId = "washi-classic";

    public static IReadOnlyList<ReportDesignThemeInfo> All { get; } =
    [
        new(DefaultId, "和紙クラシック"),
        new("sakura-modern", "桜モダン"),
        new("ai-indigo", "藍の夜"),
    ];

    /// <summary>既知のIDはそのまま、空・未知のIDは既定に / Known ids pass; null, blank or unknown give the default.</summary>
    public static string Normalize(string? id) => All.Any(t => t.Id == id) ? id! : DefaultId;
}
