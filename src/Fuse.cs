/*
 * Holds a Start method and an ElectricityBack method whose bodies are both empty.
 */
using UnityEngine;

public class Fuse : MonoBehaviour
{
    void Start()
    {
        
    }

    void ElectricityBack()
    {

    }
}
