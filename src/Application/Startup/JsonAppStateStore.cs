/*
 * Keeps app state in one in-memory object that the constructor loads once, and rewrites the whole
 * JSON file after every setter. Getters never reread the file, so a second instance over the same
 * path sees only the changes made before it was built.
 */
using System.Text.Json;

namespace FortuneKit.Application.Startup;

/// <summary>アプリ状態をJSONファイルに保管する（変更のたびに書き込む） / File-backed app state, written on every change.</summary>
public sealed class JsonAppStateStore : IAppStateStore
{
    private sealed class State
    {
        public bool FirstRunCompleted { get; set; }
        public string? LastPdfFolder { get; set; }
        /// <summary>
        /// Defaults to true both when there is no file and when the file lacks this key, because
        /// deserialisation keeps the initializer.
        /// </summary>
        public bool AskPdfLocationEachTime { get; set; } = true;
        public string? ReportDesignThemeId { get; set; }
    }

    private readonly string _path;
    private readonly State _state;

    public JsonAppStateStore(string path)
    {
        _path = path;
        // A file holding JSON null also falls back to defaults.
        _state = File.Exists(path) ? JsonSerializer.Deserialize<State>(File.ReadAllText(path)) ?? new() : new();
    }

    public bool IsFirstRunCompleted() => _state.FirstRunCompleted;
    public void MarkFirstRunCompleted() { _state.FirstRunCompleted = true; Save(); }
    public string? GetLastPdfFolder() => _state.LastPdfFolder;
    public void SetLastPdfFolder(string folder) { _state.LastPdfFolder = folder; Save(); }
    public bool GetAskPdfLocationEachTime() => _state.AskPdfLocationEachTime;
    public void SetAskPdfLocationEachTime(bool value) { _state.AskPdfLocationEachTime = value; Save(); }
    public string? GetReportDesignThemeId() => _state.ReportDesignThemeId;
    public void SetReportDesignThemeId(string themeId) { _state.ReportDesignThemeId = themeId; Save(); }

    private void Save() => File.WriteAllText(_path, JsonSerializer.Serialize(_state));
}
