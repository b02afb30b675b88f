using UnityEngine;

public class CamFoll2 : MonoBehaviour {


    //THIS SCRIPT HAS TO BE ATTACHED TO THE CAMERA
    //THE CAMERA IF FOLLOWING A GAMEOBJECT WHICH IS ASSIGNED A TAG



  


    [HideInInspector]


    private Transform lookAt;
     //the object to lookAt

    private Vector3 offset; //cam offset

    private Vector3 moveVector;



    /// <summary>
    /// Needs an object tagged Player2 in the scene at start; with none, the lookup is null and
    /// .transform throws.
    /// </summary>
    private void Start()
    {
        //take tagged object
        lookAt = GameObject.FindGameObjectWithTag("Player2").transform;
        // The gap at start is kept for good: a camera at (0,5,-10) with the car at the origin
        // stays 5 above and 10 behind.
        offset = transform.position - lookAt.position;
    }


    // Update is called once per frame

    //lateUpdate used for camera effects
    void LateUpdate() {

        //set cam position same as object
        transform.position = lookAt.position + offset;

        
    }

}
