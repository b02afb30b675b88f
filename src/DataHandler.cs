using UnityEngine;

/// <summary>
/// Carries the car chosen in the car chooser (1, 2 or 3) over to the level, where DataImplementer
/// reads it.
/// </summary>
public class DataHandler : MonoBehaviour
{
	public int carSel;

	public virtual void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}
}
