using System.Security.Cryptography;
using System.Text;

namespace FortuneKit.Licensing;

/// <summary>
/// 販売者の公開鍵で認証キー（申請コードへのECDSA P-256署名・Base64）を検証する /
/// Verifies an activation key: the seller's ECDSA P-256 / SHA-256 signature of the request code, in Base64.
/// </summary>
internal static class SellerLicenseKey
{
    private const string PublicKey =
        "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEMmp3CTdV2/uPblC7sIz4tiB5ImDz4MbOZEaMinhHEYl89VeIv3TmazfnchFFIKQe5S8Pz36xTQeEafTsjKqc/g==";

    public static bool Fits(string requestCode, string key)
    {
        try
        {
            using var ecdsa = ECDsa.Create();
            ecdsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(PublicKey), out _);
            return ecdsa.VerifyData(Encoding.UTF8.GetBytes(requestCode), Convert.FromBase64String(key), HashAlgorithmName.SHA256);
        }
        catch (FormatException)
        {
            return false;
        }
    }
}
