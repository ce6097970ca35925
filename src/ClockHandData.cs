/*
 * ScriptableObject asset, created from the Clock/ClockHandDatas menu, holding one clock hand's
 * settings: ticks per dial turn, time modulo, needle curve and rotation axis. The axis uses the
 * rotateAxis enum declared inside ClockHand.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ClockHandDatas" , menuName = "Clock/ClockHandDatas")]
public class ClockHandData : ScriptableObject
{
    [SerializeField][Tooltip("Nombre de ticks pour faire un tour complet du cadran ( 60 ou 12 )")] private float tickPerTurn = 60;
    [SerializeField][Tooltip("Modulo du temps (60 pour les minutes , 720 pour les heures)")] private float timeModulo = 60;
    [SerializeField][Tooltip("Courbe d'animation de de la rotation du Niddle")] private AnimationCurve niddleCurve;
    [SerializeField][Tooltip("Axe de rotation du Niddle")] private ClockHand.rotateAxis rotateOnXaxis;

    /// <summary>
    /// Getter-only properties, so scripts reading the asset cannot change its values.
    /// </summary>
    public float get_tickPerTurn { get { return tickPerTurn; }}
    public float get_timeModulo { get { return timeModulo; }}
    public AnimationCurve get_niddleCurve { get { return niddleCurve; }}
    public ClockHand.rotateAxis get_rotateOnXaxis { get { return rotateOnXaxis; }}
}
