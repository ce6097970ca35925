/*
 * A persistent singleton holding input sensitivities, zoom and examine sensitivities and three
 * toggles, loaded from PlayerPrefs in Awake. The public setters update the field and its
 * PlayerPrefs key at once. SaveSettings writes every key together, and EraseSettings clears the
 * whole store. Booleans are stored as ints, 1 for true and 0 for false.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    static Settings instance;
    public static Settings getInstance
    {
        get
        {
            // AddComponent runs Awake immediately, so instance is set and the prefs are imported
            // before this returns.
            if (instance == null)
            {
                Debug.Log("Création d'un 'Settings' dans la scene");
                new GameObject("Settings").AddComponent(typeof(Settings));
            }
            return instance;
        }
    }

    [SerializeField][Tooltip("Axe Horizontal")]
    float mouseHorizontalSensitivity = 25;

    [SerializeField][Tooltip("Axe Vertical")]
    float mouseVerticalSensitivity = 20;

    [SerializeField][Tooltip("Axe Vertical")]    
    float joystickYSensitivity = 80;

    [SerializeField][Tooltip("Axe Horizontal")]    
    float joystickXSensitivity = 100;

    [SerializeField][Tooltip("Multiplication en Zoom")]    
    float zoomJoystickSensitivity = .2f;

    [SerializeField][Tooltip("Multiplication en Zoom")]    
    float zoomMouseSensitivity = .2f;

    [Tooltip("Sensibilité lors de l'examination d'objets")]    
    [SerializeField]
    float examineRotationSensitivity = 120;


    [SerializeField] [Tooltip("Vibration de la manette")] 
    bool isVibrate = false;

    [SerializeField][Tooltip("Tanguage de la camera")]    
    bool isSwaying = true;

    [SerializeField][Tooltip("Invertion de l'axe Y")]    
    bool isYAxeInverted = false;



    /// <summary>
    /// Each setter writes its PlayerPrefs key at once, so no SaveSettings call is needed for that
    /// value.
    /// </summary>
    public float getMouse_Horizontal_Sensitivity { get => mouseHorizontalSensitivity; 
        set
        {
            mouseHorizontalSensitivity = value;
            PlayerPrefs.SetFloat("s_ms_hor", value);
        }
    }
    public float getMouse_Vertical_Sensitivity { get => mouseVerticalSensitivity; 
        set
        {
            mouseVerticalSensitivity = value;
            PlayerPrefs.SetFloat("s_ms_ver", value);
        }
    }
    public float getJoystick_Y_Sensitivity { get => joystickYSensitivity; 
        set
        {
            joystickYSensitivity = value;
            PlayerPrefs.SetFloat("s_js_y", value);
        }
    }
    public float getJoystick_X_Sensitivity { get => joystickXSensitivity; 
        set
        {
            joystickXSensitivity = value;
            PlayerPrefs.SetFloat("s_js_x", value);
        }
    }

    /// <summary>
    /// The zoom and examine values have no setters; they change only through the inspector or
    /// through values already stored under their keys.
    /// </summary>
    public float getZoomMouseSensitivity { get => zoomMouseSensitivity; }
    public float getZoomJoystickSensitivity { get => zoomJoystickSensitivity; }
    public float getExamineRotationSensitivity { get => examineRotationSensitivity; }
    public bool getVibration { get => isVibrate; 
        set
        {
            isVibrate = value;
            PlayerPrefs.SetInt("s_vibrate", value ? 1 : 0);
        }
    }
    public bool getSwaying { get => isSwaying; 
        set
        {
            isSwaying = value;
            PlayerPrefs.SetInt("s_swaying", value ? 1 : 0);
        }
    }
    public bool getInvertYAxe { get => isYAxeInverted; 
        set
        {
            isYAxeInverted = value;
            PlayerPrefs.SetInt("s_yinverted", value ? 1 : 0);
        }
    }


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Returning here skips the import, so only the surviving instance reads PlayerPrefs.
            Debug.Log("Suprression d'une instance 'Settings' car celle ci est déjà présente !");
            Destroy(gameObject);
            return;
        }
        ImportPlayerPerfsSettings();
    }

    /// <summary>
    /// Each field keeps its inspector value unless its key exists, in which case the stored value
    /// replaces it.
    /// </summary>
    void ImportPlayerPerfsSettings()
    {
        mouseHorizontalSensitivity = ImportFloatSetting("s_ms_hor", ref mouseHorizontalSensitivity);
        mouseVerticalSensitivity = ImportFloatSetting("s_ms_ver", ref mouseVerticalSensitivity);
        joystickYSensitivity = ImportFloatSetting("s_js_y", ref joystickYSensitivity);
        joystickXSensitivity = ImportFloatSetting("s_js_x", ref joystickXSensitivity);
        zoomMouseSensitivity = ImportFloatSetting("s_ms_zoom", ref zoomMouseSensitivity);
        zoomJoystickSensitivity = ImportFloatSetting("s_js_zoom", ref zoomJoystickSensitivity);
        examineRotationSensitivity = ImportFloatSetting("s_ex_rot", ref examineRotationSensitivity);

        // Only a stored 1 reads as true; a stored 0, 2 or any other value reads as false.
        isVibrate = ImportIntSetting("s_vibrate", isVibrate ? 1 : 0) == 1 ? true : false;
        isSwaying = ImportIntSetting("s_swaying", isSwaying ? 1 : 0) == 1 ? true : false;
        isYAxeInverted = ImportIntSetting("s_yinverted", isYAxeInverted ? 1 : 0) == 1 ? true : false;
    }

    /// <summary>
    /// The default is the field's current value turned into 1 or 0, so a missing key leaves the
    /// toggle as it was.
    /// </summary>
    static int ImportIntSetting(string _key, int _defaultValue)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetInt(_key);
        }

        return _defaultValue;
    }

    /// <summary>
    /// Writes the stored value through the ref and also returns it. Callers assign the result back
    /// to the same field, so both routes give the same value.
    /// </summary>
    static float ImportFloatSetting(string _key, ref float _defaultValue)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            _defaultValue = PlayerPrefs.GetFloat(_key);
            return PlayerPrefs.GetFloat(_key);
        }

        return _defaultValue;
    }

    public void SaveSettings()
    {
        // Writes all ten keys, including the zoom and examine ones that have no setters.
        PlayerPrefs.SetFloat("s_ms_hor", mouseHorizontalSensitivity);
        PlayerPrefs.SetFloat("s_ms_ver", mouseVerticalSensitivity);
        PlayerPrefs.SetFloat("s_js_y", joystickYSensitivity);
        PlayerPrefs.SetFloat("s_js_x", joystickXSensitivity);
        PlayerPrefs.SetFloat("s_ms_zoom", zoomMouseSensitivity);
        PlayerPrefs.SetFloat("s_js_zoom", zoomJoystickSensitivity);
        PlayerPrefs.SetFloat("s_ex_rot", examineRotationSensitivity);

        PlayerPrefs.SetInt("s_vibrate", isVibrate ? 1 : 0);
        PlayerPrefs.SetInt("s_swaying", isSwaying ? 1 : 0);
        PlayerPrefs.SetInt("s_yinverted", isYAxeInverted ? 1 : 0);
        Debug.Log("Settings Saved");
        
    }

    public void EraseSettings()
    {
        // DeleteAll removes every PlayerPrefs key, including the music volume read by
        // MusicManager. The values in memory stay until the next import.
        PlayerPrefs.DeleteAll();
        Debug.Log("Settings Erased");
    }
}
