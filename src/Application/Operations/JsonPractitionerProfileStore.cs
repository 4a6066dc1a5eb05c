/*
 * Keeps the profile as one JSON file: Save rewrites it whole, and Load reads the file again on
 * every call, so no copy is cached.
 */
using System.Text.Json;

namespace FortuneKit.Application.Operations;

/// <summary>鑑定士プロフィールをJSONファイルに保管する / File-backed practitioner profile store.</summary>
public sealed class JsonPractitionerProfileStore : IPractitionerProfileStore
{
    /// <summary>
    /// The path is fixed at construction; its folder must already exist for Save to write.
    /// </summary>
    private readonly string _path;

    public JsonPractitionerProfileStore(string path) => _path = path;

    /// <summary>未保存なら全項目空 / Every field empty when none is saved.</summary>
    public PractitionerProfile Load() =>
        File.Exists(_path)
            ? JsonSerializer.Deserialize<PractitionerProfile>(File.ReadAllText(_path))!
            : new PractitionerProfile("", "", "", "", "", "");

    public void Save(PractitionerProfile profile) => File.WriteAllText(_path, JsonSerializer.Serialize(profile));
}
