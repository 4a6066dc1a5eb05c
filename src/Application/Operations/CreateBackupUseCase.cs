/*
 * Zips the data folder into a new archive under the given root, creating the root if needed; a
 * missing data folder throws DirectoryNotFoundException instead.
 */
using System.IO.Compression;

namespace FortuneKit.Application.Operations;

/// <summary>データフォルダを日時付きのzipに固める / Zips the product's data folder, named by date and time.</summary>
public sealed class CreateBackupUseCase
{
    private readonly string _dataFolder;

    public CreateBackupUseCase(string dataFolder) => _dataFolder = dataFolder;

    public async Task<BackupResultDto> ExecuteAsync(string root)
    {
        if (!Directory.Exists(_dataFolder))
            throw new DirectoryNotFoundException("データフォルダが見つかりません: " + _dataFolder);
        Directory.CreateDirectory(root);
        // The name has one-second resolution: backup_ followed by local date and time in
        // yyyyMMdd_HHmmss form.
        var outputPath = Path.Combine(root, $"backup_{DateTime.Now:yyyyMMdd_HHmmss}.zip");
        await ZipFile.CreateFromDirectoryAsync(_dataFolder, outputPath);
        return new BackupResultDto("バックアップを作成しました。", outputPath);
    }
}
