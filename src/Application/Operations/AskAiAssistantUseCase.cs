/*
 * Passes a chat request straight to the local AI port and wraps the returned text in an answer
 * record.
 */
namespace FortuneKit.Application.Operations;

/// <summary>AIアシスタントに質問する / Asks the local AI assistant.</summary>
public sealed class AskAiAssistantUseCase
{
    private readonly ILocalAiPort _localAi;

    public AskAiAssistantUseCase(ILocalAiPort localAi) => _localAi = localAi;

    public async Task<AiAssistantAnswerDto> ExecuteAsync(AiChatRequest request) =>
        new(await _localAi.AskAsync(request));
}
