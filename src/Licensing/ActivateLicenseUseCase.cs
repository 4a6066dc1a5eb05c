/*
 * Verifies a typed key against the pending request code in the licence file and writes the key
 * only when it fits, so a failure leaves the file as it was. Without a pending code, no
 * verification is attempted.
 */
namespace FortuneKit.Licensing;

/// <summary>入力された認証キーを申請中のコードで検証し、合えば保存する / Checks a typed key against the pending request.</summary>
public sealed class ActivateLicenseUseCase
{
    private readonly string _licensePath;

    public ActivateLicenseUseCase(string licensePath) => _licensePath = licensePath;

    public LicenseStatusDto Execute(string key)
    {
        var data = LicenseFileData.Load(_licensePath);
        if (data.PendingRequestCode is null)
            return new(false, "申請コードがまだありません。先に申請コードを作成し、販売者へ送付してください。");
        if (!SellerLicenseKey.Fits(data.PendingRequestCode, key))
            return new(false, "認証キーがこのPCの申請コードに合いません。");
        (data with { ActivationKey = key }).Save(_licensePath);
        return new(true, "認証済みです。");
    }
}
