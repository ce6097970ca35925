using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The player as a scene holds it (PlayerMotor and what it requires, Rumbler, PlayerLocking,
/// PlayerInteractor, a collider, tag Player; its camera 1.6 m up with PlayerCameraZoom, and what
/// <c>onCamera</c> puts under it) on a ground of layer 6, the motor's groundMask, whose collider
/// has the given surface material.
/// </summary>
public abstract class PlayerScene : PlayTest
{
    protected PlayerMotor motor;
    protected Camera cam;
    protected static Keyboard keys => Keyboard.current;
    protected float Yaw => motor.transform.eulerAngles.y;
    protected float Pitch => cam.transform.localEulerAngles.x > 180f ? cam.transform.localEulerAngles.x - 360f : cam.transform.localEulerAngles.x;

    protected void MakePlayer(PhysicMaterial ground = null, System.Action<Transform> onCamera = null)
    {
        Make<SphereCollider>("Ground", g =>
        {
            g.radius = 50f;
            g.transform.position = new Vector3(0, -50f, 0);
            g.gameObject.layer = 6;
            g.sharedMaterial = ground;
        });
        var go = new GameObject("Player") { tag = "Player" };
        go.SetActive(false);
        cam = Make<PlayerCameraZoom>("Camera", z => z.transform.localPosition = new Vector3(0, 1.6f, 0), go.transform).GetComponent<Camera>();
        onCamera?.Invoke(cam.transform);
        foreach (var t in new[] { typeof(BoxCollider), typeof(AudioSource), typeof(Rumbler), typeof(PlayerLocking), typeof(PlayerMotor), typeof(PlayerInteractor) })
            go.AddComponent(t);
        motor = go.GetComponent<PlayerMotor>();
        Set(motor, "cameras", cam.gameObject);
        Set(motor, "groundMask", (LayerMask)(1 << 6));
        Set(go.GetComponent<PlayerLocking>(), "pr_locked", true);
        go.SetActive(true);
    }

    /// <summary>Mouse moved by <paramref name="delta"/> for <paramref name="frames"/> frames, then still.</summary>
    protected static void Look(Vector2 delta, int frames = 1)
    {
        Mouse.current.delta.Set(delta);
        Frames(frames);
        Mouse.current.delta.Set(Vector2.zero);
    }
}
