/*
 * Tracks which VideoK7 sits in the magnetoscope's Location and notifies subscribers when one is
 * inserted or expelled. The location is locked in Awake and unlocked by ActiveMagnetoscope.
 */
using UnityEngine;

public class Magnetoscope : MonoBehaviour
{
    [SerializeField]
    Location loc;

    VideoK7 currentK7;

    public VideoK7 getCurrentK7 { get => currentK7; }

    public delegate void OnK7Expulsed();
    public OnK7Expulsed onK7Expulsed;
    public OnK7Expulsed onK7Insered;

    void Awake()
    {
        loc.isInterractable = false;
    }

    public void ActiveMagnetoscope()
    {
        Debug.Log("K7 Magneto ACTIVED");
        loc.isInterractable = true;
    }

    public void TakeK7()
    {
        VideoK7 video;
        // A placed object without a VideoK7 leaves currentK7 unchanged and raises no event.
        if (loc.currentPlaceableLinked != null && loc.currentPlaceableLinked.TryGetComponent<VideoK7>(out video))
        {
            currentK7 = video;
            if (onK7Insered != null)
            {
                onK7Insered();
            }
        }
    }

    public void ExpulseK7()
    {
        // The K7 is cleared before the event fires, so handlers see no current K7.
        currentK7 = null;

        if (onK7Expulsed != null)
        {
            onK7Expulsed();
        }
    }
}
