/*
 * Forwards achievement unlocks and stat updates by string id to the GameManager singleton, adding
 * no logic.
 */
using UnityEngine;

public class SteamAchievement : MonoBehaviour
{
    public void UnlockAchievement(string _id)
    {
        GameManager.getInstance.UnlockAchievement(_id);
    }

    public void SetSteamStats(string _id, int _stat)
    {
        GameManager.getInstance.SetSteamStats(_id, _stat);
    }
}
