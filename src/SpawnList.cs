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

    /// <summary>
    /// Candidates are free points other than the current one. Returns null when none are free.
    /// </summary>
    public SpawnPoint GetSpawnPoint(SpawnPoint _currentPoint)
    {
        List<SpawnPoint> t_point = new List<SpawnPoint>();
        foreach (SpawnPoint _p in points)
        {
            if (_p.IsFree() && _p != _currentPoint)
                t_point.Add(_p);
        }

        Debug.Log("Spawn Point Count : " + t_point.Count);

        if (t_point.Count == 0)
        {
            return null;
        }
        else if(t_point.Count == 1)
        {
            return t_point[0];
        }
        else
        {
            if (spawnPointSelectionType == SpawnPointSelectionType.Nearest)
            {
                // Keeps the last three points that each beat the running nearest distance, nearest
                // in slot 0.
                SpawnPoint[] print_v = new SpawnPoint[3];
                float dist_v = Mathf.Infinity;
                int found = 0;
                for (int i = 0; i < t_point.Count; i++)
                {
                    if (Vector3.Distance(t_point[i].transform.position, target.position) < dist_v)
                    {
                        dist_v = Vector3.Distance(t_point[i].transform.position, target.position);
                        print_v[2] = print_v[1];
                        print_v[1] = print_v[0];
                        print_v[0] = t_point[i];
                        found++;
                    }
                }

                // Picks one of the filled slots at random, for example one of two when only two
                // points were ever closer.
                int returned = Random.Range(0, Mathf.Min(found, 3));
                return print_v[returned];
            }
            else
            {
                return t_point[Random.Range(0, t_point.Count)];
            }
        }
    }
}
