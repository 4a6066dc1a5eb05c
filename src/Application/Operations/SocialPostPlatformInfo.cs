namespace FortuneKit.Application.Operations;

/// <summary>SNS投稿先と文字数上限 / A social platform and its length limit.</summary>
public sealed record SocialPostPlatformInfo(string Id, string Name, int MaxLength);
