/*
 * Spawns punch fists. Initialize loads four prefabs from Resources, takes the spawn position and
 * rotation from a scene object named Fist, and then hides that object. Punch instantiates a random
 * prefab there and passes the target to its FistBehaviour.
 */
using UnityEngine;

public class FistController
{
    private Vector3 basePosition;

    GameObject[] fistsPrefabs;
    Transform fistOnSceneSchema;

    string[] FISTS_PATHS = new string[]
    {
        "Prefabs/Weapons/Weapon0",
        "Prefabs/Weapons/Weapon1",
        "Prefabs/Weapons/Weapon2",
        "Prefabs/Weapons/Weapon3"
    };

	public void Initialize()
	{
	    fistsPrefabs = new GameObject[FISTS_PATHS.Length];
        for (int i = 0; i < fistsPrefabs.Length; i++)
        {
            fistsPrefabs[i] = Resources.Load<GameObject>(FISTS_PATHS[i]);
        }

        fistOnSceneSchema = GameObject.Find("Fist").transform;
        basePosition = fistOnSceneSchema.transform.position;
        // GameObject.Find skips inactive objects, so once this line runs a second Initialize would
        // not find Fist again.
        fistOnSceneSchema.gameObject.SetActive(false);
	}

    public void Punch(Vector3 target)
    {
        // Integer Random.Range excludes the upper bound, which gives indices 0 to 3.
        GameObject fistPrefab = fistsPrefabs[Random.Range(0,fistsPrefabs.Length)];
        GameObject created = (GameObject)GameObject.Instantiate(fistPrefab, basePosition, fistOnSceneSchema.transform.rotation);
        created.GetComponent<FistBehaviour>().Punch(basePosition, target);
    }
}
