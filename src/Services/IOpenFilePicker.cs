namespace FortuneKit.Presentation.Services;

/// <summary>開く対象のファイルを選ぶピッカー。</summary>
public interface IOpenFilePicker
{
    /// <summary>フィルタ付きでファイルを選ばせる。キャンセル時は null。</summary>
    string? PickFile(string title, string filter, string? initialDirectory = null);
}
