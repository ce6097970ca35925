/*
 * Acts as the last checkpoint, and it always destroys the arriving bowl. The first arrival plays
 * the success sound, marks the point finished, raises onBawlPlaced with idx and calls MarkFinish
 * on the save link, then returns false. Every later arrival only raises onBawlToComeBack and
 * returns true.
 */
using UnityEngine;

public class BowlEndPoint : BowlCheckPoint
{
    public delegate void OnBawlPlaced(int _idx);
    public OnBawlPlaced onBawlToComeBack;
    public OnBawlPlaced onBawlPlaced;

    [SerializeField]
    private int idx;

    [SerializeField]
    private AudioSource succesAudioSource;
    private EnigmaSaveLink saveLink;


    public bool isFinished { get; private set; }

    private void Awake()
    {
        isFinished = false;
        saveLink = GetComponent<EnigmaSaveLink>();
    }

    public override bool GetNextCheckPoint(ref BowlCheckPoint _currentCheckPoint, Bowl _bowl)
    {
        Destroy(_bowl.gameObject);

        if (isFinished)
        {
            onBawlToComeBack?.Invoke(idx);
            return true;
        }

        succesAudioSource.Play();
        isFinished = true;

        onBawlPlaced?.Invoke(idx);

        // saveLink is fetched in Awake from this same object, so an EnigmaSaveLink must sit beside
        // this component.
        saveLink.MarkFinish();

        return false;
    }
}
