/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class FollowTargetView : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
