/*
 * On waking, destroys its own object when more than one object is tagged musicc, and marks it to
 * outlive scene loads.
 */
using UnityEngine;

public class DontDestroy1 : MonoBehaviour {

    // Use this for initialization
    public DontDestroy1 () {
	}

    void Awake()
    {
		GameObject[] musicObj = GameObject.FindGameObjectsWithTag("musicc");

		if(musicObj.Length > 1)
        {
			Destroy(this.gameObject);
        }

		DontDestroyOnLoad(this.gameObject);

	}
}
