namespace FortuneKit.Application.Operations;

/// <summary>ローカルAIへの質問 / A question for the local AI.</summary>
public sealed record AiChatRequest(string SystemPrompt, IReadOnlyList<AiChatTurn> History, string Question);
