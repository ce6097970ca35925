/*
 * Object the player can pick up to inspect: Setup makes its collider a trigger and records its
 * parent and local pose. A click hands it to the player's SetObjectToExamine, and ResetToOrigin
 * puts it back.
 */
using UnityEngine;

public class Examinable : Interractable
{
    private Transform originTransform;
    private Vector3 originLocalPosition;
    private Quaternion originLocalRotation;

    protected override void Setup()
    {
        base.Setup();

        GetComponent<Collider>().isTrigger = true;
        SaveOrigin();
    }
    public override Reticle.ReticleState GetReticle()
    {
        return Reticle.ReticleState.Examine;
    }
    public override void InterractionWithPlayerClick(PlayerInteractor _player)
    {
        base.InterractionWithPlayerClick(_player);
        _player.SetObjectToExamine(this);
    }

    private void SaveOrigin()
    {
        originTransform = transform.parent;
        originLocalPosition = transform.localPosition;
        originLocalRotation = transform.localRotation;
    }
    public void ResetToOrigin()
    {
        // Reparenting comes first so that the saved local values apply relative to the original
        // parent.
        transform.SetParent(originTransform);
        transform.localPosition = originLocalPosition;
        transform.localRotation = originLocalRotation;
    }
}
