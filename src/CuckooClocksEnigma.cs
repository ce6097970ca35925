/*
 * Compares the positions of a row of Roll components with a digit solution and raises
 * onSuccessEvent on a match. A roll at position p reads as digit 0 when p is 0 and as 10 - p
 * otherwise, so position 3 reads as 7. SetToFinish applies the inverse mapping to put every roll
 * on its solution digit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CuckooClocksEnigma : MonoBehaviour
{
    [SerializeField] private int[] solution;
    [SerializeField] private Roll[] rolls;

    [SerializeField] private UnityEvent onSuccessEvent;


    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetToFinish()
    {
        for (int i = 0; i < rolls.Length; i++)
        {
            if (solution[i] == 0)
            {
                rolls[i].SetToPosition(0);
            }
            else
            {
                // Inverse of CheckCode's reading: digit 7 gives position 3, and digit 0 stays at
                // position 0.
                rolls[i].SetToPosition(10 - solution[i]);
            }
        }
    }

    public void CheckCode()
    {
        List<int> enteredCode = new List<int>();

        // enteredCode gets one entry per roll; if solution is longer than rolls, enteredCode[i] throws.
        for (int i = 0; i < rolls.Length; i++)
        {
            if (rolls[i].currentPosition == 0)
            {
                enteredCode.Add(0);
            }
            else
            {
                enteredCode.Add(10 - rolls[i].currentPosition);
            }
        }

        // Returns at the first mismatch without raising the event, so every solution digit must
        // match.
        for (int i = 0; i < solution.Length; i++)
        {
            if (solution[i] != enteredCode[i])
            {
                return;
            }
        }

        onSuccessEvent?.Invoke();
    }
}
