namespace FortuneKit.Application.Operations;

/// <summary>鑑定士プロフィール（PDFのブランディング） / Practitioner branding.</summary>
public sealed record PractitionerProfile(
    string Brand, string PractitionerName, string Contact, string AccentColorHex, string LogoGlyph, string Disclaimer);
