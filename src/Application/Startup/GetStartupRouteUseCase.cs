/*
 * A missing licence wins over first run, so an unlicensed first start goes to Activation, not
 * Diagnostics.
 */
namespace FortuneKit.Application.Startup;

/// <summary>起動時ルート判定：未認証→認証、初回→診断、それ以外→ダッシュボード / Startup routing rule.</summary>
public sealed class GetStartupRouteUseCase
{
    public StartupRoute Execute(bool isFirstRun, bool hasValidLicense) =>
        !hasValidLicense ? StartupRoute.Activation
        : isFirstRun ? StartupRoute.Diagnostics
        : StartupRoute.Dashboard;
}
