using UnityEngine;
using UnityEngine.UI;

public class MoveDel : MonoBehaviour {

    public Text countText;
    public GameObject DisapperbtmSNow, DisapperbtmCity;
    public Text countText2;
    public GameObject player;
    public AudioSource CashCollect;
    public AudioSource coinpickup;
    public GameObject Congratulation;

    

    public int coin;
    private int totalCount;

    // Use this for initialization
    void Start () {

        // A missing key reads as 0, so a new or reset save starts with no coins.
        coin = PlayerPrefs.GetInt("Coinscount");

        

        SetCountText();	
		
	}
	
	// Update is called once per frame
	void Update () {

        
        
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("coin"))
        {
            coinpickup.Play();
            col.gameObject.SetActive(false);
            coin = coin + 10;

            // Saved on every pickup, so the coins survive quitting in the middle of a run.
            PlayerPrefs.SetInt("Coinscount", coin);// ACTUAL STUFF
            
            SetCountText();
        }
        
    } 

    void OnTriggerExit(Collider other)
    {
        // Leaving the torratix trigger finishes the level and adds 100 coins, for example 240
        // becomes 340, which are saved at once.
        if(other.gameObject.CompareTag("torratix"))
        {
            Congratulation.SetActive(true);
            coin = coin + 100;

            countText.text = coin.ToString();

            PlayerPrefs.SetInt("Coinscount", coin);// ACTUAL STUFF
        }
    }



    //City
    public void CityCheck()
    {
        
        // The city costs 5000 coins; with less, nothing happens. For example, 5200 leaves 200 and
        // sets Level2 to 1, which Buy then reads.
        if(coin >= 5000)   
       {
           CashCollect.Play();
           coin = coin - 5000;

           PlayerPrefs.SetInt("Coinscount", coin);

           countText.text = coin.ToString();

           PlayerPrefs.SetInt("Level2",1);
        }
         
    }

    /// <summary>
    /// Once the keys are deleted, later reads fall back to their defaults, so coins and both levels
    /// count as 0; the coins held here go to 0 too, so the next save keeps the reset.
    /// </summary>
    public void Reset()
    {
        coin = 0;
        PlayerPrefs.DeleteKey("Coinscount");
        PlayerPrefs.DeleteKey("Level1");
        PlayerPrefs.DeleteKey("Level2");
        PlayerPrefs.DeleteKey("HighScore");//ACTUAL
        countText.text = "0";
    }


    void SetCountText()
    {
        countText.text = coin.ToString();
        countText2.text = coin.ToString();
    }
}
