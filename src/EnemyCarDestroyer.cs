using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCarDestroyer : MonoBehaviour
{
    public int speed;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // For the first 4 seconds it moves at the speed set in the inspector, then at 20 units per
        // second.
        yield return new WaitForSeconds(4);
        speed = 20;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0,0, speed*Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {

        // Removes any Enemy-tagged car it touches, so traffic it passes through is cleared.
        if (other.gameObject.CompareTag("Enemy"))
        {
            Debug.Log("GotIt");
            Destroy(other.gameObject);
        }

    }

   


}
