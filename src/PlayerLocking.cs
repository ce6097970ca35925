/*
 * Keeps the cursor's lock state and visibility in step with one flag: the inspector value is
 * applied at Start, and setting locked goes through LockCursor, which stores the flag and updates
 * Cursor together.
 */
using UnityEngine;


/// <summary>
/// A component that Locks the player's cursor in game.
/// </summary>
public class PlayerLocking : MonoBehaviour
{
    [SerializeField] bool pr_locked;

    public bool locked
    {
        get { return pr_locked; }
        set { LockCursor(value); }
    }
    

    private void Start()
    {
        LockCursor(pr_locked);
    }

    void LockCursor(bool _lock)
    {
        pr_locked = _lock;
        if (_lock)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }
}
