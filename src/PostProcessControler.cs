/*
 * Singleton that offsets the post exposure of a Volume's ColorAdjustments. It applies the default
 * read in Start plus the value set through setExposure, and reapplies this every frame.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering.VirtualTexturing;

public class PostProcessControler : MonoBehaviour
{
    private static PostProcessControler instance;

    public static PostProcessControler getInstance
    {
        get
        {
            // With no instance, a new GameObject gets this component. Awake runs during
            // AddComponent and stores it, so instance is set by the time it is returned.
            if(instance == null)
            {
                Debug.Log("Création d'un 'PostProcessControler' dans la scene");
                GameObject clone =  new GameObject("PostProcessControler");
                clone.AddComponent(typeof(PostProcessControler));
            }

            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("Suprression d'une instance 'PostProcessControler' car celle ci est déjà présente !");
            Destroy(gameObject);
        }
    }

    private Volume volume;
    private ColorAdjustments ca;
    /// <summary>
    /// The profile's exposure at Start; offsets add to it, so a default of 0.5 with setExposure -1
    /// gives -0.5.
    /// </summary>
    private float defExpo;
    private float exposure;
    public float setExposure
    {
        set
        {
            exposure = value;

            if (ca != null)
            {
                ca.postExposure.value = defExpo + exposure;
            }
        }
    }

    void Start()
    {
        volume = GetComponent<Volume>();
        if (volume == null)
        {
            Debug.LogError("erreur volume absent");
            return;
        }

        if (!volume.profile.TryGet(out ca))
        {
            Debug.LogError("ColorAdjustments absent");
        }
        else
        {
            defExpo = ca.postExposure.value;
        }
    }

    void Update()
    {
        if(ca != null)
        {
            ca.postExposure.value = defExpo + exposure;
        }
    }

    private void OnDestroy()
    {
        // Only the registered instance clears the reference, so destroying a duplicate leaves it
        // intact.
        if (instance == this)
            instance = null;
    }
}
