using UnityEngine;

/// <summary>
/// Object that stays active only while the player is on the level heightForActive.
/// </summary>
public class LightGroupeByPlayerHeight : MonoBehaviour
{
    [SerializeField] public int heightForActive;
    public LiftLightsManager lightsManager;


    void Update()
    {
        // After this deactivates the object, Update no longer runs on it, so it is not turned back
        // on from here.
        gameObject.SetActive(lightsManager.currentPlayerLevel == heightForActive);
    }
}
