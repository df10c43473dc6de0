/*
 * Makes a flame flicker by easing its scale toward new random targets each frame, starting from
 * zero whenever it is enabled.
 */
using UnityEngine;

[System.Serializable]
public class Flame : MonoBehaviour
{
	private float xyScale = 0.0f;
	private float zScale = 0.0f;


	virtual public void  OnEnable (){
		xyScale = 0.0f;
		zScale = 0.0f;
		// Resetting here makes the flame grow from nothing each time it is switched on, such as by
		// Controls.Rocket.
		transform.localScale = Vector3.zero;
	}


	virtual public void  Update (){
		// X and Y share one value so the cross-section stays even while the length varies on its
		// own.
		xyScale = Mathf.Lerp(xyScale,Random.Range(0.3f,1.3f),Time.deltaTime*5.0f);
		zScale = Mathf.Lerp(zScale,Random.Range(0.3f,1.3f),Time.deltaTime*5.0f);

		transform.localScale = new Vector3(xyScale,xyScale,zScale);
	}
}
