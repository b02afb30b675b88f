/*
 * Spins its object about the vertical axis at Rotspeed degrees per second and switches car models
 * for selection. Car1, Car2 and Car3 each store their number in carSel on the DataHandler object
 * and show only their own model. Next and Before move a counter read modulo 7: step 0 shows car1,
 * step 1 shows car2, steps 2 to 6 hide both, and car3 is left as it is.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public int Rotspeed;
    public GameObject car1, car2 ,car3;
    int counter;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        

        transform.Rotate(0, Rotspeed * Time.deltaTime, 0);
    }

    public void Car1()
    {
        // The object is looked up by name on every call, and only active objects are found, so a
        // missing or inactive DataHandler object makes this line throw.
        GameObject.Find("DataHandler").GetComponent<DataHandler>().carSel = 1;
        car1.SetActive(true);
        car2.SetActive(false);
        car3.SetActive(false);
    }

    public void Car2()
    {
        GameObject.Find("DataHandler").GetComponent<DataHandler>().carSel = 2;
        car1.SetActive(false);
        car2.SetActive(true);
        car3.SetActive(false);
    }

    public void Car3()
    {
        GameObject.Find("DataHandler").GetComponent<DataHandler>().carSel = 3;
        car1.SetActive(false);
        car2.SetActive(false);
        car3.SetActive(true);
    }

    public void Next()
    {
        // The counter grows without limit and only its remainder matters; 8 gives 1, which shows
        // car2.
        counter++;

        if(counter%7==1)
        {
           car1.SetActive(false);
            car2.SetActive(true);
        }

        if (counter % 7 == 2)
        {
            
            car1.SetActive(false);
            car2.SetActive(false);
        }

        if (counter % 7 == 3)
        {
            car1.SetActive(false);
            car2.SetActive(false);
           
        }


        if (counter % 7 == 4)
        {
            car1.SetActive(false);
            car2.SetActive(false);
          
        }

        if (counter % 7 == 5)
        {

            car1.SetActive(false);
            car2.SetActive(false);
          
        }


        if (counter % 7 == 6)
        {
            car1.SetActive(false);
            car2.SetActive(false);
           
        }

        if (counter%7==0)
        {
            car1.SetActive(true);
            car2.SetActive(false);
        }



    }

    public void Before()
    {
        // Before stops at zero, so from step 0 it stays on car1 instead of wrapping to step 6.
        if (counter>0)
        {
            counter--;
        }

        if (counter % 7 == 1)
        {
            car1.SetActive(false);
            car2.SetActive(true);
        }

        if (counter % 7 == 2)
        {

            car1.SetActive(false);
            car2.SetActive(false);
        }

        if (counter % 7 == 3)
        {
            car1.SetActive(false);
            car2.SetActive(false);

        }


        if (counter % 7 == 4)
        {
            car1.SetActive(false);
            car2.SetActive(false);

        }

        if (counter % 7 == 5)
        {

            car1.SetActive(false);
            car2.SetActive(false);

        }


        if (counter % 7 == 6)
        {
            car1.SetActive(false);
            car2.SetActive(false);

        }

        if (counter % 7 == 0)
        {
            car1.SetActive(true);
            car2.SetActive(false);
        }


    }
}
