namespace FortuneKit.Application.Operations;

/// <summary>SNS投稿下書きと生成方法 / The draft and how it was made.</summary>
public sealed record SocialPostResultDto(string PostText, bool UsedLocalModel, string Mode);
