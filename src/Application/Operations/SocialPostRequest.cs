namespace FortuneKit.Application.Operations;

/// <summary>SNS投稿下書きの依頼 / A request for a social post draft.</summary>
public sealed record SocialPostRequest(
    string ProductName, string TopicSummary, string PlatformId, int MaxLength,
    IReadOnlyList<string> HashtagSeeds, IReadOnlyList<string>? ForbiddenTerms);
