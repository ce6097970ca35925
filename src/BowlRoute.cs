/*
 * Moves bowlTransform toward routeTransforms[checkpointIndex] at bowlSpeed. It logs a message each
 * frame while within 0.1 units of that point if it is the last index. Start warns that the script
 * is obsolete.
 */
using UnityEngine;

public class BowlRoute : MonoBehaviour
{
    [SerializeField] private BowlCheckPoint[] routeTransforms;
    [SerializeField] private float bowlSpeed;
    [SerializeField] private Transform bowlTransform;
    private int checkpointIndex;

    // Start is called before the first frame update
    void Start()
    {
        Debug.LogWarning("Script : BowlRoute est obselète !");
        checkpointIndex = 0;

        if (routeTransforms == null || routeTransforms.Length == 0)
        {
            Debug.LogWarning("Aucune route n'a été assignée");
            // Disabling stops Update, which would otherwise index into a null or empty
            // routeTransforms on its first frame.
            this.enabled = false;
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(bowlTransform.position, routeTransforms[checkpointIndex].getPosition) <= 0.1f)
        {
            if (checkpointIndex >= routeTransforms.Length - 1)
            {
                Debug.Log("la boule a terminé son parcours, donnez moi la clef");
                return;
            }
        }
        else
        {
            bowlTransform.LookAt(routeTransforms[checkpointIndex].getPosition);

            bowlTransform.Translate(Vector3.forward * Time.deltaTime * bowlSpeed);
        }
    }
}
