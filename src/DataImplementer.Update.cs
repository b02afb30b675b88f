using UnityEngine;

/// <summary>
/// Has no behaviour of its own; the constructor and Update are empty.
/// </summary>
public partial class DataImplementer : MonoBehaviour
{
    public DataImplementer()
    {
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
