using UnityEngine;

public class MyCarContActive1 : MonoBehaviour
{
    public GameObject CarControl;
    public GameObject carSpawn;
    // Start is called before the first frame update
    void Start()
    {
        // Turns on the car controller and the traffic spawner at start; each target object must
        // carry that component.
        CarControl.GetComponent<MyCarController1>().enabled = true;
        carSpawn.GetComponent<CarSpawn>().enabled = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
