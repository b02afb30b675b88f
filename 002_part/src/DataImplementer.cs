using UnityEngine;

/// <summary>
/// Has no behaviour of its own; the constructor and both event methods are empty.
/// </summary>
public class DataImplementer : MonoBehaviour
{
    public DataImplementer()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
