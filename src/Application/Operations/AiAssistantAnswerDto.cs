namespace FortuneKit.Application.Operations;

/// <summary>AIアシスタントの回答 / The assistant's answer.</summary>
public sealed record AiAssistantAnswerDto(string Answer);
