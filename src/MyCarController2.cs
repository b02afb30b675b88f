/*
 * Drives the player car. Each frame it moves the car forward at speed, steers it by tilt, by held
 * arrow buttons or by the Horizontal axis, keeps x near the road, and raises score and a displayed
 * speed. UI event methods only set flags or counters, which Update reads on its next run. The
 * score bands at the end of Update then set speed, engine pitch, smoke and the delaytimer of both
 * spawners. The music setting and the best score are kept in PlayerPrefs, and an Enemy trigger
 * disables the script and runs a crash coroutine that ends by switching the car object off.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyCarController2 : MonoBehaviour
{

    bool isRightButtonClicked;
    /// <summary>
    /// Chooses the steering mode each frame. True steers by device tilt and false by the two held
    /// buttons; ControllerBtm sets it from its press count.
    /// </summary>
    public bool accelerometerInput = true;
    bool isButtonClicked;

    MoveDel theMoveDel;


    bool isSpeedBtnPressed;
    bool isBrakePressed;

    public GameObject pausePanel;
    public GameObject Smoke;

    float accelerometer;
    public GameObject AccLine;
    public GameObject BtnLine;
    /// <summary>
    /// Mirrors the "music" PlayerPrefs key: 0 pauses the main sound and 1 plays it. Any other value
    /// leaves the sound as it is.
    /// </summary>
    int music;

    public GameObject arrowBtm;
    public GameObject camera1;
    public GameObject camera2;
    public AudioSource Carsound;
    public AudioSource CarsoundMain;
    public AudioSource ButtonClick;
    /// <summary>
    /// Press counts for CamChange (counter) and ControllerBtm (controllerCounter); only their
    /// parity is read.
    /// </summary>
    int counter = 0;
    int counter2 = 0;
    int controllerCounter = 0;
    public GameObject brokenPanel;

    UiManager theUiManager;

    /// <summary>
    /// Forward speed in units per second, used by Update's translate. Start sets it to 25, and the
    /// score bands rewrite it every frame that score is above zero.
    /// </summary>
    public int speed;


    Vector3 position;
    public AudioSource carCrash;
    public string levelToLoad;

    /// <summary>
    /// Grows by a base 2 per second, plus 3 more, or 8 more while the speed button is held. That
    /// gives 5 or 10 points per second in total.
    /// </summary>
    float score;
    float coin;
    float scoreForGameOver;
    /// <summary>
    /// Displayed km/hr value. It only climbs at 3 per second up to 140 and is not derived from
    /// speed.
    /// </summary>
    float myspeed = 0;
    public Text myspeedText;
    float highscore;
    public Text highscoretext;

    public Text scoreText;
  
    public Text scoreForGameOverText;


    CarSpawn1 theCarSpawn1;
    CarSpawn2 theCarSpawn2;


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

    private void Awake()
    {
        CarsoundMain.Play();
        // Stops the device screen from dimming or locking while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Start is called before the first frame update
    void Start()
    {
        theUiManager = FindObjectOfType<UiManager>();
        animator = GetComponent<Animator>();
        theMoveDel = FindObjectOfType<MoveDel>();

        

        // Defaults to 1, so music plays when no preference has been saved.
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
       

        speed = 25;
        Carsound.Play();

        theCarSpawn1 = FindObjectOfType<CarSpawn1>();
        theCarSpawn2 = FindObjectOfType<CarSpawn2>();


        // Without a saved key, highscore stays 0, so the first run's score becomes the best at
        // once.
        if (PlayerPrefs.HasKey("HighScore"))
        {
            highscore = PlayerPrefs.GetFloat("HighScore");
        }





    }

    /// <summary>
    /// Flips the saved flag, swaps the button sprite (tex1 for on, tex2 for off) and applies the
    /// new state. The key is written before being read back, so music always matches what is
    /// stored.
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

    /// <summary>
    /// These press and release pairs only set flags that Update reads. Each pair must be wired to
    /// both the down and up events, or its flag stays set.
    /// </summary>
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
    /// Crash sequence: shows the broken panel for one second of scaled time, then hands over to the
    /// UI animator and disables the car.
    /// </summary>
    IEnumerator Wait()
    {
        brokenPanel.SetActive(true);
        carCrash.Play();
        Carsound.Stop();
        yield return new WaitForSeconds(1.0f);
        brokenPanel.SetActive(false);

        theUiManager.EnableBoolAnimator(anim1);
        gameObject.SetActive(false);

    }
    /// <summary>
    /// Only colliders tagged Enemy end the run; any other trigger is ignored. The first hit turns
    /// this script off, which stops Update, so score and speed freeze and later hits are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.CompareTag("Enemy") && enabled)
        {
            enabled = false;

            AdManager.Instance.ShowVideo();
            AdManager.Instance.RemoveBanner();
            // Turning the script off does not stop coroutines started on it, so Wait still runs to
            // its end.
            StartCoroutine(Wait());
            arrowBtm.SetActive(false);
        }
    }


    /// <summary>
    /// Time scale persists across scene loads, so a 0 left by pausing is reset before loading
    /// levelToLoad.
    /// </summary>
    public void Back()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(levelToLoad);
    }


    /// <summary>
    /// Forces normal time so that the one-second scaled wait can elapse, and then freezes the game.
    /// </summary>
    IEnumerator Waitt()
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1.0f);

        Time.timeScale = 0;
    }

    /// <summary>
    /// With timeScale at 0, deltaTime is 0, so Update keeps running but movement, score and myspeed
    /// stop growing.
    /// </summary>
    public void PauseBtm()
    {
        AdManager.Instance.ShowVideo();
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void Resume()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Pauses only the engine sound; time keeps running until another call changes it.
    /// </summary>
    public void PauseBtm2()
    {
        Carsound.Pause();
    }

    public void UnPauseBtm()
    {

        Time.timeScale = 1;
        Carsound.Play();
    }

    // Update is called once per frame
    void Update()
    {

        // Only the first touch counts: its start raises speed and its end lowers it. The score
        // bands later in this frame overwrite speed, pitch and smoke whenever score is above zero.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                OnTouching();
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                OffTouching();
            }
        }
        

        accelerometer = Input.acceleration.x;

        if (accelerometerInput == false)
        {
            AccLine.SetActive(false);
            BtnLine.SetActive(true);

            SpeedUpBtn.SetActive(false);
            


            // Each band excludes both of its ends, so scores up to 100, or exactly 200, 300 and so
            // on, change nothing here. The bands after the score update run later in the same
            // frame and overwrite these values; at score 250 this sets speed 40, then the band
            // below sets 30 or 50.
            if (score > 100 && score < 200)
            {
                speed = 35;
                Carsound.pitch = 0.43f;
                theCarSpawn1.delaytimer = 5;
                theCarSpawn2.delaytimer = 2;

            }

            if (score > 200 && score < 300)
            {
                speed = 40;
                Carsound.pitch = 0.46f;
                theCarSpawn1.delaytimer = 4;
                theCarSpawn2.delaytimer = 2;

            }

            if (score > 300 && score < 400)
            {
                speed = 45;
                Carsound.pitch = 0.49f;
                theCarSpawn1.delaytimer = 3;
                theCarSpawn2.delaytimer = 2;
                Smoke.SetActive(true);

            }

            if (score > 400 && score < 500)
            {
                speed = 50;
                Carsound.pitch = 0.52f;
                theCarSpawn1.delaytimer = 3;
                theCarSpawn2.delaytimer = 1;
                Smoke.SetActive(true);
            }

            if (score > 500 && score < 600)
            {
                speed = 55;
                Carsound.pitch = 0.55f;
                theCarSpawn1.delaytimer = 2;
                theCarSpawn2.delaytimer = 1;
                Smoke.SetActive(true);

            }

            if (score > 600 && score < 1000)
            {
                speed = 60;
                Carsound.pitch = 0.55f;
                theCarSpawn1.delaytimer = 2;
                theCarSpawn2.delaytimer = 1;
                Smoke.SetActive(true);

            }

            if (score > 1000)
            {
                speed = 70;
                Carsound.pitch = 0.55f;
                theCarSpawn1.delaytimer = 2;
                theCarSpawn2.delaytimer = 1;
                Smoke.SetActive(true);

            }


            // isButtonClicked moves the car toward local +x and isRightButtonClicked toward local
            // -x, each at 15 units per second. Holding both cancels out.
            if (isButtonClicked == true)
            {
                
                transform.Translate(Vector3.right * 15 * Time.deltaTime);

            }

            if (isRightButtonClicked == true)
            {
               
                transform.Translate(Vector3.left * 15 * Time.deltaTime);
            }
        }



        // Tilt mode resets these UI objects on every frame, so showing any of them from elsewhere
        // lasts only until the next frame.
        if (accelerometerInput == true)
        {
            arrowBtm.SetActive(false);
            SpeedUpBtn.SetActive(true);
            AccLine.SetActive(true);
            BtnLine.SetActive(false);
            accelerometer = Input.acceleration.x;

            // Tilt is scaled by deltaTime, so lateral speed is the same at any frame rate. At a
            // tilt of 0.4 the car moves 30 units a second.
            transform.Translate(accelerometer * 75 * Time.deltaTime, 0, 0);
        }


        transform.Translate(0, 0, speed * Time.deltaTime);


        position = transform.position;
        // The clamp runs before the keyboard axis is added, so x can pass ±6.2 by one frame's step
        // until the next frame clamps it. At 60 fps a full axis adds about 0.33.
        position.x = Mathf.Clamp(position.x, -6.2f, 6.2f);
        position.x += Input.GetAxis("Horizontal") * 20 * Time.deltaTime;
        transform.position = position;

        // At 3 per second, myspeed reaches 140 after about 47 seconds. The cap is applied after
        // the text is written.
        myspeed += Time.deltaTime * 3 ;

        myspeedText.text = (int)myspeed + " km/hr";
        if (myspeed > 5)
        {
            // Called on every frame once myspeed passes 5, which is about 1.7 seconds into the
            // run.
            AdManager.Instance.ShowBanner();
        }
        if (myspeed > 140)
        {
            myspeed = 140;
        }

        score += Time.deltaTime * 2;
        scoreForGameOver += Time.deltaTime * 2;
        scoreText.text = ((int)score).ToString();
        highscoretext.text = ((int)highscore).ToString();
        
        scoreForGameOverText.text = ((int)score).ToString();
     

        // Writes to PlayerPrefs on every frame while the run is beating the best score.
        if (score > highscore)
        {
            highscore = score;
            PlayerPrefs.SetFloat("HighScore", highscore);


        }

        
        // Holding the speed button adds 8 per second on top of the base 2, and otherwise 3 is
        // added; reaching 200 takes 20 s held or 40 s released. These bands cover every score
        // above zero, so they decide each frame's final speed, pitch and spawn timers.
        if (score > 0 && score <=200)
        {
            
            if (isSpeedBtnPressed == true)
            {
                
                theCarSpawn1.delaytimer = 2;
                theCarSpawn2.delaytimer = 1;
                Smoke.SetActive(true);
                Carsound.pitch = 0.5f;
                speed = 40;
                score += Time.deltaTime * 8;
                
            }

            
            
            if (isSpeedBtnPressed==false)
            {
                speed = 25;
                Carsound.pitch = 0.4f;
                Smoke.SetActive(false);
                theCarSpawn1.delaytimer = 5;
                theCarSpawn2.delaytimer = 3;
                score += Time.deltaTime * 3;
            }
        }

        if (score > 200 && score <= 500)
        {
            
            if (isSpeedBtnPressed == true)
            {
                Carsound.pitch = 0.55f;
                Smoke.SetActive(true);
                theCarSpawn1.delaytimer = 2;
                theCarSpawn2.delaytimer = 1;
                speed = 50;

                score += Time.deltaTime * 8;
                
            }

            
            if (isSpeedBtnPressed == false)
            {
                Carsound.pitch = 0.45f;
                Smoke.SetActive(false);
                theCarSpawn1.delaytimer = 5;
                theCarSpawn2.delaytimer = 3;
                speed = 30;
                score += Time.deltaTime * 3;
            }
        }

        // From 500 up, these blocks never touch Smoke, so it keeps whatever an earlier step set.
        if (score > 500 && score <= 700)
        {

            if (isSpeedBtnPressed == true)
            {
                Carsound.pitch = 0.6f;
                
                theCarSpawn1.delaytimer = 2;
                theCarSpawn2.delaytimer = 1;
                speed = 60;
                

                score += Time.deltaTime * 8;
                
            }

            if (isSpeedBtnPressed == false)
            {
                speed = 40;
                Carsound.pitch = 0.46f;
                theCarSpawn1.delaytimer = 3;
                theCarSpawn2.delaytimer = 1;
                score += Time.deltaTime * 3;
            }
        }

        if (score > 700)
        {
            if (isSpeedBtnPressed == true)
            {
                Carsound.pitch = 0.65f;
                
                theCarSpawn1.delaytimer = 1;
                theCarSpawn2.delaytimer = 1;
                speed = 70;
                

                score += Time.deltaTime * 8;
                
            }


            if (isSpeedBtnPressed == false)
            {
                Carsound.pitch = 0.5f;

                theCarSpawn1.delaytimer = 3;
                theCarSpawn2.delaytimer = 1;
                speed = 40;
                score += Time.deltaTime * 3;
            }

        }



    }


    /// <summary>
    /// Values set on the start of a touch; see the note at the top of Update on when they are
    /// overwritten.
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
    /// Speed 20 lasts only until the next Update's band rewrites it, and myspeed resumes its climb
    /// from 20.
    /// </summary>
    public void Brake()
    {
        myspeed = 20;
        speed = 20;
        Carsound.pitch = 0.4f;
    }

    /// <summary>
    /// The mode follows the parity of the press count, not the current flag. Odd presses choose
    /// buttons and even presses choose tilt.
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
    /// Odd press counts show camera2 and even ones show camera1; the other camera is switched off
    /// first.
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
