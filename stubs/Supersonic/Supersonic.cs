// Stand-in for the Supersonic (ironSource) ads SDK: its integration check, which reports the ad
// networks integrated here, none.
using UnityEngine;

public class Supersonic
{
    public static Supersonic Agent { get; } = new Supersonic();

    public void validateIntegration() => Debug.Log("Supersonic: no ad network integrated");
}
