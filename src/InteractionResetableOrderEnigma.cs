/*
 * Collects values until it holds as many as the solution. It then either invokes onFindSolution,
 * or invokes onResetSolution and starts over empty.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractionResetableOrderEnigma : InteractionOrderEnigma
{
    [SerializeField]
    private UnityEvent onResetSolution;

    protected override void Init()
    {
        base.Init();
        if (onResetSolution == null) Debug.LogWarning("Aucun event de reset n'est présent !?");
    }

    protected override void Setup()
    {
        lastEnteredValues = new System.Collections.Generic.List<int>();
    }


    public override void AddValue(int _value)
    {
        lastEnteredValues.Add(_value);
        // For example, with solution {1,2}, adding 1 returns here. Adding 3 next fills the list,
        // fails, resets and clears. After a match the list is kept, so later calls return here.
        if (lastEnteredValues.Count != solution.Length)
            return;

        if (CheckSolution())
        {
            if (onFindSolution != null)
                onFindSolution.Invoke();
        }
        else
        {
            if (onResetSolution != null)
                onResetSolution.Invoke();

            lastEnteredValues.Clear();
        }
    }
}
