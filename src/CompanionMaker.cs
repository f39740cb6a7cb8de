using UnityEngine;

public class CompanionMaker : MonoBehaviour
{
    public GameObject ConstantCompanion;

    static bool CompanionNotSpawned = true; //static used here so only one companion is ever spawned

	void Start()
    {
		
	}
	
	void Update()
    {
        Vector3 Position = this.transform.position;

        // The static flag survives scene reloads, so the companion appears only once per
        // application run.
        if(Position.x > -350 && CompanionNotSpawned)
        {
            CompanionNotSpawned = false;
            Debug.Log("Companion Spawned");
            // Spawns the companion 210 units behind on x.
            Object.Instantiate(ConstantCompanion, new Vector3(this.transform.position.x - 210, 1, this.transform.position.z), this.transform.rotation);
            Debug.Log("Companion Spawned");
        }
	}
}
