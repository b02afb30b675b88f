/*
 * Reads the chosen car number from the DataHandler object at start, then shows that car and its
 * paired object and hides the other two pairs.
 */
using UnityEngine;
using System;

[Serializable]
public partial class DataImplementer : MonoBehaviour
{
	public int carSelected  ;
	public GameObject car1;  
	public GameObject car2;  
	public GameObject car3;
	/// <summary>
	/// Paired with the cars: t shows with car1, t1 with car2, and t2 with car3.
	/// </summary>
	public GameObject t;
	public GameObject t1;
	public GameObject t2;
	
	public virtual void Start ()
	{
		carSelected=GameObject.Find("DataHandler").GetComponent<DataHandler>().carSel;
		// A value other than 1, 2 or 3 changes nothing, so all six objects keep their scene state.
		if(carSelected==1)
		{
			t.SetActive(true);
			t1.SetActive(false);
			t2.SetActive(false);

			
			car1.SetActive(true);
			car2.SetActive(false);
			car3.SetActive(false);
		}
		else if(carSelected==2)
		{
			t.SetActive(false);
			t1.SetActive(true);
			t2.SetActive(false);
			
			car1.SetActive(false);
			car2.SetActive(true);
			car3.SetActive(false);
		}
		else if(carSelected==3)
		{
			t.SetActive(false);
			t1.SetActive(false);
			t2.SetActive(true);
			
			car1.SetActive(false);
			car2.SetActive(false);
			car3.SetActive(true);
		}
	
	}
	
	public virtual void Main ()
	{

	}
}
