/*
 * Handles the cockpit controls that Pod triggers when the player clicks one. Each Use method
 * animates the control, plays a clip from the parent's ControlsSounds list, and calls Special,
 * which starts the coroutine whose name is in specialFunction. Rocket and Lamp are the named
 * effects defined here, and both act on targetObject.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controls : MonoBehaviour
{
	public Interactive controlType;
	/// <summary>
	/// 0 means resting and 1 means pressed or flipped; buttons, levers and switches check it before
	/// acting.
	/// </summary>
	[HideInInspector]
	public int state;
	/// <summary>
	/// Name of a method on this component, such as Rocket, started by Special; an empty value
	/// disables the effect.
	/// </summary>
	public string specialFunction;
	public GameObject targetObject;
	public AudioClip sound;


	virtual public System.Collections.IEnumerator UseButton (){
		// The button stays at state 1 for its 0.3 s press, so clicks in that window are ignored.
		if(state == 0){
			state = 1;
			transform.Translate(0,0,-0.015f,Space.Self);
			Sound(0);
			yield return new WaitForSeconds(0.3f);
			Special();
			transform.Translate(0,0,0.015f,Space.Self);
			state = 0;
		}
	}


	virtual public void  UseLever (){
		if(state == 0){
			// Rotates the children, not the control itself, so the handle tilts about its own
			// pivot; Special runs only when turning on.
			foreach (Transform t in gameObject.transform) {
				t.Rotate(-60,0,0,Space.Self);
			}
			state = 1;
			Sound(4);
			Special();
		}
		else if (state == 1){
			foreach (Transform t in gameObject.transform) {
				t.Rotate(60,0,0,Space.Self);
			}
			state = 0;
			Sound(4);		
		}
	}


	/// <summary>
	/// The knob has no state: each use turns it another 30 degrees and fires Special.
	/// </summary>
	virtual public void  UseKnob (){
		transform.Rotate(0,0,30,Space.Self);		
		Sound(3);
		Special();
	}


	/// <summary>
	/// Works like the lever but uses clip 1 to turn on and clip 2 to turn off.
	/// </summary>
	virtual public void  UseSwitch (){
		if(state == 0){
			foreach (Transform t in gameObject.transform) {
				t.Rotate(-60,0,0,Space.Self);
			}
			state = 1;
			Sound(1);
			Special();
		}
		else if (state == 1){
			foreach (Transform t in gameObject.transform) {
				t.Rotate(60,0,0,Space.Self);
			}
			state = 0;
			Sound(2);		
		}
	}


	virtual public void  UseMisc (){
		Sound(5);	
		Special();
	}


	virtual public void  Special (){
		if(!string.IsNullOrEmpty(specialFunction)){
			StartCoroutine(specialFunction);
		}
	}


	virtual public void  Sound ( int sound  ) {
		// Indexes into the parent's ControlsSounds.sounds: 0 button, 1 and 2 switch on and off, 3
		// knob, 4 lever, 5 misc.
		transform.parent.GetComponent<AudioSource>().PlayOneShot(transform.parent.GetComponent<ControlsSounds>().sounds[sound]);
	}


	virtual public System.Collections.IEnumerator Rocket (){
		// While the target is active, further clicks are ignored. With a 2 s clip, the target
		// appears at 0.2 s and hides at 1.7 s, which is 0.3 s before the clip ends.
		if(targetObject.activeSelf == false){
			transform.parent.GetComponent<AudioSource>().PlayOneShot(sound);
			yield return new WaitForSeconds(0.2f);
			targetObject.SetActive(true);
			yield return new WaitForSeconds(sound.length - 0.5f);
			targetObject.SetActive(false);		
		}
	}


	virtual public void  Lamp (){
			// Toggles the target's Light each time, so an even number of uses leaves it as it
			// started.
			targetObject.GetComponent<Light>().enabled = !targetObject.GetComponent<Light>().enabled;
	}
}
