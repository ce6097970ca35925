/*
 * Order puzzle that keeps a sliding window of the last values entered, as many as the solution
 * has. It invokes onFindSolution whenever the window equals the solution element by element. Start
 * runs Init for checks, then Setup to build the window, and subclasses override both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InteractionOrderEnigma : MonoBehaviour
{
    protected List<int> lastEnteredValues;

    [SerializeField]
    protected UnityEvent onFindSolution;
    [SerializeField]
    protected int[] solution;

    private void Start()
    {
        Init();
        Setup();
    }

    protected virtual void Init()
    {
        if (onFindSolution == null) Debug.LogWarning("Aucun event de solution n'est présent !?");
        if (solution.Length < 2) Debug.LogWarning("La solution est cpomposé de moins de 2 valueurs !?");
        if (solution.Length == 0)
        {
            Debug.LogError("Il n'y a aucune solution !");
            enabled = false;
        }
    }
    protected virtual void Setup()
    {
        // The window starts as zeros, so a solution such as {0, 3} is met after a single
        // AddValue(3).
        lastEnteredValues = new List<int>();
        for (int i = 0; i < solution.Length; i++)
            lastEnteredValues.Add(0);
    }

    protected bool CheckSolution()
    {
        for(int i = 0; i < solution.Length; i++)
        {
            if (solution[i] != lastEnteredValues[i])
                return false;
        }
        return true;
    }


    public virtual void AddValue(int _value)
    {
        // The oldest value drops out before the new one is appended. For example, with solution
        // {2,1,3}, adding 2, 1 and 3 turns [0,0,0] into [2,1,3] and fires the event.
        lastEnteredValues.RemoveAt(0);
        lastEnteredValues.Add(_value);

        if(CheckSolution())
        {
            if (onFindSolution != null)
                onFindSolution.Invoke();
        }
    }
}
