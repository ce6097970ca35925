/*
 * Plays one randomised sound through AudioRandomiser at a position local to its parent, then
 * destroys itself after four seconds.
 */
using UnityEngine;

[RequireComponent(typeof(AudioRandomiser))]
public class SpawningSound : MonoBehaviour
{
    public void Play(SoundData _sd, Vector3 _position, float _volume)
    {
        transform.localPosition = _position;
        GetComponent<AudioRandomiser>().PlayOnShotRandomise(_sd, _volume);
        Destroy(gameObject, 4);
    }
}
