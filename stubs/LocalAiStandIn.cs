/*
 * Stand-in for the local AI runtime that the products run on the user's PC, which cannot be had
 * here. It answers from the request it gets: it quotes the question and counts the history turns.
 */
using FortuneKit.Application.Operations;

namespace FortuneKit.Stubs;

/// <summary>ローカルAIの代役（質問を引用して答える） / Stand-in for the local AI.</summary>
public sealed class LocalAiStandIn : ILocalAiPort
{
    public Task<string> AskAsync(AiChatRequest request) =>
        Task.FromResult($"（ローカルAIの代役・履歴{request.History.Count}件）「{request.Question}」への回答です。");
}
