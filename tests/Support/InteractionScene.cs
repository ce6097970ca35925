using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.UI;

/// <summary>
/// The player as a scene holds it (PlayerInteractor, PlayerLocking, PlayerMotor and what it
/// requires, its camera 1.6 m up looking along +z) and the reticle, whose sprites are named after
/// their states.
/// </summary>
public abstract class InteractionScene : PlayTest
{
    protected PlayerInteractor player;
    protected Image reticleImage;

    protected static ButtonControl E => Keyboard.current.eKey;

    /// <summary>A press for one frame, then a release for one frame.</summary>
    protected static void Press(ButtonControl button) { button.Press(); Frames(1); button.Release(); Frames(1); }

    protected void MakePlayer()
    {
        player = Make<PlayerInteractor>("Player", p =>
        {
            var cam = new GameObject("Cameras");
            cam.transform.SetParent(p.transform, false);
            cam.transform.localPosition = new Vector3(0, 1.6f, 0);
            Set(p.gameObject.AddComponent<PlayerLocking>(), "pr_locked", true);
            Set(p.gameObject.AddComponent<PlayerMotor>(), "cameras", cam);
        });
        Make<Reticle>("Reticle", r =>
        {
            reticleImage = r.gameObject.AddComponent<Image>();
            Set(r, "reticleImage", reticleImage);
            foreach (string s in new[] { "default", "interact", "examine", "take" })
                Set(r, s + "ReticleSprite", new Sprite { name = s });
        });
    }

    /// <summary>A thing at <paramref name="z"/> metres before the camera, its collider (Interractable requires one) a 0.5 m sphere.</summary>
    protected static T At<T>(string name, float z, System.Action<T> setup = null) where T : Component
    {
        return Make<T>(name, t =>
        {
            t.transform.position = new Vector3(0, 1.6f, z);
            if (t.GetComponent<Collider>() == null) t.gameObject.AddComponent<SphereCollider>();
            setup?.Invoke(t);
        });
    }
}
