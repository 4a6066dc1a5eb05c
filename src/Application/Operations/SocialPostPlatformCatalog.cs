namespace FortuneKit.Application.Operations;

/// <summary>SNS投稿先の一覧 / The known social platforms.</summary>
public static class SocialPostPlatformCatalog
{
    public static IReadOnlyList<SocialPostPlatformInfo> All { get; } =
    [
        new("x", "X（旧Twitter）", 140),
        new("instagram", "Instagram", 2200),
        new("threads", "Threads", 500),
    ];

    /// <summary>IDの投稿先、空・未知なら "x" / The entry for an id; "x" for a blank or unknown one.</summary>
    public static SocialPostPlatformInfo Resolve(string? id) => All.FirstOrDefault(p => p.Id == id) ?? All[0];
}
