/*
 * These tests cover licence activation, both through the sample product and through the licence
 * use cases directly. They check that bad keys keep the product locked on the Activation screen
 * and that request codes are deterministic.
 */
using FortuneKit.Application.Startup;
using FortuneKit.Licensing;

namespace FortuneKit.Tests;

public class LicensingTests
{
    /// <summary>
    /// Valid Base64, so unlike "not a key!" it gets past decoding into signature verification,
    /// where the test expects it to fail.
    /// </summary>
    private static readonly string WrongKey = Convert.ToBase64String(new byte[64]);

    [Theory]
    [InlineData(false, "申請コードがまだありません")]
    [InlineData(true, "合いません")]
    public void BadKeys_LeaveTrialWithDetail(bool requestFirst, string detail)
    {
        var data = TestProduct.NewDataFolder();
        var vm = TestProduct.Start(data);
        // Without a request, the no-pending-code message is expected; with one, the mismatch
        // message.
        if (requestFirst) vm.CreateManualActivationRequestCommand.Execute(null);

        foreach (var key in new[] { WrongKey, "not a key!" })
        {
            vm.ActivationKeyInput = key;
            vm.ActivateLicenseCommand.Execute(null);

            Assert.Equal("体験版（未認証）", vm.LicenseState);
            Assert.True(vm.IsLocked);
            Assert.Equal("Activation", vm.CurrentScreen);
            Assert.StartsWith("認証できませんでした：", vm.StatusMessage);
            Assert.Contains(detail, vm.StatusMessage);
        }
        // A fresh start over the same folder is still locked, because failed keys are never saved.
        Assert.True(TestProduct.Start(data).IsLocked);
    }

    [Fact]
    public void EmptyKey_AsksForKey()
    {
        var vm = TestProduct.Start(TestProduct.NewDataFolder());
        vm.ActivationKeyInput = "  ";

        vm.ActivateLicenseCommand.Execute(null);

        Assert.Equal("認証キーを入力してください。", vm.StatusMessage);
    }

    [Fact]
    public void StoredKeyThatDoesNotFit_IsNotActivatedAtStart()
    {
        var data = TestProduct.NewDataFolder();
        var code = new CreateManualActivationRequestUseCase(Path.Combine(data, "license.json")).Execute("PRO-LICENSE", "PC01|user1").RequestCode;
        // Writes the file by hand, bypassing ActivateLicenseUseCase, so only the check at start
        // can reject the stored key.
        File.WriteAllText(Path.Combine(data, "license.json"), $$"""{"PendingRequestCode":"{{code}}","ActivationKey":"{{WrongKey}}"}""");

        Assert.True(TestProduct.Start(data).IsLocked);
    }

    [Fact]
    public void StartWork_WhileLocked_IsTurnedAwayWithoutMarkingFirstRun()
    {
        var data = TestProduct.NewDataFolder();
        var vm = TestProduct.Start(data);
        Assert.Equal("Activation", vm.CurrentScreen);

        vm.StartWorkCommand.Execute(null);

        Assert.Equal("Activation", vm.CurrentScreen);
        Assert.Equal("ご利用にはライセンス認証が必要です。", vm.StatusMessage);
        // A new store reads state.json afresh, which shows the first-run flag was never written.
        Assert.False(new JsonAppStateStore(Path.Combine(data, "state.json")).IsFirstRunCompleted());
    }

    [Fact]
    public void RequestCode_FollowsMachineAndProduct()
    {
        var request = new CreateManualActivationRequestUseCase(Path.Combine(TestProduct.NewDataFolder(), "license.json"));
        var code = request.Execute("PRO-LICENSE", "PC01|user1").RequestCode;

        // Each Execute overwrites the pending code, but the same inputs give the same code;
        // changing the machine or the product changes it.
        Assert.Equal(code, request.Execute("PRO-LICENSE", "PC01|user1").RequestCode);
        Assert.NotEqual(code, request.Execute("PRO-LICENSE", "PC02|user1").RequestCode);
        Assert.NotEqual(code, request.Execute("OTHER", "PC01|user1").RequestCode);
    }
}
