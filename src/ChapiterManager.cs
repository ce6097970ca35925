/*
 * Once Party reports it is loaded, picks the current chapter from the saved enigma states and
 * invokes the UnityEvent for chapter one, two or three. The chapter starts at 1 and is raised by
 * finished enigmas whose names match nameChapiterTwo or nameChapiterThree.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ChapiterManager : MonoBehaviour
{
    [SerializeField]
    UnityEvent chapiterOneState;
    [SerializeField]
    UnityEvent chapiterTwoState;
    [SerializeField]
    UnityEvent chapiterThreeState;

    [SerializeField]
    string nameChapiterTwo;
    [SerializeField]
    string nameChapiterThree;

    void Start()
    {
        StartCoroutine(StartAfter());
    }

    IEnumerator StartAfter()
    {
        // Polls once per frame so that the save states are read only after loading is done.
        while (!Party.isLoaded){
            yield return null;
        }
        SetCurrentChapiter();
    }

    void SetCurrentChapiter()
    {
        int chapiter = 1;

        for (int i = 0; i < SaveManager.getInstance.enigmasStates.Length; i++)
        {
            if (SaveManager.getInstance.enigmasStates[i].finish)
            {
                Debug.Log("Chapiter Two : true");
            }
            else
            {
                Debug.Log("Chapiter Two : false");
            }

            if (SaveManager.getInstance.enigmasStates[i].name == nameChapiterTwo && SaveManager.getInstance.enigmasStates[i].finish)
            {
                chapiter = 2;
            }
            else if (SaveManager.getInstance.enigmasStates[i].name == nameChapiterThree && SaveManager.getInstance.enigmasStates[i].finish)
            {
                chapiter = 3;
                // Breaking here stops a later chapter-two match from lowering the result, so
                // states [two finished, three finished] or the reverse order both give chapter 3.
                break;
            }
        }

        Debug.Log("Chapiter : " + chapiter);
        Debug.Log("Chapiter Enigma Count : " + SaveManager.getInstance.enigmasStates.Length);

        switch (chapiter)
        {
            case 1:
                chapiterOneState?.Invoke();
                break;

            case 2:
                chapiterTwoState?.Invoke();
                break;

            case 3:
                chapiterThreeState?.Invoke();
                break;

        }
    }
}
