/*
 * Loads and saves the practitioner branding profile as one whole record.
 */
namespace FortuneKit.Application.Operations;

/// <summary>鑑定士プロフィールの保管 / Practitioner profile store.</summary>
public interface IPractitionerProfileStore
{
    PractitionerProfile Load();
    void Save(PractitionerProfile profile);
}
