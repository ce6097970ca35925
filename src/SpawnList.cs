/*
 * Picks the next spawn point from the SpawnPoint children gathered in Awake. GetSpawnPoint keeps
 * the points that report themselves free, leaving out the current one. It returns null when none
 * are free and the single point when only one is. Otherwise it returns a random free point or one
 * of the nearer ones, depending on spawnPointSelectionType.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnList : MonoBehaviour
{
    public enum SpawnPointSelectionType { Nearest, Random }

    [SerializeField]
    private SpawnPointSelectionType spawnPointSelectionType;

    private SpawnPoint[] points;

    [SerializeField]
    private Transform doll;
    /// <summary>
    /// Set to the player in Start. SpawnPoint.IsFree reads it, so GetSpawnPoint must not run before
    /// Start.
    /// </summary>
    [HideInInspector]
    public Transform target;

    private void Awake()
    {
        points = GetComponentsInChildren<SpawnPoint>();
    }

    private void Start()
    {
        target = GameManager.getInstance.getPlayerMotor.transform;
    }

    public SpawnPoint GetSpawnPoint(SpawnPoint _currentPoint)
    {
        List<SpawnPoint> freePoints = new List<SpawnPoint>();
        foreach (SpawnPoint _p in points)
        {
            // IsFree also turns each point to face the target as a side effect.
            if (_p.IsFree() && _p != _currentPoint)
                freePoints.Add(_p);
        }

        Debug.Log("Spawn Point Count : " + freePoints.Count);

        if (freePoints.Count == 0)
        {
            return null;
        }
        else if(freePoints.Count == 1)
        {
            return freePoints[0];
        }
        else
        {
            if (spawnPointSelectionType == SpawnPointSelectionType.Nearest)
            {
                // Keeps the last three points that each beat the running nearest distance, nearest
                // in slot 0.
                SpawnPoint[] nearestPoints = new SpawnPoint[3];
                float dist_v = Mathf.Infinity;
                int found = 0;
                for (int i = 0; i < freePoints.Count; i++)
                {
                    // Example: points at distances 4, 2, 6 and 1, in that order, shift in at 4, 2
                    // and 1; 6 is skipped. The slots then hold 1, 2 and 4, and found is 3. A
                    // nearer point can push a farther one out, even one that is nearer than a
                    // skipped point.
                    if (Vector3.Distance(freePoints[i].transform.position, target.position) < dist_v)
                    {
                        dist_v = Vector3.Distance(freePoints[i].transform.position, target.position);
                        nearestPoints[2] = nearestPoints[1];
                        nearestPoints[1] = nearestPoints[0];
                        nearestPoints[0] = freePoints[i];
                        found++;
                    }
                }

                // Picks one of the filled slots at random, for example one of two when only two
                // points were ever closer.
                int returned = Random.Range(0, Mathf.Min(found, 3));
                return nearestPoints[returned];
            }
            else
            {
                return freePoints[Random.Range(0, freePoints.Count)];
            }
        }
    }
}
