/*
 * These tests check that branding is saved and then read back by a fresh start over the same
 * folder, and that a backup either zips the data folder or reports a missing one.
 */
using System.IO.Compression;

namespace FortuneKit.Tests;

public class BrandingBackupTests
{
    [Fact]
    public void SaveBranding_FillsBlanksFromDefaultsAndIsLoadedNextStart()
    {
        var data = TestProduct.NewDataFolder();
        var vm = TestProduct.Start(data);
        // Blank and space-only fields here are expected to come back from DefaultProfile, except
        // the practitioner name, which stays blank; the contact comes back trimmed.
        vm.BrandName = "  ";
        vm.PractitionerName = " ";
        vm.PractitionerContact = " info@example.jp ";
        vm.AccentColorHex = "";
        vm.LogoGlyph = "";

        vm.SaveBrandingCommand.Execute(null);
        var next = TestProduct.Start(data);

        Assert.Equal("サンプル鑑定所", next.BrandName);
        Assert.Equal("", next.PractitionerName);
        Assert.Equal("info@example.jp", next.PractitionerContact);
        Assert.Equal("#7B2D43", next.AccentColorHex);
        Assert.Equal("☯", next.LogoGlyph);
    }

    [Fact]
    public async Task CreateBackup_ZipsSavedFilesAndShowsPath()
    {
        var vm = TestProduct.Start(TestProduct.NewDataFolder());
        vm.SaveBrandingCommand.Execute(null);
        vm.AskPdfLocationEachTime = false;

        await vm.CreateBackupCommand.ExecuteAsync(null);

        Assert.Equal("バックアップを作成しました。", vm.StatusMessage);
        // The second line of BackupStatusMessage is expected to be the archive path.
        var path = vm.BackupStatusMessage!.Split('\n')[1];
        using (var zip = ZipFile.OpenRead(path))
            Assert.Equal(["profile.json", "state.json"], zip.Entries.Select(e => e.FullName).Order());
        File.Delete(path);
    }

    [Fact]
    public async Task CreateBackup_WithoutDataFolder_ShowsError()
    {
        var vm = TestProduct.Start(Path.Combine(TestProduct.NewDataFolder(), "missing"));

        await vm.CreateBackupCommand.ExecuteAsync(null);

        Assert.StartsWith("バックアップでエラーが発生しました", vm.StatusMessage);
    }
}
