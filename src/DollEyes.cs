/*
 * Drives a doll's eye renderers and lights as a three-state indicator: unlit black, white for a
 * correct value, and red for a correct position. Awake sets every eye material and light to the
 * unlit look. After that, SetState, or SetColor with a numeric code, recolours every material on
 * every renderer and switches the lights with it, so one call updates all the eyes.
 */
using UnityEngine;

public class DollEyes : MonoBehaviour
{
    [SerializeField]
    private Renderer[] eyesRenderer;

    [SerializeField]
    private Light[] eyesLights;

    /// <summary>
    /// ColorUsage(true, true) lets the inspector store alpha and HDR intensities above 1, which the
    /// emissive colours need in order to glow; the base and light colours below are plain colours.
    /// </summary>
    [SerializeField, ColorUsage(true, true)]
    private Color whiteEmissive;

    [SerializeField, ColorUsage(true, true)]
    private Color redEmissive;

    [SerializeField, ColorUsage(true, true)]
    private Color blackEmissive;

    [SerializeField]
    private Color whiteBase;

    [SerializeField]
    private Color redBase;

    [SerializeField]
    private Color blackBase;

    [SerializeField]
    private Color whiteLight;

    [SerializeField]
    private Color redLight;

    private DecodeState currentState;

    public enum DecodeState
    {
        CorrectValue,
        CorrectPositon,
        nothing
    }

    /// <summary>
    /// Starts in the unlit state without going through SetState. The emission keyword is enabled
    /// once here so that the shader honours later _EmissionColor writes in SetState.
    /// </summary>
    private void Awake()
    {
        for (int j = 0; j < eyesRenderer.Length; j++)
        {
            for (int i = 0; i < eyesRenderer[j].materials.Length; i++)
            {
                eyesRenderer[j].materials[i].EnableKeyword("_EMISSION");
                eyesRenderer[j].materials[i].SetColor("_EmissionColor", blackEmissive);
                eyesRenderer[j].materials[i].SetColor("_BaseColor", blackBase);
            }
        }

        for (int i = 0; i < eyesLights.Length; i++)
        {
            eyesLights[i].enabled = false;
        }
    }

    /// <summary>
    /// Maps an integer code to a state: 0 is unlit, 1 is correct value (white), 2 is correct
    /// position (red). Any other number leaves the eyes unchanged.
    /// </summary>
    public void SetColor(int _color)
    {
        switch (_color)
        {
            case 0:
                SetState(DecodeState.nothing);
                break;
            case 1:
                SetState(DecodeState.CorrectValue);
                break;
            case 2:
                SetState(DecodeState.CorrectPositon);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Recolours every material slot of every renderer, then every light. Enum values outside the
    /// three cases fall through to the default branches and change nothing.
    /// </summary>
    public void SetState(DecodeState _state)
    {
        currentState = _state;

        for (int j = 0; j < eyesRenderer.Length; j++)
        {
            switch (_state)
            {
                case DecodeState.CorrectPositon:
                    for (int i = 0; i < eyesRenderer[j].materials.Length; i++)
                    {
                        eyesRenderer[j].materials[i].SetColor("_EmissionColor", redEmissive);
                        eyesRenderer[j].materials[i].SetColor("_BaseColor", redBase);
                    }
                    break;
                case DecodeState.CorrectValue:
                    for (int i = 0; i < eyesRenderer[j].materials.Length; i++)
                    {
                        eyesRenderer[j].materials[i].SetColor("_EmissionColor", whiteEmissive);
                        eyesRenderer[j].materials[i].SetColor("_BaseColor", whiteBase);
                    }
                    break;
                case DecodeState.nothing:
                    for (int i = 0; i < eyesRenderer[j].materials.Length; i++)
                    {
                        eyesRenderer[j].materials[i].SetColor("_EmissionColor", blackEmissive);
                        eyesRenderer[j].materials[i].SetColor("_BaseColor", blackBase);
                    }
                    break;
                default:
                    break;
            }
        }

        // Lights shine only in the two lit states. The unlit state disables them rather than
        // colouring them black, so their colour stays until the next lit state overwrites it.
        for (int i = 0; i < eyesLights.Length; i++)
        {
            switch (_state)
            {
                case DecodeState.CorrectPositon:
                    eyesLights[i].enabled = true;
                    eyesLights[i].color = redLight;
                    break;
                case DecodeState.CorrectValue:
                    eyesLights[i].enabled = true;
                    eyesLights[i].color = whiteLight;
                    break;
                case DecodeState.nothing:
                    eyesLights[i].enabled = false;
                    break;
                default:
                    break;
            }
        }
    }
}
