/*
 * Reports activated only when a pending code and a key are both stored and the key verifies
 * against that code; the check is repeated on every call, and nothing is cached.
 */
namespace FortuneKit.Licensing;

/// <summary>保存された認証キーを毎回検証し直す / Checks the stored key again.</summary>
public sealed class GetLicenseStatusUseCase
{
    private readonly string _licensePath;

    public GetLicenseStatusUseCase(string licensePath) => _licensePath = licensePath;

    public LicenseStatusDto Execute()
    {
        var data = LicenseFileData.Load(_licensePath);
        if (data.PendingRequestCode is null || data.ActivationKey is null)
            return new(false, "未認証です。");
        return SellerLicenseKey.Fits(data.PendingRequestCode, data.ActivationKey)
            ? new(true, "認証済みです。")
            : new(false, "保存された認証キーが申請コードに合いません。");
    }
}
