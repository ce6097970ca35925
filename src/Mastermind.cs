/*
 * Runs a Mastermind-style code puzzle: a random code with one digit from 0 to 5 per roll is
 * compared with the rolls' current positions, and the result is shown on a row of doll eyes.
 * ConfirmEnters builds the feedback list, UpdateEyes copies it onto the eyes, and a full match
 * plays a sound and fires onResolved. Nothing is checked, and the rolls stay disabled, until the
 * SaveManager reports electricity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Mastermind : MonoBehaviour
{
    [SerializeField]
    private Roll[] rolls;

    [SerializeField]
    private DollEyes[] eyes;

    [SerializeField]
    private UnityEvent onResolved;

    [SerializeField]
    private Renderer[] BtnRenderers;

    private enum DecodeState
    {
        CorrectValue,
        CorrectPositon
    }
    private List<DecodeState> currentDecode;
    private int[] solution;
    private AudioRandomiser audioRandomiser;

    [SerializeField]
    private SoundData succesSound;

    private void Start()
    {
        // solution must be sized before CreateRandomCode fills it. Without electricity,
        // ConfirmEnters returns early here and the eyes stay dark.
        solution = new int[rolls.Length];


        audioRandomiser = GetComponent<AudioRandomiser>();
        currentDecode = new List<DecodeState>();
        CreateRandomCode();
        ConfirmEnters();
        UpdateEyes();

        for (int i = 0; i < rolls.Length; i++)
        {
            rolls[i].enabled = false;
        }

        SaveManager.getInstance.onElectricityBack += OnElectricityBack;
        if (SaveManager.getInstance.isElectricity)
        {
            OnElectricityBack();
        }
    }

    private void OnElectricityBack()
    {
        for (int i = 0; i < rolls.Length; i++)
        {
            rolls[i].enabled = true;
        }

        foreach (var item in BtnRenderers)
        {
            item.material.EnableKeyword("_EMISSION");
            item.material.SetColor("_EmissionColor", Color.white);
        }
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so each digit is 0 to 5.
    /// </summary>
    private void CreateRandomCode()
    {
        for (int i = 0; i < rolls.Length; i++)
        {
            solution[i] = Random.Range(0, 6);
        }

    }

    public void ConfirmEnters()
    {
        if (!SaveManager.getInstance.isElectricity)
        {
            return;
        }

        bool vALIDATE = true;
        currentDecode.Clear();
        List<int> playerValues = new List<int>();
        for (int i = 0; i < rolls.Length; i++)
        {
            playerValues.Add(rolls[i].currentPosition);
        }

        // Works on copies, so marking used entries with -1 never changes the real solution or the
        // roll positions.
        List<int> solutionTemp = new List<int>();
        for (int i = 0; i < solution.Length; i++)
        {
            solutionTemp.Add(solution[i]);
        }

        // Exact matches are counted first, so a digit already matched in place cannot also score
        // as a misplaced value. Any mismatch clears vALIDATE.
        for (int i = 0; i < solutionTemp.Count; i++)
        {
            if (solutionTemp[i] == playerValues[i])
            {
                playerValues[playerValues.IndexOf(solutionTemp[i])] = -1;
                currentDecode.Add(DecodeState.CorrectPositon);
                solutionTemp[i] = -1;
            }
            else
            {
                vALIDATE = false;
            }
        }

        // Misplaced values: solution [1,2,3] with rolls [1,3,2] gives one CorrectPositon and then
        // two CorrectValue, so the eyes show red, white, white. The eye order gives counts only,
        // not which roll is right.
        for (int i = 0; i < solutionTemp.Count; i++)
        {
            if (solutionTemp[i] != -1 && playerValues.Contains(solution[i]))
            {
                playerValues[playerValues.IndexOf(solution[i])] = -1;
                currentDecode.Add(DecodeState.CorrectValue);
            }
        }

        UpdateEyes();

        if (vALIDATE)
        {
            audioRandomiser.PlayOnShotRandomise(succesSound);
            onResolved?.Invoke(); 
        }
    }

    /// <summary>
    /// Fires onResolved and turns every eye red directly, without comparing the rolls or checking
    /// for electricity.
    /// </summary>
    public void SetOnFinish()
    {
        onResolved?.Invoke();
        for (int i = 0; i < eyes.Length; i++)
        {
            eyes[i].SetState(DollEyes.DecodeState.CorrectPositon);
        }
    }

    /// <summary>
    /// Eye i shows feedback entry i. Eyes past the end of the list go dark, and without electricity
    /// all eyes go dark.
    /// </summary>
    private void UpdateEyes()
    {
        for (int i = 0; i < eyes.Length; i++)
        {
            if (i < currentDecode.Count && SaveManager.getInstance.isElectricity)
            {
                eyes[i].SetState(currentDecode[i] == DecodeState.CorrectValue ? DollEyes.DecodeState.CorrectValue : DollEyes.DecodeState.CorrectPositon);
            }
            else
            {
                eyes[i].SetState(DollEyes.DecodeState.nothing);
            }
        }
    }
}
