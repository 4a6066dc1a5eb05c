/*
 * Makes an SNS draft from the reading summary plus hashtags and optionally hands that draft to the
 * local AI for a rewrite. It then strips forbidden terms, trims the text and cuts it to MaxLength.
 */
namespace FortuneKit.Application.Operations;

/// <summary>
/// 鑑定結果の要約からSNS投稿下書きを作る（ローカルAIがあれば投稿先向けに書き直す） /
/// Builds a social post draft, rewritten by the local AI when one is given.
/// </summary>
public sealed class GenerateSocialPostUseCase
{
    private readonly ILocalAiPort? _localAi;

    public GenerateSocialPostUseCase(ILocalAiPort? localAi) => _localAi = localAi;

    public async Task<SocialPostResultDto> ExecuteAsync(SocialPostRequest request)
    {
        // Each seed is trimmed and stripped of leading '#' before one '#' is added back: seeds "
        // 占い" and "##運勢" give "#占い #運勢".
        var hashtags = string.Join(" ", request.HashtagSeeds.Select(s => "#" + s.Trim().TrimStart('#')));
        var text = request.TopicSummary.Trim() + (hashtags.Length > 0 ? "\n" + hashtags : "");
        if (_localAi is not null)
        {
            var platform = SocialPostPlatformCatalog.Resolve(request.PlatformId);
            var prompt = $"あなたは{request.ProductName}のSNS担当です。次の下書きを{platform.Name}向けに、{request.MaxLength}文字以内の投稿文に書き直してください。";
            text = await _localAi.AskAsync(new AiChatRequest(prompt, [], text));
        }
        // Terms are removed before the cut, so the length limit applies to the cleaned text; blank
        // terms are skipped.
        foreach (var term in request.ForbiddenTerms ?? [])
            if (term.Length > 0) text = text.Replace(term, "");
        text = text.Trim();
        if (text.Length > request.MaxLength) text = text[..request.MaxLength];
        return new SocialPostResultDto(text, _localAi is not null, _localAi is not null ? "ローカルAI" : "テンプレート");
    }
}
