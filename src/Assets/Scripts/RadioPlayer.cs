/*
 * Plays a chosen radio clip through this object's AudioSource after a delay and must be run as a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RadioPlayer : MonoBehaviour
{
	public AudioClip[] radioClips;


	virtual public System.Collections.IEnumerator Radio ( int  clip,   float  delay  ) {


		yield return new WaitForSeconds(delay);
		// clip indexes radioClips.
		GetComponent<AudioSource>().PlayOneShot(radioClips[clip]);


	}
}
