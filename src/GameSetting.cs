/*
 * Plain data holder for three music volume values; not a component.
 */
using UnityEngine;

public class GameSetting
{

	public float musicVolume;
	public float musicVolume1;
	public float musicVolume2;

}
