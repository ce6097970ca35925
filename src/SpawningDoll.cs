/*
 * Drives a doll that jumps between spawn points while unseen and rushes the player for a jump
 * scare. Leaving view moves it once to a new SpawnList point. A look value rises while the player
 * camera is within 5 units and falls otherwise, faster when the doll is unseen. That value drives
 * the camera distortion and the IntensiveSound volume. Once the FearEvent has been raycast for
 * over half a second, the doll rushes the camera. On arrival it triggers the jump-scare camera and
 * sound, hides itself and marks the save link finished.
 */
using System.Collections;
using UnityEngine;

public class SpawningDoll : MonoBehaviour
{
    [SerializeField]
    private SpawnList spawnList;
    [SerializeField]
    private FearEvent fearEvent;
    [SerializeField]
    private DontLookMe dontLookMe;
    [SerializeField]
    private float jumpScareGotoTargetSpeed = 10f;

    [SerializeField]
    private float lookMinTimeForJumpScare = 3f;
    [SerializeField]
    private float lookMaxTimeForJumpScare = 8f;
    [SerializeField]
    private float distortionForce = 0.1f;

    [SerializeField]
    private Animator jumpScareCamera;
    private float currentLookTimeForJumpScare = 3f;

    private Renderer rend;
    private Visible visible;
    private Animator animator;
    /// <summary>
    /// Only climbs while below 5 and only falls while above 0. One frame's step can therefore
    /// overshoot either bound slightly.
    /// </summary>
    private float currentLookTime;
    private AudioSource jumpScareAudioSource;
    private bool onNewPointUnview;
    private SpawnPoint currentPoint;
    /// <summary>
    /// Once set, only arrival clears it, so the rush runs to the end even if the player looks away.
    /// </summary>
    private bool gotoTargetFormJumpScare;
    private PlayerCameraZoom playerCamera;

    private FollowHeadScript head;
    private IntensiveSound intensiveSound;

    /// <summary>
    /// Set on arrival and checked first in Update, so nothing runs after the scare.
    /// </summary>
    private bool jumpScarePlayeed;

     [SerializeField]
    private EnigmaSaveLink saveLink;

    // Start is called before the first frame update
    void Start()
    {
        visible = GetComponentInChildren<Visible>();
        animator = GetComponentInChildren<Animator>();
        rend = GetComponentInChildren<Renderer>();
        head = GetComponentInChildren<FollowHeadScript>();
        playerCamera = GameManager.getInstance.getPlayerMotor.GetComponentInChildren<PlayerCameraZoom>();
        jumpScareAudioSource = jumpScareCamera.GetComponent<AudioSource>();
        intensiveSound = GetComponentInChildren<IntensiveSound>();

        currentLookTimeForJumpScare = Random.Range(lookMinTimeForJumpScare, lookMaxTimeForJumpScare);
    }

    // Update is called once per frame
    void Update()
    {
        if (jumpScarePlayeed)
            return;

        // While the doll is out of view, it moves to a new spawn point once per unseen spell, but
        // not during the rush; being seen re-arms the move.
        if (visible.isVisible)
        {
            onNewPointUnview = false;
        }
        else
        {
            if (!onNewPointUnview && !gotoTargetFormJumpScare)
            {
                // When GetSpawnPoint finds no free point, the flag stays false and the search
                // repeats every unseen frame.
                FindNewPoint();
            }

            // Unseen frames drain 4 per second on top of the distance rule below. Unseen and far
            // gives 5 per second; unseen but near still falls 2 per second.
            if (currentLookTime > 0f)
            {
                currentLookTime -= Time.deltaTime * 4f;
            }
        }

        // Example: watched within 5 units, the value climbs 2 per second and reaches 5 after 2.5
        // seconds. Distortion is then 5 × distortionForce (0.5 at the default), and the sound
        // volume is 5 × 0.2 = 1.
        if(Vector3.Distance(playerCamera.transform.position, transform.position) < 5f)
        {
            if(currentLookTime < 5f)
            {
                currentLookTime += Time.deltaTime * 2f;
            }
        }
        else
        {
            if (currentLookTime > 0f)
            {
                currentLookTime -= Time.deltaTime;
            }
        }

        playerCamera.SetDistortion(currentLookTime * distortionForce);
        intensiveSound.Play(currentLookTime * 0.2f);

        // FearEvent zeroes currentRaycastedTime whenever it reaches that component's
        // timeOnRaycastForEvent. This test can only pass if that setting is above 0.5.
        if (fearEvent.currentRaycastedTime > 0.5f)
        {
            gotoTargetFormJumpScare = true;
            animator.Play("jumpToYou");
        }

        if (gotoTargetFormJumpScare)
        {
            PlayJumpScare();
            return;
        }
    }
    
    /// <summary>
    /// Alternative per-frame logic. The look value grows 3 per second only while visible, capped at
    /// 5, plus 3 more per second while the FearEvent ray is on. It falls 4 per second when
    /// dontLookMe reports not viewed. The rush starts only once the value reaches the random
    /// threshold with at least half a second of raycast. Its rush branch repeats PlayJumpScare
    /// inline.
    /// </summary>
    private void UpdateBAD()
    {
        if (jumpScarePlayeed)
            return;

        if (!visible.isVisible)
        {
            if (!onNewPointUnview)
            {
                FindNewPoint();
            }

            if(currentLookTime > 0f)
            {
                currentLookTime -= Time.deltaTime * 4f;
            }

            playerCamera.SetDistortion(currentLookTime * distortionForce);
            return;
        }

        onNewPointUnview = false;

        currentLookTime += Time.deltaTime * 3f;
        if(currentLookTime >= 5f)
        {
            currentLookTime = 5f;
        }

        if(fearEvent.currentRaycastedTime > 0f)
        {
            currentLookTime += Time.deltaTime * 3f;

            if (currentLookTime >= currentLookTimeForJumpScare && fearEvent.currentRaycastedTime >= 0.5f)
            {
                gotoTargetFormJumpScare = true;
                animator.Play("jumpToYou");
            }
        }

        if(!dontLookMe.isViewed && currentLookTime > 0f)
        {
            currentLookTime -= Time.deltaTime * 4f;
        }

        intensiveSound.Play(currentLookTime * 0.2f);
        playerCamera.SetDistortion(currentLookTime * distortionForce);

        if (gotoTargetFormJumpScare)
        {
            head.LookToPlayer();
            transform.LookAt(playerCamera.transform.position);
            transform.Translate(transform.forward * Time.deltaTime * jumpScareGotoTargetSpeed, Space.World);
            rend.enabled = !rend.enabled;

            if (Vector3.Distance(transform.position, playerCamera.transform.position) < 0.3f)
            {
                jumpScareCamera.gameObject.SetActive(true);
                jumpScareCamera.SetTrigger("jumpScare");
                jumpScareAudioSource.Play();

                gotoTargetFormJumpScare = false;
                playerCamera.SetDistortion(0f);
                gameObject.SetActive(false);
                currentLookTimeForJumpScare = Random.Range(lookMinTimeForJumpScare, lookMaxTimeForJumpScare);
                currentLookTime = 0f;
                jumpScarePlayeed = true;
                enabled = false;

                saveLink.MarkFinish();

            }

            return;
        }
    }

    private void PlayJumpScare()
    {
        head.LookToPlayer();
        transform.LookAt(playerCamera.transform.position);
        // Moves in world space along the forward set by LookAt, at jumpScareGotoTargetSpeed units
        // per second. At the default 10, a doll 5 units away arrives in about half a second.
        transform.Translate(transform.forward * Time.deltaTime * jumpScareGotoTargetSpeed, Space.World);
        // Toggling the renderer every frame makes the doll flicker during the rush.
        rend.enabled = !rend.enabled;

        if (Vector3.Distance(transform.position, playerCamera.transform.position) < 0.3f)
        {
            jumpScareCamera.gameObject.SetActive(true);
            jumpScareCamera.SetTrigger("jumpScare");
            jumpScareAudioSource.Play();

            gotoTargetFormJumpScare = false;
            playerCamera.SetDistortion(0f);
            // Deactivating the object stops its updates. The disabled component and
            // jumpScarePlayeed keep it from running again even if the object is reactivated.
            gameObject.SetActive(false);
            currentLookTimeForJumpScare = Random.Range(lookMinTimeForJumpScare, lookMaxTimeForJumpScare);
            currentLookTime = 0f;
            jumpScarePlayeed = true;
            enabled = false;

            // saveLink comes from the inspector, not from GetComponent, so it must be assigned
            // there.
            saveLink.MarkFinish();
        }
    }
    
    /// <summary>
    /// Parks the doll 100 units below the origin for three seconds, then moves it to a new spawn
    /// point.
    /// </summary>
    IEnumerator DisapearCoroutine()
    {
        transform.position = new Vector3(0f, -100f, 0f);

        yield return new WaitForSeconds(3f);

        FindNewPoint();
    }

    void FindNewPoint()
    {
        // Passing the current point makes GetSpawnPoint exclude it. When the result is null, the
        // doll stays put but currentPoint becomes null, so the next search excludes nothing.
        currentPoint = spawnList.GetSpawnPoint(currentPoint);
        if(currentPoint != null)
        {
            transform.position = currentPoint.transform.position;
            transform.rotation = currentPoint.initialRotation;
            onNewPointUnview = true;

            // An empty animation id leaves the current animation playing.
            if (currentPoint.getAnimationID != "")
                animator.Play(currentPoint.getAnimationID);
        }
    }
}
