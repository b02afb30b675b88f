/*
 * On waking, destroys its own object when more than one object is tagged music, and marks it to
 * outlive scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    // Use this for initialization
    public DontDestroy () {
	}

    void Awake()
    {
		GameObject[] musicObj = GameObject.FindGameObjectsWithTag("music");

		if(musicObj.Length > 1)
        {
			Destroy(this.gameObject);
        }

		DontDestroyOnLoad(this.gameObject);

	}
}
