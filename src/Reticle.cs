/*
 * Swaps the crosshair sprite on a UI Image by interaction state. It hides the crosshair by making
 * the image fully transparent rather than disabling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reticle : MonoBehaviour
{
    public enum ReticleState
    {
        Default,Interact,Examine,Take,Touch,None
    }

    [SerializeField]
    private Image reticleImage;
    [SerializeField]
    private Sprite defaultReticleSprite;
    [SerializeField]
    private Sprite interactReticleSprite;
    [SerializeField]
    private Sprite examineReticleSprite;
    [SerializeField]
    private Sprite takeReticleSprite;
    [SerializeField]
    private Sprite touchReticleSprite;
    [SerializeField]
    private Sprite emptySprite;

    /// <summary>
    /// Starts true, so states apply before ActiveReticle is ever called.
    /// </summary>
    private bool reticleActived = true;
    public ReticleState setReticleState
    {
        set
        {
            // State changes while hidden are dropped, so after reactivation the sprite is whatever
            // was set before hiding.
            if (!reticleActived)
                return;

            // None has no case and leaves the current sprite.
            switch (value)
            {
                case ReticleState.Default:
                    reticleImage.sprite = defaultReticleSprite;
                    break;
                case ReticleState.Interact:
                    reticleImage.sprite = interactReticleSprite;
                    break;
                case ReticleState.Examine:
                    reticleImage.sprite = examineReticleSprite;
                    break;
                case ReticleState.Take:
                    reticleImage.sprite = takeReticleSprite;
                    break;
                case ReticleState.Touch:
                    reticleImage.sprite = touchReticleSprite;
                    break;
            
            }
        }
    }

    public void ActiveReticle(bool _active)
    {
        reticleActived = _active;

        if(!_active)
        {
            // Only the color changes; the sprite is kept, and white later shows it untinted.
            reticleImage.color = Color.clear;
            return;
        }

        reticleImage.color = Color.white;
    }
}
