/*
 * The licence use cases load this record, change one field with a with-expression and save it
 * whole; a missing file loads as two nulls.
 */
using System.Text.Json;

namespace FortuneKit.Licensing;

/// <summary>ライセンスファイルの中身（申請中のコードと認証キー） / The licence file: pending request code and key.</summary>
internal sealed record LicenseFileData(string? PendingRequestCode, string? ActivationKey)
{
    public static LicenseFileData Load(string path) =>
        File.Exists(path) ? JsonSerializer.Deserialize<LicenseFileData>(File.ReadAllText(path))! : new(null, null);

    public void Save(string path) => File.WriteAllText(path, JsonSerializer.Serialize(this));
}
