/*
 * Drives the car for a timed run, with the same per-frame forward motion, tilt or button steering,
 * score tiers, km/hr readout and PlayerPrefs high score as the endless mode. A countdown starts at
 * 61 seconds; when it runs out, the car is hidden and the game-over animator starts. Holding the
 * speed-up button in the higher tiers also lowers theCarSpawn.delaytimer. The public UI handlers
 * set flags, swap cameras, play sounds or change Time.timeScale, and Update reads the flags on the
 * next frame. An "Enemy" trigger hit and the timer running out both hide the Congratulation object
 * and turn this script off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyCarController1 : MonoBehaviour {
    bool isRightButtonClicked;
    bool isButtonClicked;
    public GameObject Congratulation;
    MoveDel theMoveDel;
    bool isSpeedBtnPressed;
    bool isBrakePressed;
    public GameObject pausePanel;
    float accelerometer;
    public GameObject Smoke;
    public GameObject AccLine;
    public GameObject BtnLine;
    public GameObject car;
    int music;
    /// <summary>
    /// Seconds left in the run. It counts down with scaled time, so it stops while time is frozen.
    /// </summary>
    float timer;
    public Text timerText;
    public GameObject arrowBtm;
    public GameObject camera1;
    public GameObject camera2;
    public AudioSource Carsound;
    public AudioSource CarsoundMain;
    public AudioSource ButtonClick;
    int counter;
    int counter2;
    int controllerCounter;
    public GameObject brokenPanel;
    UiManager theUiManager;
    public int speed;
    Vector3 position;
    public GameObject panel;
    public AudioSource carCrash;
    public string levelToLoad;
    float score;
    float coin;
    float scoreForGameOver;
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

        // The music starts playing before Start applies the saved preference, which may pause it
        // again.
        CarsoundMain.Play();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Use this for initialization
    void Start()
    {
        theUiManager = FindObjectOfType<UiManager>();
        animator = GetComponent<Animator>();


        theMoveDel = FindObjectOfType<MoveDel>();

        // Starting at 61 makes the first frame show "60 sec", because (int)(61 - deltaTime) is 60.
        timer = 61;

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

        // Base speed for the unboosted first tier; the tiers in Update reset speed to this value
        // while the score is at most 200.
        speed = 20;

        Carsound.Play();

        theCarSpawn = FindObjectOfType<CarSpawn>();

        // The record uses the "HighScore" key, the same key MyCarController reads and writes, so
        // both modes share one record.
        if (PlayerPrefs.HasKey("HighScore"))
        {
            highscore = PlayerPrefs.GetFloat("HighScore");
        }

    }
    /// <summary>
    /// Flips the saved music preference between 1 and 0, updates myBtm's sprite to tex1 for on or
    /// tex2 for off, then plays or pauses the main music to match.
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
    IEnumerator Wait()
    {
        // This coroutine keeps running after OnTriggerEnter turns the script off, because a
        // disabled script's coroutines continue; it ends by deactivating the GameObject.
        brokenPanel.SetActive(true);
        carCrash.Play();
        Carsound.Stop();
        // Scaled-time wait: freezing time during it keeps the broken panel showing until time runs
        // again.
        yield return new WaitForSeconds(1f);
        brokenPanel.SetActive(false);
        // The crash path hands anim1 to UiManager.EnableBoolAnimator, the same call the timer
        // expiry makes.
        theUiManager.EnableBoolAnimator(anim1);
        this.gameObject.SetActive(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only the first hit counts: turning this script off stops driving and scoring during
        // the crash wait.
        if (other.gameObject.CompareTag("Enemy") && enabled)
        {
            enabled = false;
            AdManager.Instance.ShowVideo();
            AdManager.Instance.RemoveBanner();
            // Congratulation is hidden on a crash as well as when time runs out.
            Congratulation.SetActive(false);
            StartCoroutine(Wait());
            arrowBtm.SetActive(false);
        }
    }
    public void Back()
    {
        // Time.timeScale persists across scene loads, so it is set back to 1 before the new scene
        // loads.
        Time.timeScale = 1;
        SceneManager.LoadScene(levelToLoad);
    }
    /// <summary>
    /// Runs time normally for one scaled second, then sets Time.timeScale to 0.
    /// </summary>
    IEnumerator Waitt()
    {

        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Shows a video ad, pauses the engine sound and freezes time. Resume restores the time scale
    /// but not the sound; UnPauseBtm does both.
    /// </summary>
    public void PauseBtm()
    {
       AdManager.Instance.ShowVideo();

        pausePanel.SetActive(true);
        Carsound.Pause();
        Time.timeScale = 0;
    }
    public void Resume()
    {

        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }
    public void PauseBtm2()
    {



    }
    public void UnPauseBtm()
    {
        Time.timeScale = 1;
        Carsound.Play();
    }

    // Update is called once per frame
    void Update()
    {

        // The countdown runs first, so the expiry check below sees this frame's time.
        timer -= Time.deltaTime;

        // On expiry the timer is pinned at 0, the car is hidden and this script turns off, so the
        // score stops rising after this frame.
        if (timer < 0)
        {
            enabled = false;
            Congratulation.SetActive(false);
            car.SetActive(false);
            theUiManager.EnableBoolAnimator(anim1);
            timer = 0;
        }
        // The cast truncates, so with 0.9 seconds left the text reads "0 sec".
        timerText.text = (int)timer + " sec";


        accelerometer = Input.acceleration.x;


        // Button steering sets speed and pitch from the score before the forward move, overriding
        // what the tiers set on the previous frame. A score exactly on a boundary such as 300
        // matches no branch and keeps the previous values.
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

            // Each held flag moves the car 15 units a second, OnButtonClick toward +x and
            // OnRightButtonClick toward -x; holding both cancels out.
            if (isButtonClicked)
            {

                transform.Translate(Vector3.right * 15 * Time.deltaTime);
            }

            if (isRightButtonClicked)
            {

                transform.Translate(Vector3.left * 15 * Time.deltaTime);

            }

        }

        if (accelerometerInput == true)
        {
            arrowBtm.SetActive(false);
            SpeedUpBtn.SetActive(true);
            AccLine.SetActive(true);
             BtnLine.SetActive(false);

            accelerometer = Input.acceleration.x;
            // Tilt steering is scaled by deltaTime (75 units a second at a tilt of 1), so it keeps
            // the same rate at any frame rate and stops while paused.
            transform.Translate(accelerometer * 75 * Time.deltaTime, 0, 0);


        }
        // Forward move along local z, then x is clamped to the range -5.45 to 5.2. The keyboard
        // axis step is added after the clamp, so it is pulled back into range only on the next
        // frame.
        transform.Translate(0, 0, speed * Time.deltaTime);
        position = transform.position;
        position.x = Mathf.Clamp(position.x, -5.45f, 5.2f);
        position.x += Input.GetAxis("Horizontal") * 20 * Time.deltaTime;
        transform.position = position;

        // The readout passes 5 after about 1.7 seconds and reaches its 140 cap after about 47
        // seconds.
        myspeed += Time.deltaTime * 3;

        myspeedText.text = (int)myspeed + " km/hr";








        if (myspeed > 5)
        {
            AdManager.Instance.ShowBanner();

        }

        if (myspeed > 140)
        {
            myspeed = 140;
        }

        // Base gain of 2 a second; the tiers below add 3, or 8 when boosting. In a 60-second run
        // without boosting, the score reaches about 300 (5 × 60).
        score += Time.deltaTime * 2;
        scoreForGameOver += Time.deltaTime * 2;




        scoreText.text = ((int)score).ToString();

        // Shown before this frame's record check, so it lags one frame behind a new record.
        highscoretext.text = ((int)highscore).ToString();

        scoreForGameOverText.text = ((int)score).ToString();


        // The record is saved to PlayerPrefs on every frame the score stays ahead.
        if (score > highscore)
        {
            highscore = score;

            PlayerPrefs.SetFloat("HighScore", highscore);
        }


        // Each tier raises the score it was tested on, so on the frame the score crosses 200, 500
        // or 700 the next tier also matches and adds its gain again.
        if (score > 0 && score <= 200)
        {
            
            if (isSpeedBtnPressed)
            {
                Carsound.pitch = 0.5f;
                Smoke.SetActive(true);
                speed = 40;
                 score += Time.deltaTime * 8f;
            }



            if (!isSpeedBtnPressed)
            {
                speed = 20;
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
                // While the button is held, the boosted tiers set theCarSpawn.delaytimer: 0.7 here
                // and 0.5 above 500. The value stays after release until another assignment
                // changes it.
                theCarSpawn.delaytimer = 0.7f;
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
                Smoke.SetActive(true);
                Carsound.pitch = 0.6f;
                theCarSpawn.delaytimer = 0.5f;
                speed = 60;
                score += Time.deltaTime * 8f;
            }



            if (!isSpeedBtnPressed)
            {
                speed = 40;
                Carsound.pitch = 0.46f;
                Smoke.SetActive(false);
                score += Time.deltaTime * 3;
            }

           
        }

        if (score > 700)
        {

            if (isSpeedBtnPressed)
            {
                Carsound.pitch = 0.65f;
                Smoke.SetActive(true);
                speed = 70;
                score += Time.deltaTime * 8f;
            }



            if (!isSpeedBtnPressed)
            {
                Carsound.pitch = 0.5f;
                Smoke.SetActive(false);
                speed = 40;
                score += Time.deltaTime * 3;
            }
        }





    }






    /// <summary>
    /// Drops the readout and speed to 20, but the next Update reapplies the tier speed, and the
    /// readout climbs again at 3 a second.
    /// </summary>
    public void Brake()
    {
        myspeed = 20f;
        speed = 20;
        Carsound.pitch = 0.4f;
    }


  
    /// <summary>
    /// Odd presses switch to button steering and show the arrows; even presses return to tilt.
    /// Update reapplies the guide lines and the speed-up button every frame from
    /// accelerometerInput.
    /// </summary>
    public void ControllerBtm()
    {
        controllerCounter++;
        if (controllerCounter % 2 == 1)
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
    
    public void ButtonClickSound()
    {
        ButtonClick.Play();

    }
    /// <summary>
    /// Alternates between the two cameras, starting with camera2 on the first press.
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
