/*
 * These tests check the start-screen rule and re-running diagnostics. They also check that the PDF
 * folder, the ask-every-time flag and the theme id carry over into a fresh start over the same
 * folder.
 */
using FortuneKit.Application.Startup;

namespace FortuneKit.Tests;

public class StartupTests
{
    [Fact]
    public void RouteRule_NoLicenceThenFirstRunThenDashboard()
    {
        var route = new GetStartupRouteUseCase();
        Assert.Equal(StartupRoute.Activation, route.Execute(isFirstRun: true, hasValidLicense: false));
        Assert.Equal(StartupRoute.Diagnostics, route.Execute(isFirstRun: true, hasValidLicense: true));
        Assert.Equal(StartupRoute.Dashboard, route.Execute(isFirstRun: false, hasValidLicense: true));
    }

    [Fact]
    public void ReDiagnose_FillsLinesFromThisPcAndShowsDiagnostics()
    {
        var vm = TestProduct.Start(TestProduct.NewDataFolder());
        // Cleared first, so the four lines counted come from this run alone.
        vm.DiagnosticsLines.Clear();

        vm.ReDiagnoseCommand.Execute(null);

        Assert.Equal(4, vm.DiagnosticsLines.Count);
        // Line order from RunFirstDiagnosticsUseCase: OS, CPU, memory, disk.
        var cores = vm.DiagnosticsLines[1];
        Assert.StartsWith($"{Environment.ProcessorCount} コア", cores.Result);
        // The mode depends only on the CPU and memory lines, never on disk space.
        var enough = cores.IsOk && vm.DiagnosticsLines[2].IsOk;
        Assert.Equal(enough ? "ローカルAI標準モード" : "AIなし高速モード", vm.RecommendedAiMode);
        Assert.Equal("Diagnostics", vm.CurrentScreen);
    }

    [Fact]
    public void PdfPreferences_AreReadBackByTheNextStart()
    {
        var data = TestProduct.NewDataFolder();
        // The fixed picker hands back this folder whenever a folder is asked for.
        var vm = TestProduct.Start(data, pickedFolder: "/srv/reports");
        vm.ChangePdfFolderCommand.Execute(null);
        vm.AskPdfLocationEachTime = false;
        vm.SelectedDesignThemeId = "sakura-modern";

        var next = TestProduct.Start(data);

        Assert.Equal("/srv/reports", next.PdfSaveFolder);
        Assert.False(next.AskPdfLocationEachTime);
        Assert.Equal("sakura-modern", next.SelectedDesignThemeId);
    }

    [Fact]
    public void UnknownStoredTheme_LoadsAsDefault()
    {
        var data = TestProduct.NewDataFolder();
        // An id outside the catalog, written straight to state.json; the expected result is the
        // catalog's default id.
        new JsonAppStateStore(Path.Combine(data, "state.json")).SetReportDesignThemeId("no-such-theme");

        Assert.Equal("washi-classic", TestProduct.Start(data).SelectedDesignThemeId);
    }

    [Fact]
    public void CancelledFolderPick_LeavesFolder()
    {
        // A null pick stands for a cancelled dialog.
        var vm = TestProduct.Start(TestProduct.NewDataFolder(), pickedFolder: null);
        var before = vm.PdfSaveFolder;

        vm.ChangePdfFolderCommand.Execute(null);

        Assert.Equal(before, vm.PdfSaveFolder);
    }
}
