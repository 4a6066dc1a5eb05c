namespace FortuneKit.Application.Operations;

/// <summary>このPC内のローカルAIへの窓口 / Port to the local AI on the user's PC.</summary>
public interface ILocalAiPort
{
    /// <summary>質問に答えた文を返す / Returns the answer text.</summary>
    Task<string> AskAsync(AiChatRequest request);
}
