/*
 * Spawns speakers at random intervals while spawning is on. Each one is placed by rejection
 * sampling away from the centre, tinted with a random hue and parented to the spawner. FixedUpdate
 * moves each speaker along world -z while tumbling it, and DestroyAndStopSpawning removes them all
 * and halts spawning. Unlike the light spawner, no timer removes old speakers.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeakersSpawner : MonoBehaviourSingleton<SpeakersSpawner>
{
    public GameObject lightPrefab;
    private bool spawning;
    private float nextSpawnTime;

    public float spawnLightsFrom = 0.3f;
    public float spawnLightsTo = 0.6f;

    public float velocity = 5;
    public float rotationVelocity = 50;

    public Vector2 maxXYOffset = Vector2.zero;

    List<Transform> lights = new List<Transform>();

    public void StartSpawning()
    {
        spawning = true;
        PlanSpawn();
    }

    void PlanSpawn()
    {
        nextSpawnTime = Time.time + Random.Range(spawnLightsFrom, spawnLightsTo);
    }

    void Update()
    {
        if (!spawning)
        {
            return;
        }

        if (Time.time > nextSpawnTime)
        {

            Vector3 pos;
            // The point is rerolled until |x| ≥ 7 and |y| ≥ 6 in world coordinates, with y
            // mirrored to be non-negative, and the spawner position and maxXYOffset must allow
            // such a point or the loop never ends. At the origin with offset (10, 10), (5, 8) is
            // rejected, while (-8, -7) becomes (-8, 7) and is accepted.
            do
            {
                pos = transform.position + Vector3.right * Random.Range(-maxXYOffset.x, maxXYOffset.x) + Vector3.up * Random.Range(-maxXYOffset.y, maxXYOffset.y);
                pos.y = Mathf.Abs(pos.y);
            } while (Mathf.Abs(pos.x) < 7 || Mathf.Abs(pos.y) < 6);

            lights.Add((Instantiate(lightPrefab, pos, Quaternion.Euler(Random.insideUnitSphere)) as GameObject).transform);

            Color newColor = new Color(Random.value, Random.value, Random.value);
            HSBColor col = new HSBColor(newColor);
            col.s = col.b = 1;
            // The tint goes to the Light on the child named light, not to a material.
            lights[lights.Count - 1].FindChild("light").GetComponent<Light>().color = col.ToColor();

            lights[lights.Count - 1].transform.rotation = Quaternion.Euler(Vector3.zero);
            lights[lights.Count - 1].transform.parent = transform;

            PlanSpawn();
        }
        for(int i=0;i<lights.Count;)
        {
            if(GetComponentInChildren<Renderer>() != null && !GetComponentInChildren<Renderer>())
            {
                Destroy(transform.gameObject);
                lights.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        
    }

    void FixedUpdate()
    {
        foreach (Transform t in lights)
        {
            if (t != null)
            {
                // Scaled by deltaTime, so the speed is 5 units per second toward world negative z.
                t.Translate(-Vector3.forward * velocity * Time.deltaTime, Space.World);
                // The axis is new and random each step, so the speaker tumbles without a steady
                // spin.
                t.Rotate(Random.insideUnitSphere.normalized * rotationVelocity * Time.deltaTime);
            }

        }
    }

    public void DestroyAndStopSpawning()
    {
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
