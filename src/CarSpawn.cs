using UnityEngine;

public class CarSpawn : MonoBehaviour
{
    public GameObject[] cars;

    int carNo;
    private float timer;



    public float delaytimer = 1.0f;


    // Start is called before the first frame update
    void Start()
    {
        timer = delaytimer;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        if(timer <= 0)
        {
            // Cars appear anywhere from x -5.4 to 5.4, at the spawner's own height and depth.
            Vector3 positionChanger = new Vector3(Random.Range(-5.4f,5.4f), transform.position.y, transform.position.z);

            // The integer Range excludes its maximum, so this gives 0 to 5 and cars needs at least
            // six entries.
            carNo = Random.Range(0, 6);

            Instantiate(cars[carNo], positionChanger, transform.rotation);

            // The timer is reset rather than carried over, so there is at most one car per
            // delaytimer seconds.
            timer = delaytimer;

        }
        
    }
}
