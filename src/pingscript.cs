using UnityEngine;

public class pingscript : MonoBehaviour
{

    private int pingRange = 100;
    private Vector3 pingGrowth = new Vector3(1f, 0f, 1f);

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Grows one unit per frame on x and z until it passes pingRange, so about 100 frames at
        // the default size.
        transform.localScale += pingGrowth;

        if (transform.localScale.x > pingRange)
        {
            Destroy(gameObject);
        }
    }
}
