using UnityEngine;

public class MyCarContActive2 : MonoBehaviour
{
    public GameObject CarControl;
    public GameObject carSpawn;
    // Start is called before the first frame update
    void Start()
    {
        // Turns on the car controller and the traffic spawner at start; each target object must
        // carry that component.
        CarControl.GetComponent<MyCarController2>().enabled = true;
        carSpawn.GetComponent<CarSpawn2>().enabled = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
