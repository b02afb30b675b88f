using UnityEngine;

public class EnemyCarController : MonoBehaviour
{
    public int speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along its own negative z axis at speed units per second.
        transform.Translate(0,0, -speed*Time.deltaTime);
    }
}
