/*
 * Runs the descent once as a coroutine; a second call ends at once through gameStarted. It shows
 * the controls and starts music and radio, moves the meteor as travelDistance goes from 0 to 1,
 * then sets the pod between fallStart and fallEnd as the sea rises to y 99, and after the
 * splashdown waits 8 seconds and loads end. Neither loop changes the value it waits on.
 */
using UnityEngine;

public partial class Pod
{
	virtual public System.Collections.IEnumerator StartGame (){
		if(gameStarted){
			yield break;
		}
		gameStarted = true;
		titleObject.SetActive(false);
		pressSpace.SetActive(false);
		buttons.SetActive(true);
		controlsSound.Play();
		musicFadeTarget = 1;
		musicB.Play();
		meteors.SetActive(true);
		StartCoroutine(radioSound.Radio(0, 3f));
		phase = 1;
		
		Vector3 meteorStart = meteor.transform.position;
		while(travelDistance < 1){
			yield return null;
			meteor.transform.position = Vector3.Lerp(meteorStart, meteorTarget.position, travelDistance);
		}
		
		StartCoroutine(lightning.GetComponent<Lightning>().BigStrike());
		alarmSound.Play();
		rain.Play();
		atmosphereB.SetActive(true);
		StartCoroutine(radioSound.Radio(1, 3f));
		phase = 2;
		
		while(sea.transform.localPosition.y < 99){
			yield return null;
			transform.position = Vector3.Lerp(fallStart.position, fallEnd.position, sea.transform.localPosition.y / 99);
		}
		
		splashDown.Play();
		splash.Play();
		bubble.Play();
		rain.Stop();
		sunLight.GetComponent<Light>().color = sunEndColor;
		Camera.main.GetComponent<Fade>().FadeOutIn();
		StartCoroutine(radioSound.Radio(2, 3f));
		phase = 3;
		yield return new WaitForSeconds(8f);
		Application.LoadLevel("end");
	}
}
