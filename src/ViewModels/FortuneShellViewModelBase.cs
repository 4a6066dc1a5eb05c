/*
 * Backs the main screen shared by each fortune product, with derived classes supplying the product
 * name, navigation targets, default profile, folder name and AI prompt. The constructor only
 * stores its dependencies, and the derived class calls the protected loaders (RunDiagnostics,
 * RefreshLicense, LoadBranding, LoadPdfSettings) to fill the screen. IsActivated drives the trial
 * gating: IsLocked and IsNavigationEnabled combine it with AllowTrialUsage, and StartWork and
 * RouteToStartScreen send locked users to activation. The chat and social-post commands check
 * IsAiEnabledForUser first, set a busy flag and turn any exception into a message instead of
 * letting it escape. PDF, theme and folder preferences are read from and written back to AppState.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FortuneKit.Application.Operations;
using FortuneKit.Application.Startup;
using FortuneKit.Diagnostics;
using FortuneKit.Licensing;
using FortuneKit.Presentation.Models;
using FortuneKit.Presentation.Services;

namespace FortuneKit.Presentation.ViewModels;

/// <summary>
/// 商品別の薄いシェル（ViewModel基底・共通フローと主装置ダッシュボード） /
/// Thin per-product shell: shared flows (diagnostics / license / practitioner branding /
/// backup / PDF) and the central dashboard.
/// </summary>
public abstract partial class FortuneShellViewModelBase : ObservableObject
{
    private readonly RunFirstDiagnosticsUseCase _runDiagnostics;

    /// <summary>起動時ルート判定（商品共通のライセンス→診断ロジック） / Startup routing.</summary>
    private readonly GetStartupRouteUseCase _getStartupRoute;
    /// <summary>
    /// The three licence use cases split the work: one builds an offline request code, one checks
    /// an entered key, and one reads the stored status for RefreshLicense.
    /// </summary>
    private readonly CreateManualActivationRequestUseCase _createManualActivation;
    private readonly GetLicenseStatusUseCase _getLicenseStatus;
    private readonly ActivateLicenseUseCase _activateLicense;

    /// <summary>AIアシスタント / AI assistant use case.</summary>
    private readonly AskAiAssistantUseCase _askAiAssistant;

    /// <summary>バックアップ作成（商品共通の安全操作） / Backup use case (shared safety operation).</summary>
    private readonly CreateBackupUseCase _createBackup;

    /// <summary>鑑定士プロフィール（ブランディング）保管 / Practitioner profile store.</summary>
    private readonly IPractitionerProfileStore _profileStore;

    /// <summary>SNS投稿下書き生成（鑑定結果から一般向け投稿文を生成）/ SNS-draft use case (null when the product does not offer it).</summary>
    private readonly GenerateSocialPostUseCase? _generateSocialPost;

    /// <summary>アプリ状態の保管 / App state store.</summary>
    protected IAppStateStore AppState { get; }

    /// <summary>保存先フォルダの選択 / Save-location picker.</summary>
    protected ISaveLocationPicker SaveLocationPicker { get; }

    // --- 主装置ダッシュボード / Central dashboard ---
    [ObservableProperty] private string _recommendedAiMode = "AIなし高速モード";
    /// <summary>
    /// This initial text shows only until ApplyLicense runs, which replaces it with the activated
    /// or trial wording.
    /// </summary>
    [ObservableProperty] private string _licenseState = "手動認証（オフライン）";
    /// <summary>
    /// The listed computed properties read IsActivated, so they are raised with it; without this,
    /// bindings to IsLocked, IsTrial, EditionBadge and IsNavigationEnabled would keep their old
    /// values after activation.
    /// </summary>
    [ObservableProperty][NotifyPropertyChangedFor(nameof(IsTrial), nameof(EditionBadge), nameof(IsLocked), nameof(IsNavigationEnabled))]
    private bool _isActivated;

    // --- ライセンスUI / License UI ---
    [ObservableProperty] private string _activationKeyInput = string.Empty;
    /// <summary>
    /// Stays null until CreateManualActivationRequest runs, so the view can tell whether a code has
    /// been produced.
    /// </summary>
    [ObservableProperty] private string? _manualRequestCode;
    [ObservableProperty] private string? _pdfStatusMessage;

    // --- バックアップUI / Backup UI ---
    [ObservableProperty] private string? _backupStatusMessage;

    /// <summary>画面で見せるメッセージ / General status message.</summary>
    [ObservableProperty] private string? _statusMessage;

    /// <summary>AIアシスタントの会話（吹き出し）/ AI assistant chat (speech-bubble) messages.</summary>
    public ObservableCollection<ChatBubble> ChatMessages { get; } = new();
    [ObservableProperty] private string _chatInput = "";
    /// <summary>
    /// Set for the whole await in SendChatAsync, and checked at its start so that a second send
    /// cannot begin while an answer is pending.
    /// </summary>
    [ObservableProperty] private bool _isChatBusy;

    /// <summary>SNS投稿下書きの投稿先候補 / SNS-draft target-platform options.</summary>
    public IReadOnlyList<SocialPostPlatformInfo> SocialPostPlatformOptions { get; } = SocialPostPlatformCatalog.All;
    /// <summary>
    /// Holds a platform id and is turned into a platform entry only when a draft is generated,
    /// through SocialPostPlatformCatalog.Resolve.
    /// </summary>
    [ObservableProperty] private string _socialPostPlatform = "x";
    [ObservableProperty] private string _socialPostDraftText = "";
    [ObservableProperty] private bool _isSocialPostBusy;
    [ObservableProperty] private string? _socialPostStatus;

    // --- 鑑定士プロフィール（ブランディング）UI / Practitioner branding UI ---
    [ObservableProperty] private string _brandName = "";
    [ObservableProperty] private string _practitionerName = "";
    [ObservableProperty] private string _practitionerContact = "";
    [ObservableProperty] private string _accentColorHex = "";
    [ObservableProperty] private string _logoGlyph = "";

    // --- PDF保存先の設定 / PDF save-location preference ---
    [ObservableProperty]
    private string _pdfSaveFolder = "";
    /// <summary>
    /// True only while LoadPdfSettings copies stored values into the properties, so that their
    /// change handlers do not write those same values straight back to AppState.
    /// </summary>
    private bool _suppressPdfPersist;

    /// <summary>PDFごとにフォルダを選ぶ/既定保存先に保存する / Ask each time vs save to the default folder.</summary>
    [ObservableProperty] private bool _askPdfLocationEachTime = true;

    /// <summary>PDFの配色テンプレート候補 / PDF design theme options.</summary>
    public IReadOnlyList<ReportDesignThemeInfo> DesignThemeOptions { get; } = ReportDesignThemeCatalog.All;

    /// <summary>選択中の配色テンプレート / Selected design theme.</summary>
    [ObservableProperty] private string _selectedDesignThemeId = "washi-classic";

    /// <summary>
    /// generateSocialPost may be null, and GenerateSocialPostAsync then reports the feature as
    /// unavailable instead of calling it.
    /// </summary>
    protected FortuneShellViewModelBase(
        RunFirstDiagnosticsUseCase runDiagnostics,
        GetStartupRouteUseCase getStartupRoute,
        IAppStateStore appState,
        CreateManualActivationRequestUseCase createManualActivation,
        GetLicenseStatusUseCase getLicenseStatus,
        ActivateLicenseUseCase activateLicense,
        ISaveLocationPicker saveLocationPicker,
        AskAiAssistantUseCase askAiAssistant,
        CreateBackupUseCase createBackup,
        IPractitionerProfileStore profileStore,
        GenerateSocialPostUseCase? generateSocialPost = null)
    {
        _runDiagnostics = runDiagnostics;
        _getStartupRoute = getStartupRoute;
        AppState = appState;
        _createManualActivation = createManualActivation;
        _getLicenseStatus = getLicenseStatus;
        _activateLicense = activateLicense;
        SaveLocationPicker = saveLocationPicker;
        _askAiAssistant = askAiAssistant;
        _createBackup = createBackup;
        _profileStore = profileStore;
        _generateSocialPost = generateSocialPost;
        // Created once here; RunDiagnostics clears and refills this same instance, because the
        // property has no setter and views stay bound to this collection.
        DiagnosticsLines = new ObservableCollection<DiagnosticLineDto>();
    }

    // ------------------------------------------------------------------
    // 製品差分（深くしない）/ Product-specific hooks (kept shallow)
    // ------------------------------------------------------------------

    /// <summary>ウィンドウ／見出しの製品名（製品ごとに上書き）/ Product display name (overridden per product).</summary>
    public string WindowTitle => ProductName;
    /// <summary>
    /// Also passed as the product name in each SocialPostRequest, and WindowTitle returns it
    /// unchanged.
    /// </summary>
    public abstract string ProductName { get; }

    /// <summary>
    /// SNS投稿下書きの元にする鑑定結果の要約（製品ごとに上書き・非対応は null）/
    /// Result summary used as the SNS-draft grounding (overridden per product; null = draft unsupported).
    /// </summary>
    protected virtual string? BuildSocialPostTopicSummary() => null;

    /// <summary>SNS投稿下書きの話題ハッシュタグ種（製品ごとに上書き）/ Topic hashtag seeds for the draft (overridden per product).</summary>
    protected virtual IReadOnlyList<string> SocialPostHashtagSeeds => Array.Empty<string>();

    /// <summary>
    /// SNS投稿下書きの禁句（製品ごとに上書き）/
    /// Forbidden terms passed to the SNS-draft request (overridden per product).
    /// </summary>
    protected virtual IReadOnlyList<string>? SocialPostForbiddenTerms => null;

    /// <summary>
    /// AIアシスタントの案内文（製品ごとに上書き可）/ AI assistant intro text (overridable per product).
    /// </summary>
    public virtual string AssistantIntroText =>
        "アプリの使い方や、占いの用語、表示中の鑑定結果についてお答えします。回答はこのPC内のAIが生成し、外部送信はありません。占いの最終的な判断は鑑定結果（計算）が正です。";
    public virtual string AssistantInputPlaceholder => "質問を入力";

    /// <summary>商品ごとのAIアシスタント用システムプロンプト / Per-product AI-assistant system prompt.</summary>
    protected abstract string BuildAssistantSystemPrompt(string question);

    // ------------------------------------------------------------------
    // 環境診断 / Diagnostics
    // ------------------------------------------------------------------
    public ObservableCollection<DiagnosticLineDto> DiagnosticsLines { get; }

    protected void RunDiagnostics()
    {
        var summary = _runDiagnostics.Execute();
        // The old lines are cleared first so that running the check again replaces the results
        // instead of adding to them.
        DiagnosticsLines.Clear();
        foreach (var line in summary.Lines) DiagnosticsLines.Add(line);
        // The recommended mode comes from the same summary, so the list and the dashboard label
        // stay in step.
        RecommendedAiMode = summary.RecommendedAiMode;
    }

    /// <summary>
    /// Runs the check again and shows its screen, whatever the licence or first-run state.
    /// </summary>
    [RelayCommand]
    private void ReDiagnose()
    {
        RunDiagnostics();
        NavigateToDiagnostics();
        StatusMessage = "PC環境を再診断しました。";
    }

    protected abstract void NavigateToDiagnostics();

    /// <summary>初回完了前は診断→完了後はライセンス状態に応じて開始画面へ / Route start screen based on first-run state and license.</summary>
    protected void RouteToStartScreen()
    {
        // The lock is checked before the startup use case, because that call always passes
        // hasValidLicense: true and so relies on this line to send unlicensed users to activation.
        if (IsLocked) { NavigateToActivation(); return; }
        // The first argument is true while first-run has not been marked complete; StartWork is
        // the method that marks it.
        var route = _getStartupRoute.Execute(!AppState.IsFirstRunCompleted(), hasValidLicense: true);
        if (route == StartupRoute.Diagnostics)
            NavigateToDiagnostics();
        else if (route == StartupRoute.Activation)
            NavigateToActivation();
        else
            NavigateToDashboard();
    }

    [RelayCommand]
    private void StartWork()
    {
        // Locked users are turned away before MarkFirstRunCompleted, so their first-run state is
        // left unchanged.
        if (IsLocked)
        {
            NavigateToActivation();
            StatusMessage = "ご利用にはライセンス認証が必要です。";
            return;
        }
        // Once this is marked, later calls to RouteToStartScreen pass false for the first-run
        // argument.
        AppState.MarkFirstRunCompleted();
        NavigateToDashboard();
    }

    // ------------------------------------------------------------------
    // 体験版（ゲーティング）/ Trial gating
    // ------------------------------------------------------------------

    /// <summary>体験版でも開始画面へ進めるか / Whether starting is allowed without activation.</summary>
    protected virtual bool AllowTrialUsage => false;

    /// <summary>AI機能を使わせるか / Whether AI features are available to the user.</summary>
    protected virtual bool IsAiEnabledForUser => true;

    /// <summary>体験版か / Trial state (display).</summary>
    public bool IsTrial => !IsActivated;

    /// <summary>版バッジの表示（体験／製品）/ Edition badge text.</summary>
    public string EditionBadge => IsActivated ? "製品版" : "体験版";

    /// <summary>体験版で各画面を塞ぐか / Whether each screen is blocked until license.</summary>
    public bool IsLocked => !IsActivated && !AllowTrialUsage;

    /// <summary>起動ボタンを押せるか / Whether the start button is navigable.</summary>
    public bool IsNavigationEnabled => IsActivated || AllowTrialUsage;

    /// <summary>認証状態の切り替わりを派生へ通知 / Notify derived classes when activation state changes.</summary>
    partial void OnIsActivatedChanged(bool value) => OnActivationStateChanged();
    /// <summary>
    /// Runs on every change to IsActivated, from a key entry or from RefreshLicense, so a derived
    /// class can update its screens.
    /// </summary>
    protected virtual void OnActivationStateChanged() { }
    protected abstract void NavigateToActivation();

    // ------------------------------------------------------------------
    // ライセンス認証（手動オフライン）/ License activation (manual/offline)
    // ------------------------------------------------------------------
    [RelayCommand]
    private void CreateManualActivationRequest()
    {
        // The machine identity joins the computer name and the user name with a pipe, for example
        // "PC01|user1", so the request code is tied to this machine and account.
        var machine = System.Environment.MachineName + "|" + System.Environment.UserName;
        // The product code is the fixed literal "PRO-LICENSE", the same for every derived product.
        var request = _createManualActivation.Execute("PRO-LICENSE", machine);
        ManualRequestCode = request.RequestCode;
        StatusMessage = "申請コードを生成しました。販売者へ送付してください。";
    }

    [RelayCommand]
    private void ActivateLicense()
    {
        // A blank or whitespace-only key is rejected before the use case is called.
        if (string.IsNullOrWhiteSpace(ActivationKeyInput))
        {
            StatusMessage = "認証キーを入力してください。";
            return;
        }
        // The key is trimmed first, so spaces copied in around it do not cause a failed check.
        var status = _activateLicense.Execute(ActivationKeyInput.Trim());
        // The status is applied on both success and failure, so a failed attempt also sets
        // IsActivated to whatever the use case returns.
        ApplyLicense(status);
        if (status.IsActivated)
        {
            StatusMessage = "ライセンス認証が完了しました。製品版として全機能をご利用いただけます。";
            // After success the start screen is chosen again, and IsLocked is now false, so the
            // user moves on to diagnostics or the dashboard.
            RouteToStartScreen();
        }
        else
        {
            // The reason shown comes from the status Detail text.
            StatusMessage = "認証できませんでした：" + status.Detail;
        }
    }

    /// <summary>
    /// Reads the stored licence status without a key and applies it the same way as a key entry.
    /// </summary>
    protected void RefreshLicense() => ApplyLicense(_getLicenseStatus.Execute());

    private void ApplyLicense(LicenseStatusDto status)
    {
        // Setting this raises OnIsActivatedChanged and the dependent property notifications
        // declared on the field.
        IsActivated = status.IsActivated;
        LicenseState = status.IsActivated ? "製品版（認証済み・オフライン）" : "体験版（未認証）";
    }

    // ------------------------------------------------------------------
    // 鑑定士プロフィール（ブランディング）/ Practitioner branding editing
    // ------------------------------------------------------------------
    protected void LoadBranding()
    {
        // The stored profile is copied field by field into the editable inputs, and its Disclaimer
        // is not copied because CurrentProfile always takes it from DefaultProfile.
        var p = _profileStore.Load();
        BrandName = p.Brand;
        PractitionerName = p.PractitionerName;
        PractitionerContact = p.Contact;
        AccentColorHex = p.AccentColorHex;
        LogoGlyph = p.LogoGlyph;
    }

    /// <summary>現在入力中のブランディングを鑑定士プロフィールに組み立てる（空欄は製品既定を補う）/ Resolve the current inputs to a practitioner profile.</summary>
    protected PractitionerProfile CurrentProfile() =>
        new(
            Brand: string.IsNullOrWhiteSpace(BrandName) ? DefaultProfile.Brand : BrandName.Trim(),
            PractitionerName: PractitionerName.Trim(),
            Contact: PractitionerContact.Trim(),
            AccentColorHex: string.IsNullOrWhiteSpace(AccentColorHex) ? DefaultProfile.AccentColorHex : AccentColorHex.Trim(),
            LogoGlyph: string.IsNullOrWhiteSpace(LogoGlyph) ? DefaultProfile.LogoGlyph : LogoGlyph.Trim(),
            Disclaimer: DefaultProfile.Disclaimer);

    /// <summary>商品ごとの既定プロフィール（空欄補填の基礎）/ The product's default profile.</summary>
    protected abstract PractitionerProfile DefaultProfile { get; }

    /// <summary>
    /// What is saved is CurrentProfile, not the raw inputs: a blank brand, colour or glyph is
    /// stored as the product default, while a blank name or contact is stored empty. For example,
    /// BrandName "  " saves DefaultProfile.Brand.
    /// </summary>
    [RelayCommand]
    private void SaveBranding()
    {
        _profileStore.Save(CurrentProfile());
        StatusMessage = "鑑定士プロフィール（ブランディング）を保存しました。次回PDFから反映されます。";
    }

    /// <summary>AIアシスタント：直近の会話を添えて質問する / Chat with the AI assistant, including recent history.</summary>
    [RelayCommand]
    private async Task SendChatAsync()
    {
        // A null input is treated as empty, and the text is trimmed, so a whitespace-only message
        // is ignored by the next check.
        var text = (ChatInput ?? "").Trim();
        if (text.Length == 0 || IsChatBusy) return;

        // AIが使えない利用者には案内だけを返す。
        if (!IsAiEnabledForUser)
        {
            ChatInput = "";
            ChatMessages.Add(new ChatBubble { IsUser = true, Text = text });
            ChatMessages.Add(new ChatBubble { IsUser = false, Text = "体験版ではAIアシスタントはご利用いただけません。製品版へのご登録で、AIによる質問対応・鑑定文の自然化がご利用いただけます。" });
            return;
        }

        // History is taken before the new question is added, so the question goes only in the
        // request's own field. Welcome bubbles are skipped, and only the last six remaining
        // bubbles are kept: with one welcome bubble and nine others, the last six of those nine
        // are sent.
        var history = ChatMessages
            .Where(m => !m.IsWelcome)
            .TakeLast(6)
            .Select(m => new AiChatTurn(m.IsUser ? "user" : "assistant", m.Text))
            .ToList();

        ChatInput = "";
        ChatMessages.Add(new ChatBubble { IsUser = true, Text = text });
        // This placeholder is removed on both the success and the error path, so it never stays
        // next to a real answer.
        var thinking = new ChatBubble { IsUser = false, Text = "考えています…（初回はAIの起動に十数秒かかります）" };
        ChatMessages.Add(thinking);
        IsChatBusy = true;
        try
        {
            // The system prompt is built per question by the derived class, so it can depend on
            // what was asked.
            var req = new AiChatRequest(BuildAssistantSystemPrompt(text), history, text);
            var result = await _askAiAssistant.ExecuteAsync(req);
            ChatMessages.Remove(thinking);
            ChatMessages.Add(new ChatBubble { IsUser = false, Text = result.Answer });
        }
        catch (Exception ex)
        {
            ChatMessages.Remove(thinking);
            // Only the exception's type name is shown in the chat, not its message.
            ChatMessages.Add(new ChatBubble { IsUser = false, Text = "申し訳ありません。回答中にエラーが発生しました（" + ex.GetType().Name + "）。" });
        }
        finally
        {
            // Cleared in finally so that a failed call does not block later sends.
            IsChatBusy = false;
        }
    }

    /// <summary>SNS投稿下書き生成：鑑定結果の要約から投稿先に合わせた下書きを作る / SNS-draft generation from the result summary for the selected platform.</summary>
    [RelayCommand]
    private async Task GenerateSocialPostAsync()
    {
        // The checks run in a fixed order (busy, AI access, feature present, result present), and
        // each one stops with its own status text.
        if (IsSocialPostBusy) return;
        if (!IsAiEnabledForUser)
        {
            SocialPostStatus = "体験版ではSNS投稿下書き生成はご利用いただけません。製品版へのご登録でご利用いただけます。";
            return;
        }
        if (_generateSocialPost is null)
        {
            SocialPostStatus = "この製品ではSNS投稿下書き生成機能はまだご利用いただけません。";
            return;
        }
        // A null or blank summary, which is what the base class returns, means there is no reading
        // to draft from yet.
        var topic = BuildSocialPostTopicSummary();
        if (string.IsNullOrWhiteSpace(topic))
        {
            SocialPostStatus = "下書きの元になる鑑定結果がありません。先に鑑定を実行してください。";
            return;
        }

        // The selected id is resolved before the busy flag is set, and the resolved entry supplies
        // both the id sent and the length limit.
        var platform = SocialPostPlatformCatalog.Resolve(SocialPostPlatform);
        IsSocialPostBusy = true;
        SocialPostStatus = "下書きを生成しています…（初回はAIの起動に十数秒かかります）";
        try
        {
            // Hashtag seeds and forbidden terms come from the product overrides, and forbidden
            // terms may be null.
            var request = new SocialPostRequest(ProductName, topic, platform.Id, platform.MaxLength, SocialPostHashtagSeeds, SocialPostForbiddenTerms);
            var result = await _generateSocialPost.ExecuteAsync(request);
            SocialPostDraftText = result.PostText;
            // The status wording depends on UsedLocalModel, with an extra warning that the meaning
            // may have changed when the local model rewrote the text.
            SocialPostStatus = result.UsedLocalModel
                ? $"下書きを生成しました（{result.Mode}）。文意が変わる場合があるため、投稿前に必ず内容をご確認ください。"
                : $"下書きを生成しました（{result.Mode}）。投稿前に必ず内容をご確認ください。";
        }
        catch (Exception ex)
        {
            // On failure the earlier draft text is left as it was, and only the status reports the
            // error type.
            SocialPostStatus = "下書きの生成中にエラーが発生しました（" + ex.GetType().Name + "）。";
        }
        finally
        {
            IsSocialPostBusy = false;
        }
    }

    // ------------------------------------------------------------------
    // PDF保存先の設定 / PDF save-location preference
    // ------------------------------------------------------------------

    /// <summary>文書フォルダ直下の作業フォルダ名（製品ごと）/ Working-folder name under My Documents (per product).</summary>
    protected abstract string DocumentsFolderName { get; }

    /// <summary>設定欄の表示とPDF保存の既定（明示設定がなければ作業フォルダ配下のReports）/ Effective save folder for display and default behavior.</summary>
    public string PdfSaveFolderDisplay => string.IsNullOrWhiteSpace(PdfSaveFolder) ? DefaultPdfFolder() : PdfSaveFolder;

    /// <summary>既定の保存先（文書フォルダ配下の作業フォルダのReports）/ Reports folder under the product's working folder in My Documents.</summary>
    protected string DefaultPdfFolder() =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), DocumentsFolderName, "Reports");

    /// <summary>起動時に保存先設定を反映する（派生ViewModelのコンストラクタから呼ぶ）/ Restore saved PDF location at startup.</summary>
    protected void LoadPdfSettings()
    {
        // Suppression is switched on before any property is set and switched off after all of
        // them, so none of the loaded values is saved back.
        _suppressPdfPersist = true;
        // When no folder has been stored, the default folder is put in the property, so
        // PdfSaveFolder is not blank after loading.
        PdfSaveFolder = AppState.GetLastPdfFolder() ?? DefaultPdfFolder();
        AskPdfLocationEachTime = AppState.GetAskPdfLocationEachTime();
        // The stored theme id is normalised on load, as it is again on save, so a stored id that
        // is unknown or missing never reaches the selection.
        SelectedDesignThemeId = ReportDesignThemeCatalog.Normalize(AppState.GetReportDesignThemeId());
        _suppressPdfPersist = false;
    }

    /// <summary>
    /// PdfSaveFolderDisplay is computed from this field, so its change has to be raised by hand.
    /// </summary>
    partial void OnPdfSaveFolderChanged(string value) => OnPropertyChanged(nameof(PdfSaveFolderDisplay));

    partial void OnAskPdfLocationEachTimeChanged(bool value)
    {
        // Skipped while loading, so the value just read from AppState is not written back.
        if (_suppressPdfPersist) return;
        AppState.SetAskPdfLocationEachTime(value);
    }

    /// <summary>
    /// During loading neither the save nor OnDesignThemeChanged runs, so the derived class must
    /// apply the initial theme colours itself.
    /// </summary>
    partial void OnSelectedDesignThemeIdChanged(string value)
    {
        if (_suppressPdfPersist) return;
        AppState.SetReportDesignThemeId(ReportDesignThemeCatalog.Normalize(value));
        OnDesignThemeChanged();
    }

    /// <summary>配色テンプレート変更時に派生が色を差し直すためのフック / Hook for products to re-apply colors when the theme changes.</summary>
    protected virtual void OnDesignThemeChanged()
    {
    }

    [RelayCommand]
    private void ChangePdfFolder()
    {
        // The picker opens at the effective folder, which is the default Reports folder when no
        // folder is set.
        var picked = SaveLocationPicker.PickFolder("PDFの既定保存先を選択", PdfSaveFolderDisplay);
        // A null result means the user cancelled, and the stored folder stays the same.
        if (picked is null) return;
        PdfSaveFolder = picked;
        // The folder is saved here and not in a change handler, because OnPdfSaveFolderChanged
        // only raises the display notification.
        AppState.SetLastPdfFolder(picked);
        StatusMessage = "PDFの既定保存先を変更しました: " + picked;
    }

    // ------------------------------------------------------------------
    // バックアップ / Backup
    // ------------------------------------------------------------------

    [RelayCommand]
    private async Task CreateBackupAsync()
    {
        try
        {
            // Backups go to a Backups folder next to the Reports folder, under the same product
            // folder in My Documents.
            var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), DocumentsFolderName, "Backups");
            var result = await _createBackup.ExecuteAsync(root);
            // The backup pane shows the message and the output path on two lines, while the
            // general status shows only the message.
            BackupStatusMessage = result.Message + "\n" + result.OutputPath;
            StatusMessage = result.Message;
        }
        catch (Exception ex)
        {
            // Unlike the chat and draft errors, this message includes the exception's own text,
            // not just its type.
            var msg = "バックアップでエラーが発生しました: " + ex.Message;
            BackupStatusMessage = msg;
            StatusMessage = msg;
        }
    }

    /// <summary>
    /// Used by RouteToStartScreen and StartWork once the lock and first-run checks have passed.
    /// </summary>
    protected abstract void NavigateToDashboard();
}
