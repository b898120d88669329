/*
 * Keeps a rolling set of lights while spawning is on. It creates lights at random intervals around
 * the spawner and removes the oldest on a separate random timer. StartSpawning schedules both
 * timers, Update fires them, FixedUpdate moves each light, and DestroyAndStopSpawning removes
 * every light and halts both timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightsSpawner : MonoBehaviourSingleton<LightsSpawner>
{
    public GameObject lightPrefab;
    private bool spawning;
    private float nextSpawnTime;
    private float nextDestroyTime;

    public float spawnLightsFrom = 0.3f;
    public float spawnLightsTo = 0.6f;

    public float destroyLightsFrom = 0.3f;
    public float destroyLightsTo = 0.6f;

    public float velocity = 3;
    /// <summary>
    /// This is the half-size of the spawn rectangle; the default of zero spawns every light at the
    /// spawner's position.
    /// </summary>
    public Vector2 maxXYOffset = Vector2.zero;

    List<Transform> lights = new List<Transform>();

    public void StartSpawning()
    {
        spawning = true;
        PlanSpawn();
        PlanDestroy();
    }

    void PlanSpawn()
    {
        // Random.Range with floats includes both ends, so with the defaults the next light comes
        // 0.3 to 0.6 s after this call.
        nextSpawnTime = Time.time + Random.Range(spawnLightsFrom, spawnLightsTo);
    }

    void PlanDestroy()
    {
        nextDestroyTime = Time.time + Random.Range(destroyLightsFrom, destroyLightsTo);
    }

	void Update ()
    {
	    if (!spawning)
        {
            return;
        }

        if (Time.time > nextSpawnTime)
        {
            Vector3 pos = transform.position + Vector3.right * Random.Range(-maxXYOffset.x, maxXYOffset.x) + Vector3.up * Random.Range(-maxXYOffset.y, maxXYOffset.y);
            lights.Add((Instantiate(lightPrefab, pos, Quaternion.Euler(Random.insideUnitSphere)) as GameObject).transform);

            // Only the hue of the random color varies, because s and b are fixed at 1.
            Color newColor = new Color(Random.value, Random.value, Random.value);
            HSBColor col = new HSBColor(newColor);
            col.s = col.b = 1;
            lights[lights.Count - 1].renderer.material.color = col.ToColor();

            lights[lights.Count - 1].transform.rotation = Quaternion.Euler(Random.insideUnitSphere * 360);
            lights[lights.Count - 1].transform.parent = transform;
            
            PlanSpawn();
        }

        // Removal runs on its own timer, independent of spawning, and takes the light at the head
        // of the list, the oldest one.
        if (Time.time > nextDestroyTime)
        {
            if (lights.Count > 0)
            {
                if (lights[0] != null)
                {
                    Destroy(lights[0].gameObject);
                    lights.RemoveAt(0);
                }
            }
            PlanDestroy();
        }
	}

    void FixedUpdate()
    {
        foreach (Transform t in lights)
        {
            if (t != null)
            {
                // Each light moves by velocity per physics step, not per second, so its speed
                // depends on the fixed timestep.
                t.Translate(transform.forward * velocity);
            }
            
        }
    }

    public void DestroyAndStopSpawning()
    {
        // Destroyed Unity objects compare equal to null, so this check skips entries whose objects
        // are already gone.
        foreach (Transform t in lights)
        {
            if (t != null)
            {
                Destroy(t.gameObject);
            }
        }
        spawning = false;
    }
}
