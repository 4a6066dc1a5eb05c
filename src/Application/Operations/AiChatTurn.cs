namespace FortuneKit.Application.Operations;

/// <summary>会話履歴の1発言（"user" / "assistant"） / One turn of chat history.</summary>
public sealed record AiChatTurn(string Role, string Text);
