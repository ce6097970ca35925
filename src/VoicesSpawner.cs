/*
 * Spawns SpawningSound instances at random points in a box centred on this object, more often the
 * closer the player is to forcePoint. Each frame, the player's distance to forcePoint maps to 1 at
 * the point and 0 at forceRange or beyond. That value runs through forceCurve to give
 * currentForce. When currentForce is zero or below, nothing happens. Otherwise a countdown fires a
 * sound at a random volume and then draws the next delay.
 */
using System;
using UnityEngine;

public class VoicesSpawner : MonoBehaviour
{
    [SerializeField]
    private SpawningSound prefab;
    [SerializeField]
    private SoundData soundDatas;
    [Space]
    [SerializeField]
    private Vector3 spawnSize;
    [SerializeField]
    private Vector3 forcePoint;
    [SerializeField]
    private float forceRange;
    [SerializeField]
    private AnimationCurve forceCurve;
    [SerializeField]
    [Range(0f, 1f)]
    private float currentForce;

    [SerializeField]
    private float minSpawnTime = 1f;
    [SerializeField]
    private float maxSpawnTime = 3f;

    [SerializeField]
    private float minVolume = 0.4f;
    [SerializeField]
    private float maxVolume = 1f;

    private Transform player;
    private float currentSpawnTime = 2f;

    /// <summary>
    /// Example: with the default 1–3 s range, force 1 scales the delay by 0.1, giving 0.1–0.3 s.
    /// Force 0.1 scales it by 1.0, giving 1–3 s.
    /// </summary>
    private float getNewTime => UnityEngine.Random.Range(minSpawnTime, maxSpawnTime) * (1.1f - currentForce) ;

    // Start is called before the first frame update
    void Start()
    {
        player = GameManager.getInstance.getPlayerMotor.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // This overwrites currentForce every frame, so a value from SetForce or the inspector
        // lasts only until the next Update.
        currentForce = forceCurve.Evaluate(1f - Mathf.InverseLerp(0f, forceRange, Vector3.Distance(player.position, transform.position + forcePoint)));

        if (currentForce <= 0f)
            return;

        // The countdown pauses while force is zero and keeps whatever time was left.
        if (currentSpawnTime > 0f)
        {
            currentSpawnTime -= Time.deltaTime;
        }
        else
        {
            SpawnVoice(UnityEngine.Random.Range(minVolume, maxVolume));
            currentSpawnTime = getNewTime;
        }
    }

    public void SetForce(float _force)
    {
        currentForce = Mathf.Clamp(_force, 0f, 1f);
    }

    public void SpawnVoice(float _volume)
    {
        // The instance is parented to this spawner, so the random offset is local and the box
        // follows this object's transform.
        Instantiate(prefab, transform).Play(soundDatas ,new Vector3(UnityEngine.Random.Range(-spawnSize.x / 2, spawnSize.x / 2), UnityEngine.Random.Range(-spawnSize.y / 2, spawnSize.y / 2), UnityEngine.Random.Range(-spawnSize.z / 2, spawnSize.z / 2)), _volume);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(transform.position, spawnSize);

        Gizmos.DrawWireSphere(transform.position + forcePoint, forceRange);
    }
}
