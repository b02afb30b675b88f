/*
 * Adds 5 points per second of scaled time to a local score and shows its whole part in two texts.
 * Changebtm flips the button sprite, showing tex2 after odd clicks and tex1 after even ones.
 * RequireComponent guarantees the Button that Start fetches into myBtm, replacing any value set in
 * the inspector.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Button))]
public class Score : MonoBehaviour
{
    public GameObject car;
    float score;
    float scoreForGameOver;
    float distance;
    public Text distanceText;

    MyCarController theCarController;
    public Text scoreText;
    public Text scoreForGameOverText;

    public Button myBtm;
    public Sprite tex1;
    public Sprite tex2;
    public GameObject panel;
    int counter;

    // Start is called before the first frame update
    void Start()
    {
        myBtm = GetComponent<Button>();
        theCarController = GetComponent<MyCarController>();

    }

    // Update is called once per frame
    void Update()
    {
        
        score += Time.deltaTime*5;
        scoreForGameOver += Time.deltaTime * 5;
        scoreText.text = ((int)score).ToString();
        scoreForGameOverText.text = ((int)score).ToString();

    }

    public void Changebtm()
    {
        counter++;

        if (counter% 2==0)
        {
            myBtm.image.overrideSprite = tex1;
        }

        else
        {
            myBtm.image.overrideSprite = tex2;
        }
    }
}
