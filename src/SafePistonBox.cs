/*
 * Checks a sequence of values entered through pistons against a stored order. The order comes from
 * the serialized solution and is shuffled once in Start when generateRandomSolution is set. Each
 * AddValue re-checks the whole entered prefix. A mismatch drops every piston back, clears the
 * entries and fires onFailEvent; a full-length match fires onSuccesEvent once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SafePistonBox : MonoBehaviour
{
    [SerializeField]
    private Simple2PointsAnimation[] pistons;

    [SerializeField]
    private UnityEvent onSuccesEvent;

    [SerializeField]
    private UnityEvent onFailEvent;

    [SerializeField]
    private int[] solution;

    [SerializeField]
    private bool generateRandomSolution;

    /// <summary>
    /// When true, entry must start at theSolution[0]. When false, any rotation of theSolution is
    /// accepted, starting wherever the first entered value sits.
    /// </summary>
    [SerializeField]
    private bool needToFindFirst;

    private List<int> lastEnteredValues;

    bool isFinish;

    List<int> theSolution;

    void Start()
    {
        lastEnteredValues = new List<int>();

        if (generateRandomSolution)
        {
            GenerateRandomSolution();
        }
        else
        {
            theSolution = new List<int>(solution);
        }
    }

    public void AddValue(int _value)
    {
        lastEnteredValues.Add(_value);
        VerifySolution();
    }

    /// <summary>
    /// Picks and removes a random remaining value until none are left, giving a random permutation
    /// of solution that uses each entry once.
    /// </summary>
    private void GenerateRandomSolution()
    {
        List<int> remainingValues = new List<int>(solution);
        theSolution = new List<int>();

        while (remainingValues.Count > 0)
        {
            int randomIndex = Random.Range(0, remainingValues.Count);
            theSolution.Add(remainingValues[randomIndex]);
            remainingValues.RemoveAt(randomIndex);
        }
    }

    /// <summary>
    /// Locks the pistons in their one state and disables interaction; isFinish then makes
    /// VerifySolution ignore further entries.
    /// </summary>
    public void SetToFinishState()
    {
        isFinish = true;
        for (int i = 0; i < pistons.Length; i++)
        {
            pistons[i].GetComponent<Interractable>().isInterractable = false;
            pistons[i].GoToOneState();
        }
    }

    public void VerifySolution()
    {
        // A single entry is never judged. Checking starts at the second value, so a wrong first
        // value is only reported then.
        if (lastEnteredValues.Count < 2)
        {
            return;
        }

        if (isFinish)
        {
            return;
        }

        List<int> lastSolution;

        if (needToFindFirst)
        {
            lastSolution = theSolution;
        }
        else
        {
            lastSolution = GetReorgasizedList(lastEnteredValues[0]);
        }

        for (int i = 0; i < lastEnteredValues.Count; i++)
        {
            if (lastEnteredValues[i] != lastSolution[i])
            {
                for (int j = 0; j < pistons.Length; j++)
                {
                    pistons[j].GoToZeroState();
                }

                lastEnteredValues.Clear();
                onFailEvent?.Invoke();
                return;
            }
        }

        // Success needs as many correct entries as the solution holds.
        if (lastEnteredValues.Count < theSolution.Count)
        {
            return;
        }

        isFinish = true;
        onSuccesEvent?.Invoke();
    }

    /// <summary>
    /// Builds the rotation of theSolution that starts at _first: with theSolution [4, 7, 2] and
    /// _first 7, it returns [7, 2, 4].
    /// </summary>
    private List<int> GetReorgasizedList(int _first)
    {
        List<int> reorganizedList = new List<int>();
        for (int i = 0; i < theSolution.Count; i++)
        {
            if (theSolution[i] == _first)
            {
                for (int j = 0; j < theSolution.Count; j++)
                {
                    reorganizedList.Add(theSolution[WhileInt(i + j, theSolution.Count)]);
                }
            }
        }


        return reorganizedList;
    }

    /// <summary>
    /// Wraps an index into 0 to _max - 1 by repeated subtraction; for example, 4 with _max 3 gives
    /// 1. Callers here pass i + j, which stays below twice _max.
    /// </summary>
    private int WhileInt(int _value, int _max)
    {
        int newValue = _value;

        while (newValue >= _max)
        {
            newValue -= _max;
        }

        return newValue;
    }
}
