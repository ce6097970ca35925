/*
 * Trigger volume that plays one of three assigned rumble profiles through a Rumbler found in the
 * scene, whenever any collider enters it. Start fills in the Rumbler and, when assets are missing,
 * chooses currentType.
 */
using UnityEngine;

public class RumbleManager : MonoBehaviour
{
    [Header("Rumble data")]
    [SerializeField] private ConstantRumbleAdjustment constantRumble;
    [SerializeField] private PulseRumbleAdjustment pulseRumble;
    [SerializeField] private LinearRumbleAdjustment linearRumble;

    [field: Header("Observable")]
    [field: Header("Current rumble type")]
    [field: SerializeField] public RumbleType currentType { get; set; }

    private Rumbler rumbler;
   

    public enum RumbleType { CONSTANT, PULSE, LINEAR }

    private void Awake()
    {
        Util.AssingLayer(gameObject, 12, true);  
    }

    private void Start()
    {
        // OnTriggerEnter relies on a Rumbler being found here.
        rumbler = FindObjectOfType<Rumbler>();

        // Later checks override earlier ones, so the last missing asset decides the type, always
        // one whose asset is set. With only pulse missing the type becomes LINEAR. If all three
        // are set, the Inspector value stays.
        if (constantRumble == null && pulseRumble == null && linearRumble == null)
        {
            // This only logs. The checks below still run, and with all three assets missing they
            // end on PULSE.
            Debug.LogError("You need to assign at least one rumble data on the RumbleManager");
        }

        if (constantRumble == null)
        {
            currentType = pulseRumble != null ? RumbleType.PULSE : RumbleType.LINEAR;
        }

        if (pulseRumble == null)
        {
            currentType = linearRumble != null ? RumbleType.LINEAR : RumbleType.CONSTANT;
        }

        if (linearRumble == null)
        {
            currentType = constantRumble != null ? RumbleType.CONSTANT : RumbleType.PULSE;
        }
    }

    private void Update()
    {
    }
   

    /// <summary>
    /// Reacts to any collider, with no tag check. The asset for currentType must be assigned, since
    /// its fields are read directly.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        switch (currentType)
        {
            case RumbleType.CONSTANT:
                rumbler.RumbleConstant(constantRumble.lowFrequency, constantRumble.highFrequency, constantRumble.totalDuration);
                break;

            case RumbleType.PULSE:
                rumbler.RumblePulse(pulseRumble.lowFrequency, pulseRumble.highFrequency, pulseRumble.pulseInterval, pulseRumble.totalDuration);
                break;

            case RumbleType.LINEAR:
                rumbler.RumbleLinear(linearRumble.lowFrequencyStart, linearRumble.lowFrequencyEnd, linearRumble.highFrequencyStart, linearRumble.highFrequencyEnd, linearRumble.totalDuration);
                break;

            default:
                break;
        }
    }
}
