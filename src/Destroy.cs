/*
 * On waking, looks up one object tagged music and passes it to Destroy.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    // Use this for initialization
    public Destroy () {
        
    }

    void Awake()
    {
        GameObject music = GameObject.FindGameObjectWithTag("music");
        Destroy(music);

    }
}
