namespace FortuneKit.Licensing;

/// <summary>販売者へ送る申請コード / The request code sent to the seller.</summary>
public sealed record ManualActivationRequestDto(string RequestCode);
