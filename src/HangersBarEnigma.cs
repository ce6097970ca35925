/*
 * Tilts a hanger bar according to the clothes hung on its five locations. It raises onSuccesEvent
 * when the bar is level and every location is filled. HangerExchange sums the cloth weights with
 * factors 2, 1.5, -1.5 and -2 for locations 1, 2, 4 and 5; location 3 has no factor. It maps that
 * sum from -35..35 to -1..1 and sets the target X rotation to that fraction of
 * maximumRotationAngle. Update eases the bar toward the target and copies its X angle onto each
 * location.
 */
using UnityEngine;
using UnityEngine.Events;

public class HangersBarEnigma : MonoBehaviour
{
    [SerializeField]float maximumRotationAngle;
    [SerializeField] GameObject barLocation1;
    [SerializeField] GameObject barLocation2;
    [SerializeField] GameObject barLocation3;
    [SerializeField] GameObject barLocation4;
    [SerializeField] GameObject barLocation5;
    
    [SerializeField] UnityEvent onSuccesEvent;

    float rotationSmooth = 5;
    Quaternion targetQuaternion;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Slerp by deltaTime * 5 covers a share of the remaining angle each frame, so the bar
        // slows as it nears the target instead of moving at constant speed.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, targetQuaternion, Time.deltaTime * rotationSmooth);
        // Each location keeps its own Y and Z angles and only follows the bar's X angle.
        barLocation1.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, barLocation1.transform.localRotation.eulerAngles.y, barLocation1.transform.localRotation.eulerAngles.z);
        barLocation2.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, barLocation2.transform.localRotation.eulerAngles.y, barLocation2.transform.localRotation.eulerAngles.z);
        barLocation3.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, barLocation3.transform.localRotation.eulerAngles.y, barLocation3.transform.localRotation.eulerAngles.z);
        barLocation4.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, barLocation4.transform.localRotation.eulerAngles.y, barLocation4.transform.localRotation.eulerAngles.z);
        barLocation5.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, barLocation5.transform.localRotation.eulerAngles.y, barLocation5.transform.localRotation.eulerAngles.z);
    }

    public void HangerExchange()
    {
        float finalRatio = 0;

        finalRatio += GetClothWeight(barLocation1) * 2;
        finalRatio += GetClothWeight(barLocation2) * 1.5f;
        finalRatio += GetClothWeight(barLocation4) * -1.5f;
        finalRatio += GetClothWeight(barLocation5) * -2;

        // InverseLerp clamps to 0..1, so sums beyond ±35 give the full tilt. Example: weight 5 on
        // location 1 and weight 3 on location 5 give 10 - 6 = 4. InverseLerp gives 39/70 ≈ 0.557,
        // so the normalized value is about 0.114.
        float normalizedValue = Mathf.InverseLerp(-35, 35, finalRatio) * 2 - 1;

        targetQuaternion = Quaternion.Euler(normalizedValue * maximumRotationAngle, 0, 0);

        if (CheckSolution(normalizedValue))
        {
            onSuccesEvent?.Invoke();
            // After success, every Placeable under the bar has isInterractable cleared.
            foreach (Placeable p in GetComponentsInChildren<Placeable>())
            {
                p.isInterractable = false;
            }
        }
    }

    /// <summary>
    /// An empty location counts as weight 0.
    /// </summary>
    private static float GetClothWeight(GameObject _barLocation)
    {
        if (_barLocation.GetComponentInChildren<HangerCloth>() != null)
        {
            return _barLocation.GetComponentInChildren<HangerCloth>().getClothWeight;
        }
        return 0;
    }

    bool CheckSolution(float ratio)
    {
        if(barLocation1.GetComponentInChildren<HangerCloth>() == null)
        {
            return false;
        }
        if (barLocation2.GetComponentInChildren<HangerCloth>() == null)
        {
            return false;
        }
        if (barLocation3.GetComponentInChildren<HangerCloth>() == null)
        {
            return false;
        }
        if (barLocation4.GetComponentInChildren<HangerCloth>() == null)
        {
            return false;
        }
        if (barLocation5.GetComponentInChildren<HangerCloth>() == null)
        {
            return false;
        }

        // Exact float equality: the weighted sums must cancel exactly. For example, weights 3 and
        // 4 on locations 1 and 2 (3*2 + 4*1.5 = 12) cancel weights 4 and 3 on locations 4 and 5.
        // Location 3's weight never affects the result, but it must hold a cloth.
        if (ratio != 0) return false;

        return true;
    }
}
