/// <summary>
/// One decoy pattern of a LiftDifficulty: how many of the nine lift lights turn white, and for how
/// many seconds the pattern shows before the next one.
/// </summary>
[System.Serializable]
public class Mentis
{
    public int lightsCount;
    public float lightsTime;
}
