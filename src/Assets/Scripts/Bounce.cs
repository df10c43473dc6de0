/*
 * Oscillates the object's local position along the amount vector, scaled by 0.1, at a rate set by
 * speed.
 */
using UnityEngine;

[System.Serializable]
public class Bounce : MonoBehaviour
{
	public Vector3 amount;
	public float speed;


	virtual public void  Start (){}


	virtual public void  Update (){
		transform.localPosition = Mathf.Sin(Time.time * speed) * (amount * 0.1f);
	}
}
