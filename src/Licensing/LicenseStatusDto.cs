namespace FortuneKit.Licensing;

/// <summary>ライセンスの状態と説明 / Licence status and its detail.</summary>
public sealed record LicenseStatusDto(bool IsActivated, string Detail);
