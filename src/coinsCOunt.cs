/*
 * Counts coins touched by this object's trigger: each coin-tagged collider is hidden and adds 10,
 * and the total is shown on three text labels. The count starts at 0 and is not saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class coinsCOunt : MonoBehaviour
{
    public Text countText;
    public Text countText2;
    public Text countText3;
    
    private int count;
    // Start is called before the first frame update
    void Start()
    {
        SetCountText();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("coin"))
        {
            col.gameObject.SetActive(false);
            count = count + 10;
            SetCountText();
        }
     }  

    void SetCountText()
    {
        countText.text = count.ToString();
        countText2.text = count.ToString();
        countText3.text = count.ToString();
    }
}
