/*
 * Getter and setter pairs for persisted app state: the first-run flag, last PDF folder,
 * ask-every-time flag and report theme id.
 */
namespace FortuneKit.Application.Startup;

/// <summary>アプリ状態（初回完了・PDF保存先・配色）の保管 / App state store.</summary>
public interface IAppStateStore
{
    bool IsFirstRunCompleted();
    void MarkFirstRunCompleted();
    string? GetLastPdfFolder();
    void SetLastPdfFolder(string folder);
    bool GetAskPdfLocationEachTime();
    void SetAskPdfLocationEachTime(bool value);
    string? GetReportDesignThemeId();
    void SetReportDesignThemeId(string themeId);
}
