/*
 * Provides factories for the rolls, slots and pieces used in puzzle tests. Each factory builds its
 * object through Make and writes its fields with Set, then runs the caller's optional callback. Ev
 * reads a UnityEvent out of a named field. Count subscribes to that event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>The pieces puzzle scenes share: rolls, slots (Location), placeables, events.</summary>
public abstract class PuzzleScene : PlayTest
{
    /// <summary>A roll of <paramref name="steps"/> steps that takes 0.1 s a step.</summary>
    protected static Roll MakeRoll(int steps, Transform parent = null, Action<Roll> more = null) => Make<Roll>("Roll", r =>
    {
        Set(r, "stepCount", steps);
        Set(r, "animationTime", 0.1f);
        Set(r, "animationCurve", AnimationCurve.Linear(0, 0, 1, 1));
        // The callback runs after the defaults are written, so a caller can override the step
        // count, timing or curve.
        more?.Invoke(r);
    }, parent);

    /// <summary>
    /// A slot is named "Slot " plus its id, and its sub id defaults to empty.
    /// </summary>
    protected static Location Slot(string id, string subId = "", Transform parent = null, Action<Location> more = null) => Make<Location>("Slot " + id, l =>
    {
        Set(l, "linkedId", id); Set(l, "linkedSubId", subId);
        more?.Invoke(l);
    }, parent);

    protected static Placeable Piece(string id, string subId = "", Action<Placeable> more = null) => Make<Placeable>("Piece " + id, p =>
    {
        Set(p, "id", id); Set(p, "subId", subId);
        more?.Invoke(p);
    });

    protected static UnityEvent Ev(object target, string field) => Get<UnityEvent>(target, field);

    protected static Func<int> Count(object target, string field)
    {
        int n = 0;
        // Both the listener and the returned function capture n, so the function reports only the
        // firings that happen after Count subscribed.
        Ev(target, field).AddListener(() => n++);
        return () => n;
    }

    protected static Renderer Lamp(string name = "Lamp") => Make<MeshRenderer>(name, r => r.material = new Material((Shader)null));
}
