/*
 * Shows an integer as text on the assigned TextMeshPro label.
 */
using TMPro;
using UnityEngine;

public class Calendar : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI text;

    public void SetValue(int _value)
    {
        text.SetText(_value.ToString());
    }
}
