/*
 * These tests drive the sample product's chat and SNS-draft commands, plus the platform lookup,
 * with LocalAiStandIn, which quotes the question in its answer.
 */
using FortuneKit.Application.Operations;

namespace FortuneKit.Tests;

public class AiTests
{
    [Fact]
    public async Task SendChat_AddsQuestionAndAnswer_BlankAddsNothing()
    {
        var vm = TestProduct.Start(TestProduct.NewDataFolder());
        vm.ChatInput = " 六曜とは？ ";

        await vm.SendChatCommand.ExecuteAsync(null);

        // The welcome bubble is at 0, the trimmed question at 1, and LocalAiStandIn's reply
        // quoting it at 2.
        Assert.Equal(3, vm.ChatMessages.Count);
        Assert.True(vm.ChatMessages[1].IsUser);
        Assert.Equal("六曜とは？", vm.ChatMessages[1].Text);
        Assert.Contains("六曜とは？", vm.ChatMessages[2].Text);
        Assert.False(vm.ChatMessages[2].IsUser);

        // Whitespace-only input is expected to add no bubble at all.
        vm.ChatInput = "   ";
        await vm.SendChatCommand.ExecuteAsync(null);
        Assert.Equal(3, vm.ChatMessages.Count);
    }

    [Theory]
    [InlineData(true, "ローカルAI")]
    [InlineData(false, "テンプレート")]
    public async Task GenerateSocialPost_FitsLimitWithoutForbiddenTerms(bool withLocalAi, string mode)
    {
        var vm = TestProduct.Start(TestProduct.NewDataFolder(), draftWithLocalAi: withLocalAi);
        // The summary is 310 characters and holds both forbidden terms, well over the 140 limit,
        // so both removal and cutting are exercised.
        vm.ReadingSummary = "今日は絶対に良い日。" + string.Concat(Enumerable.Repeat("新しい挑戦が必ず実を結びます。", 20));

        await vm.GenerateSocialPostCommand.ExecuteAsync(null);

        Assert.Contains("今日は", vm.SocialPostDraftText);
        // 140 is the x entry's limit in the platform catalog.
        Assert.InRange(vm.SocialPostDraftText.Length, 1, 140);
        Assert.DoesNotContain("絶対", vm.SocialPostDraftText);
        Assert.DoesNotContain("必ず", vm.SocialPostDraftText);
        Assert.Contains($"（{mode}）", vm.SocialPostStatus);
    }

    [Fact]
    public async Task GenerateSocialPost_WithoutReading_AsksForReading()
    {
        var vm = TestProduct.Start(TestProduct.NewDataFolder());

        await vm.GenerateSocialPostCommand.ExecuteAsync(null);

        Assert.Equal("下書きの元になる鑑定結果がありません。先に鑑定を実行してください。", vm.SocialPostStatus);
    }

    [Fact]
    public void UnknownPlatform_ResolvesToX()
    {
        Assert.Equal("x", SocialPostPlatformCatalog.Resolve("mastodon").Id);
        // Ids are compared as given, so a blank id counts as unknown and falls back to the first
        // entry.
        Assert.Equal("x", SocialPostPlatformCatalog.Resolve(" ").Id);
        Assert.Equal(500, SocialPostPlatformCatalog.Resolve("threads").MaxLength);
    }
}
