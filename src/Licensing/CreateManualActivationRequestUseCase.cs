/*
 * Derives a request code from the product code and machine string, then stores it as the pending
 * code while keeping any stored key.
 */
using System.Security.Cryptography;
using System.Text;

namespace FortuneKit.Licensing;

/// <summary>製品とPCから申請コードを作り、申請中として保存する / Makes the offline request code and keeps it as pending.</summary>
public sealed class CreateManualActivationRequestUseCase
{
    private readonly string _licensePath;

    public CreateManualActivationRequestUseCase(string licensePath) => _licensePath = licensePath;

    /// <summary>例: PRO-LICENSE-1A2B-3C4D-5E6F-7A8B-9C0D</summary>
    public ManualActivationRequestDto Execute(string productCode, string machine)
    {
        // The same inputs always give the same hash; the first 20 hex characters become five
        // groups of four after the product code.
        var hex = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(productCode + "\n" + machine)));
        var code = productCode + "-" + string.Join("-", hex[..20].Chunk(4).Select(c => new string(c)));
        (LicenseFileData.Load(_licensePath) with { PendingRequestCode = code }).Save(_licensePath);
        return new ManualActivationRequestDto(code);
    }
}
