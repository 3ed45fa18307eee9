/// <summary>
/// Keeps one float and two flags as static properties that every scene shares.
/// </summary>
public static class SetEffectVolumeVariables
{
    public static float currentVolume { get; set; }
    public static bool endRace { get; set; }
    public static bool VolumeChanged { get; set; }
}
