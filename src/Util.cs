/*
 * Static helpers that walk a GameObject hierarchy depth-first. One sets a layer on an object and,
 * optionally, on all its descendants. The other switches ragdoll physics on or off across the tree
 * and sets an Animator to the opposite state.
 */
using UnityEngine;

public class Util
{
	public static void AssingLayer(GameObject o, int _layerIdx, bool _recursive = true)
	{
		o.layer = _layerIdx;
		
		if (!_recursive) {
			return;
		}
		
		for (int i = 0; i < o.transform.childCount; ++i) {
			AssingLayer(o.transform.GetChild(i).gameObject, _layerIdx, _recursive);
		}
	}

	public static void SetRagdoll(GameObject o, Animator _aniamtor, bool _actived)
	{
		SetRagdoll(o, _actived);
		// The Animator runs only while the ragdoll is off, so the two do not both drive the bones
		// at once.
		_aniamtor.enabled = !_actived;
	}

	private static void SetRagdoll(GameObject o, bool _actived)
	{
		// Ragdoll on enables every collider in the tree and makes its rigidbodies non-kinematic;
		// off reverses both. The root object's own components are included.
		if (o.TryGetComponent(out Collider collider))
		{
            collider.enabled = _actived;
		}
        if (o.TryGetComponent(out Rigidbody rigidbody))
        {
			rigidbody.isKinematic = !_actived;
        }

        for (int i = 0; i < o.transform.childCount; ++i)
        {
            SetRagdoll(o.transform.GetChild(i).gameObject, _actived);
        }
    }
}
