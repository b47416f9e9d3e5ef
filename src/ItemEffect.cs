/// <summary>
/// Three item effect choices: Pulsing, Fade, or None.
/// </summary>
public enum ItemEffect{Pulsing, Fade, None};
