namespace FortuneKit.Presentation.Services;

/// <summary>保存先フォルダを選ばせるピッカー。</summary>
public interface ISaveLocationPicker
{
    /// <summary>フォルダを選ばせる。キャンセル時は null。</summary>
    string? PickFolder(string title, string? initialDirectory);
}
