namespace FortuneKit.Presentation.Services;

/// <summary>はい/いいえの確認ダイアログ。</summary>
public interface IConfirmationDialog
{
    /// <summary>メッセージを表示し、ユーザーが「はい」を選んだら true。</summary>
    bool Confirm(string title, string message);
}
