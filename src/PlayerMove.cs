using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerMove : MonoBehaviour
{
    
    public Vector3 pingLoc;
    public bool pinging;
    public float curSpeed = 5f;
    void Update()
    {
        CharacterController cc = GetComponent<CharacterController>();
        Vector3 movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            // Dividing by an input length over 1 cancels out diagonal speed-up, e.g. (1,1) gives
            // 5/1.414, about 3.54 per axis; gentler input stays slower.
            curSpeed = 5 / Mathf.Max(1, Mathf.Sqrt(Mathf.Pow(Input.GetAxis("Horizontal"), 2) + Mathf.Pow(Input.GetAxis("Vertical"), 2)));
        } else
        {
            curSpeed = 5;
        }
        cc.SimpleMove(movement * curSpeed);
        if (Input.GetKeyDown(KeyCode.Space))
        {
            pingLoc = this.transform.position;
            pinging = true;
        }
    }
}
