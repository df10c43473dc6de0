/*
 * Restores full audio volume and switches to the last listed screen resolution in full screen when
 * the intro loads.
 */
using UnityEngine;

[System.Serializable]
public class Intro : MonoBehaviour
{
	virtual public void  Awake (){
		AudioListener.volume=1f;
		
		// Set resolution to full
		Resolution res = Screen.resolutions[Screen.resolutions.Length - 1];
		Screen.SetResolution(res.width,res.height,true);
	}
}
