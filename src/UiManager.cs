using UnityEngine;
using UnityEngine.SceneManagement;

public class UiManager : MonoBehaviour
{
    // укзаывает что нужен AudioSource
    public AudioSource ButtonClick;

    public GameObject LocationPanel;
    public GameObject InstPanel;
    public GameObject ExitPanel;
    public GameObject SettingPanel;

    // Local's GOs
    public GameObject VillGameObj;
    public GameObject SnowGameObj;
    public GameObject CityGameObj;

    // авто экземпляр
    public GameObject CarControl;
    public GameObject carSpawn;

    // активный авто в меню 
    public GameObject CarContActive;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // при нажатии на ескейп в меню
        // открывает exit panel
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is also what the Android back button sends; hiding these two panels leaves
            // the exit panel in view.
            LocationPanel.SetActive(false);
            InstPanel.SetActive(false);
            ExitPanel.SetActive(true);
        }
    }

    // при нажатии на yes, закрывает приложения
    public void Yes(){
        ButtonClick.Play();
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    // при нажатии на No, закрывает панель в меню
    public void No(){
        // воспроизводит звук при нажатии
        ButtonClick.Play();
        ExitPanel.SetActive(false);
    }

    public void DisableBoolAnimator(Animator anim){
        // The name must match a bool parameter in the animator's controller.
        anim.SetBool("IsDisplayed", false);
    }

    public void EnableBoolAnimator(Animator anim){
        anim.SetBool("IsDisplayed", true);
    }
    
    // при нажатиии на Play, открывает меню с локацией
    public void Play(){
        LocationPanel.SetActive(true);
    }

    // назад к меню локации
    public void LocationBack()
    {
        LocationPanel.SetActive(false);
    }

    // при нажатиии на инструкцию, открывает панель инструкции
    public void Instruction()
    {
        ButtonClick.Play();
        InstPanel.SetActive(true);
    }

    // назад к инструкции
    public void InstructionBack()
    {
        InstPanel.SetActive(false);
    }

    // открывает панель настроек
    public void Setting()
    {
        SettingPanel.SetActive(true);
    }

    // назад к настройкам
    public void SettingBack()
    {
        SettingPanel.SetActive(false);
    }

    // возвращает назад в меню
    public void Menu()
    {
        ButtonClick.Play();
        AdManager.Instance.RemoveBanner();
        SceneManager.LoadScene("Menu");
    }

    // добавлял для возвращения, чтобы при переходе с минимального таймера
    //  - в основном меню, не оставалась отлеживать фрейм
    public void Menu2()
    {
        // LoadScene takes effect at the end of the frame, so the lines below still run.
        SceneManager.LoadScene("Menu");
        AdManager.Instance.RemoveBanner();

        // Time.timeScale is global and survives scene loads, so a paused game would reach the menu
        // frozen without this reset.
        Time.timeScale = 1;
    }

    // при нажатии на перейти, загружает сцену с локой
    public void Location(){
        // Resets time scale because Pause may have left it at 0, and that value carries into the
        // next scene.
        Time.timeScale = 1;
        // Scene names must match scenes added to the build settings.
        SceneManager.LoadScene("Location");
    }

    // активация в главном меню
    public void CarChoose(){
        // Loads by build index, so the scene order in the build settings decides what opens.
        SceneManager.LoadScene(4);
    }

    // при нажатии на выход, открывает панель с выходом
    public void Quit()
    {
        AdManager.Instance.ShowVideo();
        ExitPanel.SetActive(true);
        ButtonClick.Play();
    }

    // Panel locals (ручная активация после выбора локации)
    public void City()
    {
        Time.timeScale = 1;
        CityGameObj.SetActive(true);
    }

    public void Cityoff()
    {
        Time.timeScale = 1;
        CityGameObj.SetActive(false);
    }
    // City location
    public void MainCity()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("City");
    }

    public void MainCityTimer()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("City 1");
    }

    public void City2way()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("City 2way");
    }

    public void Village()
    {
        Time.timeScale = 1;
        VillGameObj.SetActive(true);
    }

    public void Village2way()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Hill 2way");
    }

    public void Villageoff()
    {
        Time.timeScale = 1;
        VillGameObj.SetActive(false);
    }

    // Village location
    public void MainVillage()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Hill");
    }

    public void MainVillageTimer()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Hill 1");
    }

    public void Snow()
    {
        Time.timeScale = 1;
        SnowGameObj.SetActive(true);
    }

    public void Snowoff()
    {
        Time.timeScale = 1;
        SnowGameObj.SetActive(false);
    }

    // Snow location
    public void MainSnow(){
        Time.timeScale = 1;
        SceneManager.LoadScene("Snow");
    }

    public void MainSnowTimer()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Snow 1");
    }

    public void Snow2way()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Snow 2way");
    }

    public void Pause()
    {
        // Update and UI input keep running at 0, so UnPause stays reachable from a button.
        Time.timeScale = 0;
    }

    public void UnPause()
    {
        Time.timeScale = 1;
    }

    
}
