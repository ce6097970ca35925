using UnityEngine;

/// <summary>
/// Group whose children stay active only while the player is on the level heightForActive.
/// </summary>
public class LightGroupeByPlayerHeight : MonoBehaviour
{
    [SerializeField] public int heightForActive;
    public LiftLightsManager lightsManager;


    void Update()
    {
        // The children are switched, not this object, so Update keeps running to turn them back on.
        foreach (Transform child in transform)
            child.gameObject.SetActive(lightsManager.currentPlayerLevel == heightForActive);
    }
}
