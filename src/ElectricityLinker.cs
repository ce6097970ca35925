/*
 * Invokes onElectricityBack when SaveManager reports that power is restored, or at Start if power
 * is already on. It fires only when the object has an unfinished EnigmaSaveLink or when noSave is
 * set.
 */
using UnityEngine;
using UnityEngine.Events;

public class ElectricityLinker : MonoBehaviour
{
    [SerializeField]
    UnityEvent onElectricityBack;

    [SerializeField]
    bool noSave = false;

    void Start()
    {
        SaveManager.getInstance.onElectricityBack += OnElectricityBack;

        if (SaveManager.getInstance.isElectricity)
        {
            OnElectricityBack();
        }
    }

    void OnElectricityBack()
    {
        if (onElectricityBack != null)
        {
            EnigmaSaveLink enigma;
            if (TryGetComponent<EnigmaSaveLink>(out enigma) && !enigma.isFinish)
            {
                onElectricityBack.Invoke();
            }
            else if (noSave)
            {
                onElectricityBack.Invoke();
            }
        }
    }
}
