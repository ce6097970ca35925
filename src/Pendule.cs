/*
 * Swings a pendulum from the shared clock time. TimeManager's current time modulo 2 gives a
 * two-second cycle: the first second lerps from -maxAngle to maxAngle along penduleCurve, and the
 * second lerps back. The angle goes on the chosen local axis, and the other two axes are kept.
 * Crossing into the back swing plays the tik, and crossing into the forward swing plays the tok.
 */
using UnityEngine;

public class Pendule : MonoBehaviour
{
    [SerializeField][Tooltip("axe de rotation du pendule")] private RotateAxis rotateAxis;
    [SerializeField][Tooltip("angle max de rotation du pendule")] private float maxAngle = 6;
    [SerializeField][Tooltip("Courbe d'animation du pendule")] private AnimationCurve penduleCurve;

    [Header("Audio")]
    [SerializeField][Tooltip("'AudioSource' du pendule")] private AudioSource penduleAudioSource;
    [SerializeField][Tooltip("Sons du Tik")] private AudioClip snd_tik = null;
    [SerializeField][Tooltip("Sons du Tok")] private AudioClip snd_tak = null;
    /// <summary>
    /// Starting true means no sound on the first frame of the forward swing. The first sound is the
    /// tik when the back swing begins.
    /// </summary>
    private bool onTik = true;

    public enum RotateAxis {X , Y , Z };

    // Start is called before the first frame update
    void Start()
    {
        if (penduleAudioSource == null) { Debug.LogError("Il manque un AudioSource sur le pendule !"); }
    }

    // Update is called once per frame
    void Update()
    {
        // Example: time 3.4 gives 1.4, the back swing, with the curve evaluated at 0.4. C# % keeps
        // the sign, so a negative time gives a negative local time, which takes the first branch.
        float penduleLocalTime = TimeManager.getInstance.getCurrentTime % 2;
        float penduleAngle = 0;

        //calcul l'angle du pendule
        if (penduleLocalTime < 1)
        {
            penduleAngle = Mathf.Lerp(-maxAngle, maxAngle, penduleCurve.Evaluate(penduleLocalTime));

            if (!onTik) { onTik = true; PlaySound(false); }
        }
        else 
        {
            penduleAngle = Mathf.Lerp(maxAngle, -maxAngle, penduleCurve.Evaluate(penduleLocalTime - 1));

            if (onTik) { onTik = false; PlaySound(true); }
        }


        // fait la rotation du pendule
        switch (rotateAxis)
        {
            case RotateAxis.X:
                transform.localRotation = Quaternion.Euler(penduleAngle, transform.localEulerAngles.y, transform.localEulerAngles.z);
                break;
            case RotateAxis.Y:
                transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, penduleAngle, transform.localEulerAngles.z);
                break;
            case RotateAxis.Z:
                transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, penduleAngle);
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// PlayOneShot lets a clip overlap the previous one. Abs keeps the pitch positive when the time
    /// scale is negative.
    /// </summary>
    private void PlaySound(bool _playTik)
    {
        //change la vitesse de lecture de l'audio en fonction du timer scale
        penduleAudioSource.pitch = Mathf.Abs(TimeManager.getInstance.currentTimeScale);

        if (_playTik)
            penduleAudioSource.PlayOneShot(snd_tik);
        else
            penduleAudioSource.PlayOneShot(snd_tak);
    }
}
