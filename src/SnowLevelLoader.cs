/*
 * Starts an asynchronous load of a scene by build index. While the load runs, it shows a loading
 * screen whose slider and text follow the progress once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class SnowLevelLoader: MonoBehaviour
{
    public GameObject LoadingScreen;
    public Slider slider;
    public Text progressText;

    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }

    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        LoadingScreen.SetActive(true);


        while(!operation.isDone)
        {
            // Async progress halts at 0.9 until the scene activates, so dividing by 0.9 maps it
            // onto 0 to 1; 0.45 shows as 50%. The text is not rounded and can show fractions.
            float progress= Mathf.Clamp01(operation.progress / .9f);


            slider.value = progress;
            progressText.text = progress*100f + "%";
            yield return null;
        }
    }

}
