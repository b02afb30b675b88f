using UnityEngine;

public class CoinRotate : MonoBehaviour
{
    public int rotSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns about the local z axis at rotSpeed degrees per second, whatever the frame rate.
        transform.Rotate(0, 0, Time.deltaTime * rotSpeed);
    }
}
