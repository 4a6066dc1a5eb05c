using FortuneKit.Presentation.Services;

namespace FortuneKit.Sample;

/// <summary>次の入力行をフォルダとして読む（空行はキャンセル） / Reads a folder from the next input line; an empty line cancels.</summary>
public sealed class ConsoleSaveLocationPicker : ISaveLocationPicker
{
    public string? PickFolder(string title, string? initialDirectory)
    {
        Console.WriteLine($"{title}（現在: {initialDirectory}）");
        var line = Console.ReadLine()?.Trim();
        return string.IsNullOrEmpty(line) ? null : line;
    }
}
