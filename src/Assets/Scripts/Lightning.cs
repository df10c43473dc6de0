/*
 * Plays lightning strikes at random intervals and flashes the main camera's bloom by dropping its
 * threshold. Strike volume and flash strength scale with Pod.travelDistance. Update eases the
 * threshold toward targetThreshhold. Strike and BigStrike only set the target, so flashes fade in
 * and out smoothly.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lightning : MonoBehaviour
{
	public Pod podScript;
	public AudioClip[] lightningSounds;
	public AudioClip bigLightning;
	private float threshhold = 0.5f;
	private float targetThreshhold = 0.5f;


	virtual public void  Start (){
		// Started by name, so StopCoroutine("Strike") can halt the loop.
		StartCoroutine("Strike");
	}


	virtual public System.Collections.IEnumerator Strike (){
		while (true){
			GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.2f);
			// Volume equals travelDistance, so strikes are silent at the start and full at the end
			// of the descent.
			GetComponent<AudioSource>().PlayOneShot(lightningSounds[Random.Range(0,lightningSounds.Length)],podScript.travelDistance);		
			// At travelDistance 0.5 the target falls to -1.5 for 0.1 s, and a lower threshold
			// means more bloom.
			targetThreshhold = -3 * podScript.travelDistance;
			yield return new WaitForSeconds(0.1f);
			targetThreshhold = 0.5f;
			// The next strike comes 2 to 8 s later.
			yield return new WaitForSeconds(Random.Range(2f,8f));
		}
	}


	virtual public void  Update (){
		threshhold = Mathf.Lerp(threshhold,targetThreshhold,5*Time.deltaTime);
		// Written every frame, so this component controls the bloom threshold.
		Camera.main.GetComponent<BloomAndLensFlares>().bloomThreshhold = threshhold;
	}


	virtual public System.Collections.IEnumerator BigStrike (){
		GetComponent<AudioSource>().PlayOneShot(bigLightning,1.5f);
		targetThreshhold = -5f;
		yield return new WaitForSeconds(0.2f);
		targetThreshhold = 0.5f;
	}
}
