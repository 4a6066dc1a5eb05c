/*
 * Console host for the sample product: builds it over a folder under the user's application data
 * and prints its starting state. It then reads commands from standard input until the input ends,
 * echoing each property change, added diagnostic line and added chat bubble.
 */
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.Input;
using FortuneKit.Diagnostics;
using FortuneKit.Presentation.Models;
using FortuneKit.Sample;
using FortuneKit.Stubs;

var dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "FortuneKitSample");
// Created up front because the backup use case refuses a missing data folder, and the stores write
// their files into it.
Directory.CreateDirectory(dataFolder);
var vm = SampleShellViewModel.Create(dataFolder, new ConsoleSaveLocationPicker(), new LocalAiStandIn());

void PrintLine(DiagnosticLineDto line) => Console.WriteLine($"  {line.Item}: {line.Result} [{(line.IsOk ? "OK" : "不足")}]");
void PrintBubble(ChatBubble bubble) => Console.WriteLine($"{bubble.Sender}: {bubble.Text}");
void PrintProperty(string name) => Console.WriteLine($"{name} = {vm.GetType().GetProperty(name)?.GetValue(vm)}");

// Construction already ran startup before any handler below was attached, so the initial state is
// printed by hand.
foreach (var line in vm.DiagnosticsLines) PrintLine(line);
foreach (var name in new[] { "RecommendedAiMode", "LicenseState", "BrandName", "PdfSaveFolder", "AskPdfLocationEachTime", "SelectedDesignThemeId" })
    PrintProperty(name);
foreach (var bubble in vm.ChatMessages) PrintBubble(bubble);

vm.PropertyChanged += (_, e) => PrintProperty(e.PropertyName!);
vm.DiagnosticsLines.CollectionChanged += (_, e) => e.NewItems?.Cast<DiagnosticLineDto>().ToList().ForEach(PrintLine);
vm.ChatMessages.CollectionChanged += (_, e) =>
{
    if (e.Action == NotifyCollectionChangedAction.Add) e.NewItems!.Cast<ChatBubble>().ToList().ForEach(PrintBubble);
};

// set NAME VALUE でプロパティを設定し、run NAME で NAME のコマンドを実行する。
while (Console.ReadLine() is { } input)
{
    // At most three parts, so a value keeps its spaces: "set BrandName A B" gives [set, BrandName,
    // A B].
    var parts = input.Trim().Split(' ', 3);
    if (parts is ["set", var name, ..] && vm.GetType().GetProperty(name) is { CanWrite: true } property)
        property.SetValue(vm, Convert.ChangeType(parts.Length > 2 ? parts[2] : "", property.PropertyType));
    else if (parts is ["run", var command] && vm.GetType().GetProperty(command + "Command")?.GetValue(vm) is IRelayCommand relay)
    {
        // Async commands are awaited, so their output finishes before the next line is read.
        if (relay is IAsyncRelayCommand asyncRelay) await asyncRelay.ExecuteAsync(null);
        else relay.Execute(null);
    }
    else if (input.Trim().Length > 0)
        Console.WriteLine("不明な入力: " + input);
}
