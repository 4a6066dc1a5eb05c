/*
 * Init-only chat message record; its sender label follows IsUser alone.
 */
namespace FortuneKit.Presentation.Models;

/// <summary>チャットの吹き出し1つ。</summary>
public sealed class ChatBubble
{
    public bool IsUser { get; init; }
    public bool IsWelcome { get; init; }
    public string Text { get; init; } = "";

    /// <summary>
    /// IsWelcome never changes this label.
    /// </summary>
    public string Sender => IsUser ? "あなた" : "AIアシスタント";
}
