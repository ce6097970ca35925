using UnityEngine;

/// <summary>Rooms, scares, effects: the player as those scripts find it, a drawn renderer.</summary>
public abstract class HauntScene : PlayTest
{
    protected static AnimationCurve Line => AnimationCurve.Linear(0, 0, 1, 1);

    // Several serialized fields at once.
    protected static void Set(object target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields) Set(target, field, value);
    }

    // Wires a serialized UnityEvent.
    protected static void On(object target, string unityEvent, UnityEngine.Events.UnityAction call) => Get<UnityEngine.Events.UnityEvent>(target, unityEvent).AddListener(call);

    // The player (motor off: input is not under test) at `at`, facing +z, with its camera child.
    protected static PlayerMotor Player(Vector3 at, System.Action<GameObject> onCamera = null)
    {
        var cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        onCamera?.Invoke(cam);
        var p = Make<PlayerMotor>("Player", m => { m.enabled = false; Set(m, "cameras", cam); });
        cam.transform.SetParent(p.transform, false);
        p.transform.position = at;
        return p;
    }

    protected static bool Shown(Component c) => c.gameObject.activeSelf;

    // A renderer with its own material on `go`.
    protected static Renderer Drawn(GameObject go)
    {
        var r = go.AddComponent<MeshRenderer>();
        r.material = new Material((Shader)null);
        return r;
    }
}
