/*
 * Drives an endless-runner car each frame. The car moves forward at a speed chosen from the
 * running score and the speed-up button, and it steers sideways by tilt or by on-screen buttons.
 * It also shows a km/hr readout and keeps a score that is saved as the high score through
 * PlayerPrefs. The public handlers are called from the UI; they set flags, swap cameras, toggle
 * audio or change Time.timeScale, and Update reads the flags on the next frame. A trigger hit from
 * an "Enemy"-tagged collider turns this script off and runs the crash coroutine, which ends with
 * the game-over animator and deactivates the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyCarController : MonoBehaviour {
    public GameObject Car;
    /// <summary>
    /// Set by OnRightButtonClick and cleared by OnRightButtonRelease; in button mode, while set, it
    /// moves the car toward -x.
    /// </summary>
    bool isRightButtonClicked;
    /// <summary>
    /// Set by OnButtonClick and cleared by OnButtonRelease; in button mode, while set, it moves the
    /// car toward +x.
    /// </summary>
    bool isButtonClicked;
    MoveDel theMoveDel;
    /// <summary>
    /// Held state of the speed-up button. The score tiers in Update read it each frame to pick the
    /// faster speed, the higher pitch and the larger score gain.
    /// </summary>
    bool isSpeedBtnPressed;
    bool isBrakePressed;
    public GameObject pausePanel;
    public GameObject Smoke;
    float accelerometer;
    public GameObject AccLine;
    public GameObject BtnLine;
    /// <summary>
    /// Stored music preference, 1 for on and 0 for off; Music() only toggles when it holds one of
    /// these two values.
    /// </summary>
    int music;
    public GameObject arrowBtm;
    public GameObject camera1;
    public GameObject camera2;
    public AudioSource Carsound;
    public AudioSource MenuAudio;
    public AudioSource CarsoundMain;
    public AudioSource ButtonClick;
    int counter;
    int counter2;
    /// <summary>
    /// Counts ControllerBtm presses: odd counts mean button steering and even counts mean tilt
    /// steering.
    /// </summary>
    int controllerCounter;
    int musicCounter;
    public GameObject brokenPanel;
    UiManager theUiManager;
    /// <summary>
    /// Forward speed in units per second along local z. It is reassigned every frame by the score
    /// tiers and also set by touch and by Brake.
    /// </summary>
    public int speed;
    Vector3 position;
    public AudioSource carCrash;
    public string levelToLoad;
    float score;
    float coin;
    float scoreForGameOver;
    /// <summary>
    /// Shown speed in km/hr. It rises 3 a second on its own, separate from speed, and is capped at
    /// 140.
    /// </summary>
    float myspeed;
    public Text myspeedText;
    float highscore;
    public Text highscoretext;
    public Text scoreText;
    public Text scoreForGameOverText;
    CarSpawn theCarSpawn;
    public GameObject UnpauseBtm;
    Animator animator;
    public Animator anim1;
    public GameObject SettingBtm;
    public GameObject SettingBtm1;
    public GameObject SpeedUpBtn;
    public Button myBtm;
    public Sprite tex1;
    public Sprite tex2;
    public GameObject MenuBtm;
 

    /// <summary>
    /// Tilt steering is the default; ControllerBtm flips this flag.
    /// </summary>
    public bool accelerometerInput = true;


    private void Awake()
    {
        
        // The main music starts here, before Start reads the stored preference, so Start may pause
        // it again in the same opening frames.
        CarsoundMain.Play();
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Use this for initialization
    void Start () {
        theUiManager = FindObjectOfType<UiManager>();
        animator = GetComponent<Animator>();

        theMoveDel = FindObjectOfType<MoveDel>();

        // The default is 1, so music is on when no preference has been saved.
        music = PlayerPrefs.GetInt("music", 1);

        if (music == 0)
        {

            CarsoundMain.Pause();
        }
        else if (music == 1)
        {

            CarsoundMain.Play();
        }

        Carsound.pitch = 0.4f;

        // Base forward speed for the first tier when the speed-up button is not held.
        speed = 25;

        
        Carsound.Play();
        
        theCarSpawn = FindObjectOfType<CarSpawn>();

        // Without a saved key, highscore stays 0, so the first run saves a record as soon as the
        // score passes 0.
        if (PlayerPrefs.HasKey("HighScore"))
        {
            highscore = PlayerPrefs.GetFloat("HighScore");
        }

    }
    /// <summary>
    /// Flips the stored preference between 1 and 0 and shows tex1 for on or tex2 for off on myBtm.
    /// It then plays or pauses the main music to match the value just read back.
    /// </summary>
    public void Music()
    {
        if (music == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            music = PlayerPrefs.GetInt("music");

            myBtm.image.overrideSprite = tex1;

        }
        else if (music == 1)
        {
            PlayerPrefs.SetInt("music", 0);
            music = PlayerPrefs.GetInt("music");

            myBtm.image.overrideSprite = tex2;
        }
      
        if (music == 0)
        {

            CarsoundMain.Pause();
        }
        else if (music == 1)
        {

            CarsoundMain.Play();
        }
    }
    public void OnBtnPressed()
    {
        isSpeedBtnPressed = true;
    }
    public void OnBtnRelease()
    {
        isSpeedBtnPressed = false;
    }
    public void OnBrakePressed()
    {
        isBrakePressed = true;
    }
    public void OnBrakeRealese()
    {
        isBrakePressed = false;
    }
    public void OnRightButtonClick()
    {
        isRightButtonClicked = true;
    }

    public void OnRightButtonRelease()
    {
        isRightButtonClicked = false;
    }
    public void OnButtonClick()
    {
        isButtonClicked = true;
    }

    public void OnButtonRelease()
    {
        isButtonClicked = false;
    }
   /// <summary>
   /// Crash sequence: shows the broken panel for one second, then hands over to the game-over
   /// animator and deactivates this car.
   /// </summary>
   IEnumerator Wait()
    {
        // The coroutine keeps running after OnTriggerEnter sets enabled to false, because turning
        // a script off does not stop its coroutines; deactivating the GameObject is its last step.
        brokenPanel.SetActive(true);
        carCrash.Play();
        Carsound.Stop();
        // WaitForSeconds counts scaled time, so if time is frozen by PauseBtm during this second,
        // the broken panel stays until time runs again.
        yield return new WaitForSeconds(1f);
        brokenPanel.SetActive(false);
        theUiManager.EnableBoolAnimator(anim1);
        this.gameObject.SetActive(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy") && enabled)
        {
            // The first "Enemy"-tagged collider plays a video ad and removes the banner before the
            // crash sequence. Turning this script off stops Update, so the car no longer drives or
            // scores, and a later hit during the crash wait is ignored.
            enabled = false;
            AdManager.Instance.ShowVideo();
            AdManager.Instance.RemoveBanner();
            StartCoroutine(Wait());
            arrowBtm.SetActive(false);
        }
    }
    /// <summary>
    /// Time.timeScale carries over into the next scene, so it is set back to 1 first; a load from
    /// the frozen pause panel would otherwise start the scene frozen.
    /// </summary>
    public void Back()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(levelToLoad);
    }
    /// <summary>
    /// Lets time run at normal speed for one scaled second, then freezes it by setting
    /// Time.timeScale to 0.
    /// </summary>
    IEnumerator Waitt()
    {

        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
    }
   
     /// <summary>
     /// With the time scale at 0, Time.deltaTime is 0, so Update still runs but the car, the score
     /// and the readout stop changing until Resume sets the scale back to 1.
     /// </summary>
     public void PauseBtm()
    {
       
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }
    public void Resume()
    {

        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// PauseBtm2 and UnPauseBtm only pause and resume the engine sound; the time scale is left to
    /// PauseBtm and Resume.
    /// </summary>
    public void PauseBtm2()
    {
        Carsound.Pause();

    }
    public void UnPauseBtm()
    {

        Carsound.Play();
    }

    // Update is called once per frame
    void Update () {




        // Only the first touch is read. Its Began phase applies the boost values once, and its
        // Ended phase applies the slow values once.
        if (Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                OnTouching();
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                OffTouching();
            }
        }

        accelerometer = Input.acceleration.x;


        // Button steering shows the button guide line and hides the speed-up button. It sets speed
        // and pitch from the score, and above 300 it also lowers theCarSpawn.delaytimer. This runs
        // before the forward move, so it overrides what the score tiers set on the previous frame.
        // At a score of 250, for example, the car moves at 40, not 30. A score exactly on a
        // boundary such as 200 matches no branch and keeps the previous values.
        if (accelerometerInput == false)
        {
            AccLine.SetActive(false);
            BtnLine.SetActive(true);
            SpeedUpBtn.SetActive(false);
            if (score > 100 && score < 200)
            {
                speed = 35;
                Carsound.pitch = 0.43f;
            }
            if (score > 200 && score < 300)
            {
                speed = 40;
                Carsound.pitch = 0.46f;
            }
            if (score > 300 && score < 400)
            {
                speed = 45;
                Carsound.pitch = 0.49f;
                theCarSpawn.delaytimer = 0.85f;
            }
            if (score > 400 && score < 500)
            {
                speed = 50;
                Carsound.pitch = 0.52f;
                theCarSpawn.delaytimer = 0.7f;
            }
            if (score > 500 && score < 600)
            {
                speed = 55;
                Carsound.pitch = 0.55f;
                theCarSpawn.delaytimer = 0.6f;
            }
            if (score > 600 && score < 1000)
            {
                speed = 60;
                Carsound.pitch = 0.55f;
                theCarSpawn.delaytimer = 0.55f;
            }
            if (score > 1000)
            {
                speed = 70;
                Carsound.pitch = 0.55f;
                theCarSpawn.delaytimer = 0.5f;
            }


            // Both flags can be held at once, and then the two 15-units-a-second moves cancel out.
            if (isButtonClicked)
            {

                transform.Translate(Vector3.right * 15 * Time.deltaTime);
            }

            if (isRightButtonClicked)
            {

                transform.Translate(Vector3.left * 15 * Time.deltaTime);

            }
         
        }
       
        // Tilt mode sets its UI every frame: the arrows and the button guide line are hidden, and
        // the speed-up button and the tilt guide line are shown.
        if(accelerometerInput == true)
        {
            arrowBtm.SetActive(false);
            SpeedUpBtn.SetActive(true);
            AccLine.SetActive(true);
            BtnLine.SetActive(false);
            accelerometer = Input.acceleration.x;
            // Tilt moves 75 units a second at a tilt of 1 (2.5 a frame at 30 frames a second),
            // whatever the frame rate; for example, a tilt of 0.2 moves 15 units a second.
            transform.Translate(accelerometer * 75 * Time.deltaTime, 0, 0);
            

        }

        // The car moves forward along local z, then x is clamped to the range -5.45 to 5.2. The
        // keyboard Horizontal axis step (20 units a second) is added after the clamp, so that step
        // is brought back into range only on the next frame.
        transform.Translate(0, 0, speed * Time.deltaTime);
        position = transform.position;
        position.x = Mathf.Clamp(position.x , -5.45f, 5.2f);
        position.x += Input.GetAxis("Horizontal") * 20 * Time.deltaTime;
        transform.position = position;

        // The readout passes 5 after about 1.7 seconds (5 / 3) and reaches the 140 cap after about
        // 47 seconds (140 / 3).
        myspeed += Time.deltaTime * 3;

        myspeedText.text = (int)myspeed + " km/hr";

       
        if (myspeed > 5)
        {
            // Called every frame once the shown speed passes 5, until a crash turns this script
            // off.
            AdManager.Instance.ShowBanner();

        }

        if(myspeed > 140)
        {
            myspeed = 140;
        }

        // The base gain is 2 points a second. The tier blocks below add 3 more, or 8 with the
        // speed-up button held, so the score rises 5 or 10 points a second; for example, 200
        // points take 40 or 20 seconds.
        score += Time.deltaTime * 2;
        scoreForGameOver += Time.deltaTime * 2;




        scoreText.text = ((int)score).ToString();

        // highscoretext is set before this frame's record check, so while a new record is being
        // set it trails the score by one frame.
        highscoretext.text = ((int)highscore).ToString();

        scoreForGameOverText.text = ((int)score).ToString();


        // While the score stays ahead, the record is written to PlayerPrefs on every frame.
        if (score > highscore)
        {
            highscore = score;

            PlayerPrefs.SetFloat("HighScore", highscore);
        }


        // The tiers are tested in order against a score that each one raises. On the frame the
        // score crosses 200, 500 or 700, two tiers can both match and add their gain twice.
        if (score > 0 && score <= 200)
        {
            if (isSpeedBtnPressed)
            {
                // Smoke is switched on and off only in the first two tiers; above 500 this block
                // leaves Smoke as it was.
                Smoke.SetActive(true);
                Carsound.pitch = 0.5f;
                speed = 40;
                score += Time.deltaTime * 8f;
            }
                
            
            if (!isSpeedBtnPressed)
            {
                speed = 25;
                Carsound.pitch = 0.4f;
                Smoke.SetActive(false);
                score += Time.deltaTime * 3;
            }


           
        }

        if (score > 200 && score <= 500)
        {
           
            if (isSpeedBtnPressed)
            {
                Carsound.pitch = 0.55f;
                Smoke.SetActive(true);
                speed = 50;
                 score += Time.deltaTime * 8f;
            }



            if (!isSpeedBtnPressed)
            {
                Carsound.pitch = 0.45f;
                Smoke.SetActive(false);
                speed = 30;
                score += Time.deltaTime * 3;
            }



           
        }

        if (score > 500 && score <= 700)
        {
           
            if (isSpeedBtnPressed)
            {
                Carsound.pitch = 0.6f;
                speed = 60;
                 score += Time.deltaTime * 8f;
            }



            if (!isSpeedBtnPressed)
            {
                speed = 40;
                Carsound.pitch = 0.46f;
                score += Time.deltaTime * 3;
            }



           

            
        }
       
        if (score > 700)
        {
            
            if (isSpeedBtnPressed)
            {
                Carsound.pitch = 0.65f;
                speed = 70;
                score += Time.deltaTime * 8f;
            }



            if (!isSpeedBtnPressed)
            {
                Carsound.pitch = 0.5f;
                speed = 40;
                score += Time.deltaTime * 3;
            }
        }

       
    }
    /// <summary>
    /// These values drive only the forward move of the frame where the touch begins. The score
    /// tiers later in the same Update assign speed and pitch again. In button mode, the score
    /// ranges assign speed even before the move.
    /// </summary>
    void OnTouching()
    {
        speed = 60;
        Carsound.pitch = 0.6f;
        Smoke.SetActive(true);
    }
    void OffTouching()
    {
        speed = 20;
        Carsound.pitch = 0.5f;
        Smoke.SetActive(false);
    }
    /// <summary>
    /// Sets the readout to 20 and speed to 20. The next Update reapplies the tier speed, and the
    /// readout climbs again at 3 a second.
    /// </summary>
    public void Brake()
    {
        myspeed = 20f;
        speed = 20;
        Carsound.pitch = 0.4f;
    }


	/// <summary>
	/// Odd presses switch to button steering and show the arrow buttons; even presses return to
	/// tilt. Update reapplies the guide lines and the speed-up button every frame from
	/// accelerometerInput.
	/// </summary>
	public void ControllerBtm(){
		controllerCounter++;
		if(controllerCounter % 2 == 1)
		{
			accelerometerInput = false;
			BtnLine.SetActive(true);
            arrowBtm.SetActive(true);
        }
        else
        {
            accelerometerInput = true;
            AccLine.SetActive(false);
            arrowBtm.SetActive(false);

        }
 
    }
    /// <summary>
    /// Toggles the menu music on its own counter, pausing on the first press and playing on the
    /// next; it does not change the saved music preference.
    /// </summary>
    public void Musicoo()
    {
        musicCounter++;
        if (musicCounter % 2 == 1)
        {
            MenuAudio.Pause();
        }
        else
        {
            MenuAudio.Play();
        }

    }
  public void ButtonClickSound()
    {
        ButtonClick.Play();

    }
    /// <summary>
    /// Alternates the two cameras: the first press switches to camera2, the second back to camera1,
    /// and so on.
    /// </summary>
    public void CamChange()
    {
        counter++;
        if (counter % 2 == 1)
        {
            camera1.SetActive(false);
            camera2.SetActive(true);
        }
        else
{
            camera2.SetActive(false);
            camera1.SetActive(true);

        }
    }

}
