using UnityEngine;

/// <summary>
/// Spawns a ping prefab on each Space press.
/// </summary>
public class pingMaker : MonoBehaviour
{
    public GameObject PingInstance;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Spawns at the prefab's own position, not this object's.
            Instantiate(PingInstance);
        }
    }
}
