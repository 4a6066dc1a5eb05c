/*
 * Composes the sample product from the kit's use cases over one data folder and fills in the
 * product-specific parts of the base shell view model. Create points the state, profile and
 * licence stores at state.json, profile.json and license.json, and all three licence use cases
 * share license.json. The constructor then runs the startup steps in order. The navigation
 * overrides only record and print the screen name, which the tests read through CurrentScreen.
 */
using FortuneKit.Application.Operations;
using FortuneKit.Application.Startup;
using FortuneKit.Licensing;
using FortuneKit.Presentation.Models;
using FortuneKit.Presentation.Services;
using FortuneKit.Presentation.ViewModels;

namespace FortuneKit.Sample;

/// <summary>見本の製品（キットの使い方を示す） / The sample product built on the kit.</summary>
public sealed class SampleShellViewModel : FortuneShellViewModelBase
{
    /// <summary>データフォルダに状態・プロフィール・ライセンスの各ファイルを置いて組み立てる / Composes the product over one data folder.</summary>
    public static SampleShellViewModel Create(string dataFolder, ISaveLocationPicker picker, ILocalAiPort localAi, bool draftWithLocalAi = true) =>
        new(new RunFirstDiagnosticsUseCase(),
            new GetStartupRouteUseCase(),
            new JsonAppStateStore(Path.Combine(dataFolder, "state.json")),
            new CreateManualActivationRequestUseCase(Path.Combine(dataFolder, "license.json")),
            new GetLicenseStatusUseCase(Path.Combine(dataFolder, "license.json")),
            new ActivateLicenseUseCase(Path.Combine(dataFolder, "license.json")),
            picker,
            new AskAiAssistantUseCase(localAi),
            new CreateBackupUseCase(dataFolder),
            new JsonPractitionerProfileStore(Path.Combine(dataFolder, "profile.json")),
            new GenerateSocialPostUseCase(draftWithLocalAi ? localAi : null));

    /// <summary>
    /// Private, so every instance comes from Create and uses the same file layout.
    /// </summary>
    private SampleShellViewModel(
        RunFirstDiagnosticsUseCase runDiagnostics, GetStartupRouteUseCase getStartupRoute, IAppStateStore appState,
        CreateManualActivationRequestUseCase createManualActivation, GetLicenseStatusUseCase getLicenseStatus,
        ActivateLicenseUseCase activateLicense, ISaveLocationPicker saveLocationPicker, AskAiAssistantUseCase askAiAssistant,
        CreateBackupUseCase createBackup, IPractitionerProfileStore profileStore, GenerateSocialPostUseCase generateSocialPost)
        : base(runDiagnostics, getStartupRoute, appState, createManualActivation, getLicenseStatus, activateLicense,
            saveLocationPicker, askAiAssistant, createBackup, profileStore, generateSocialPost)
    {
        // Routing runs last, after RefreshLicense and the other loads; the tests expect an
        // unlicensed start to land on Activation.
        RunDiagnostics();
        RefreshLicense();
        LoadBranding();
        LoadPdfSettings();
        // The welcome bubble sits at index 0, so one chat exchange leaves three bubbles.
        ChatMessages.Add(new ChatBubble { IsWelcome = true, Text = AssistantIntroText });
        RouteToStartScreen();
    }

    public override string ProductName => "FortuneKit サンプル鑑定";
    protected override string DocumentsFolderName => "FortuneKitSample";

    /// <summary>
    /// On save, a blank brand, accent colour or glyph is expected to fall back to these values,
    /// while a blank practitioner name stays blank.
    /// </summary>
    protected override PractitionerProfile DefaultProfile { get; } =
        new("サンプル鑑定所", "", "", "#7B2D43", "☯", "鑑定結果は娯楽としてお楽しみください。");

    protected override string BuildAssistantSystemPrompt(string question) =>
        $"あなたは{ProductName}の案内係です。アプリの使い方と占いの用語の範囲で、次の質問に答えてください：{question}";

    protected override IReadOnlyList<string> SocialPostHashtagSeeds { get; } = ["占い", "今日の運勢"];
    /// <summary>
    /// Each term is cut out of the SNS draft wherever it occurs, after any local AI rewrite.
    /// </summary>
    protected override IReadOnlyList<string>? SocialPostForbiddenTerms { get; } = ["絶対", "必ず"];

    /// <summary>SNS下書きの元にする鑑定結果の要約 / The reading summary that the SNS draft is made from.</summary>
    public string? ReadingSummary { get; set; }
    /// <summary>
    /// Null while no reading has been set; the tests expect drafting then to ask for a reading.
    /// </summary>
    protected override string? BuildSocialPostTopicSummary() => ReadingSummary;

    /// <summary>最後に開いた画面 / The screen last shown.</summary>
    public string? CurrentScreen { get; private set; }
    protected override void NavigateToDiagnostics() => Show("Diagnostics");
    protected override void NavigateToActivation() => Show("Activation");
    protected override void NavigateToDashboard() => Show("Dashboard");

    private void Show(string screen)
    {
        CurrentScreen = screen;
        Console.WriteLine("[画面] " + screen);
    }
}
