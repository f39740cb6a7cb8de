/*
 * Spawns a ConstantCompanion once, when this object's x passes -350. It is placed 210 units
 * further along -x at height 1, with the same z and rotation.
 */
using UnityEngine;

public class CompanionMaker : MonoBehaviour
{
    public GameObject ConstantCompanion;

    bool CompanionNotSpawned = true; //so only one companion is spawned each time the level loads

	void Start()
    {
		
	}
	
	void Update()
    {
        if(this.transform.position.x > -350 && CompanionNotSpawned)
        {
            CompanionNotSpawned = false;
            Debug.Log("Companion Spawned");
            Object.Instantiate(ConstantCompanion, new Vector3(this.transform.position.x - 210, 1, this.transform.position.z), this.transform.rotation);
            Debug.Log("Companion Spawned");
        }
	}
}
