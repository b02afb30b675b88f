using UnityEngine;

public class ForAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {

        // Deactivating the alu object means each one shows the banner only once.
        if (other.gameObject.CompareTag("alu"))
        {
            other.gameObject.SetActive(false);
            AdManager.Instance.ShowBanner();
        }

    }

}
