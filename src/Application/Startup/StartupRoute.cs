namespace FortuneKit.Application.Startup;

/// <summary>起動時に開く画面 / The screen opened at start.</summary>
public enum StartupRoute
{
    Activation,
    Diagnostics,
    Dashboard,
}
