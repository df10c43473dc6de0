/*
 * Runs the descent sequence. Update handles the Space key, the pause menu, music blending and
 * player control. FixedUpdate spins the pod's Rigidbody and adds bobbing in phase 3. Once phase
 * reaches 1, travelDistance grows from 0 to 1 over totalDistance seconds. That one value drives
 * the skybox blend, sun and ambient light, the atmosphere shader, wind and rattle volume, and
 * camera shake, and Lightning reads it too. From phase 2 the sea rises. Left clicks cast a ray to
 * find Controls and call the matching Use method.
 */
using UnityEngine;

[System.Serializable]
public partial class Pod : MonoBehaviour
{
	/// <summary>
	/// Progress of the descent from 0 to 1, read by Lightning for strike volume and flash strength.
	/// </summary>
	[HideInInspector]
	public float travelDistance = 0.0f;
	/// <summary>
	/// Degrees per second about Y, applied in FixedUpdate.
	/// </summary>
	private Vector3 rotateSpeed = new Vector3(0,-4,0);
	public GameObject meteor;
	public Transform meteorTarget;
	private int invert = 1;
	private bool gameStarted;
	/// <summary>
	/// Seconds for travelDistance to go from 0 to 1.
	/// </summary>
	private float totalDistance = 120.0f;
	public AudioSource musicA;
	public AudioSource musicB;
	private float musicFade;
	public GameObject pressSpace;
	public GameObject meteors;
	public Transform playerTransform;
	public Transform fallStart;
	public Transform fallEnd;
	private string oldInfoString = "";
	private float musicFadeTarget;
	private float musicFadeSpeed = 15.0f;
	public ParticleSystem splashDown;
	public GameObject sea;
	public GameObject atmosphereB;
	public AudioSource rain;
	public AudioSource bubble;
	public AudioSource splash;
	private float controlFov = 70f;
	public Transform jupiter;
	public GameObject atmosphere;
	public Transform sunLight;
	public Color sunEndColor;
	public Color ambientEndColor;
	public GameObject buttons;
	public AudioSource alarmSound;
	public AudioSource controlsSound;
	public RadioPlayer radioSound;
	public AudioSource rattleSound;
	public AudioSource windSound;
	public GameObject lightning;
	/// <summary>
	/// Game stage: from 1, look, controls and reticle are active; below 3, travel advances; from 2,
	/// the sea rises; at 3, the pod bobs.
	/// </summary>
	[HideInInspector]
	public int phase;
	private RaycastHit controlHit;
	public GameObject rightThruster;
	public GameObject leftThruster;
	public GameObject forwardThruster;
	public GameObject backwardThruster;
	private float smoothMouseX;
	private float smoothMouseY;

	public Texture2D reticleTexture;
	public Texture2D menuTexture;
	public GameObject titleObject;
	private bool menuOpen;
	private Rect menuRect;
	private Rect reticleRect;


	virtual public void  Start (){
		AudioListener.volume=1f;
		
		// The skybox material is shared, so the blend is reset at the start of each play.
		RenderSettings.skybox.SetFloat("_Blend",0);
	}


	virtual public void  Update (){
		if(Input.GetKeyDown(KeyCode.Space)){
			StartCoroutine(StartGame());
		}
		
		Menu();
		MusicBlend();
		Control();
	}


	virtual public void  FixedUpdate (){
		PodRotate();
		if(phase == 3){
			PodBob();
		}
	}


	virtual public void  Info (){
		string infoString = "Distance: " + travelDistance + " / " + "Sky: " + RenderSettings.skybox.GetFloat("_Blend") + " / " + "Trans: " + atmosphere.GetComponent<Renderer>().material.GetFloat("_Trans") + " / " + "Speed: " + atmosphere.GetComponent<Renderer>().material.GetFloat("_Speed");
		// Logs only when a value changed, to avoid repeating identical lines.
		if(infoString != oldInfoString){
			Debug.Log(infoString);
		}
		oldInfoString = infoString;
	}


	virtual public void  PodRotate (){
		// Called from FixedUpdate, where deltaTime gives the fixed step, so the spin does not
		// depend on frame rate.
		Quaternion deltaRotation = Quaternion.Euler(rotateSpeed * Time.deltaTime);
		GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * deltaRotation);
	}


	virtual public void  PodBob (){
		// Sets an absolute tilt from two sine waves, up to 3 degrees on X and 4 degrees on Z.
		Quaternion bobRotation = Quaternion.Euler(Mathf.Sin(Time.time*0.8f)*3,0,Mathf.Sin(Time.time*0.7f)*4);
		GetComponent<Rigidbody>().MoveRotation(bobRotation);
	}


	virtual public void  MusicBlend (){
		// With speed 15, a change of 1 in the target takes about 0.07 s, and musicA gets quieter
		// as musicFade rises.
		musicFade = Mathf.MoveTowards(musicFade,musicFadeTarget, musicFadeSpeed * Time.deltaTime);
		musicA.volume = 1 - musicFade;
	}


	virtual public void  Control (){
		// Relocked every frame so the cursor stays captured.
		Screen.lockCursor = true;

        if (phase >= 1) {

			
			//SKYBOX
			if (phase < 3) {
				// After 60 s travelDistance is 0.5. That gives sun intensity 0.75, wind 0.4,
				// rattle 0.25, _Trans 0.6 and _Speed 5.
				travelDistance += (Time.deltaTime / totalDistance);
				travelDistance = Mathf.Clamp01(travelDistance);			
			    // Find the shared skybox shader on an object and change the float.
				RenderSettings.skybox.SetFloat("_Blend",travelDistance);
			    // Change light settings
			    RenderSettings.ambientLight = Color.Lerp(Color.black,ambientEndColor, travelDistance);
			    // The sun tilts from 16 to 26 degrees as travel goes from 0 to 1.
			    sunLight.eulerAngles = Vector3.Lerp(new Vector3(16f, 90f, 0f), new Vector3(26f, 90, 0f), travelDistance);
			    sunLight.GetComponent<Light>().color = Color.Lerp(Color.white,ambientEndColor, travelDistance);
			    sunLight.GetComponent<Light>().intensity = Mathf.Lerp(1.0f, 0.5f, travelDistance);
			//EXTERNAL AMBIENCE
			// Adjust curve of phase on atmosphere shader
			atmosphere.GetComponent<Renderer>().material.SetFloat("_Trans",travelDistance + 0.1f);
			atmosphere.GetComponent<Renderer>().material.SetFloat("_Speed",travelDistance * 10);
			//Wind sound louder
			windSound.volume = travelDistance * 0.8f;
			rattleSound.volume = travelDistance * 0.5f;
			// increase shaking
			Vector3 shakeTarget = Vector3.MoveTowards(Camera.main.transform.localPosition, Vector3.zero + new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f) * 0.5f, travelDistance / 100);
			Camera.main.transform.localPosition = shakeTarget;
			}
			
			if (phase >= 2) {
				Vector3 seaPosition = sea.transform.localPosition;
				// The sea rises 6.1 units per second and is then held between 0 and 99.
				seaPosition.y += Time.deltaTime * 6.1f;
				sea.transform.localPosition = seaPosition;
				seaPosition.y = Mathf.Clamp(sea.transform.localPosition.y, 0.0f, 99f);
				sea.transform.localPosition = seaPosition;
			}
			
			//CONTROLS
			//MOUSE CONTROLS
			float mouseX = Input.GetAxisRaw("Mouse X");
            float mouseY = Input.GetAxisRaw("Mouse Y");
			// When the camera is rolled 180 degrees, horizontal input is flipped so looking still
			// feels correct.
			if (Camera.main.transform.localEulerAngles.z == 180) {invert = -1; }
        	else {invert = 1; }
        	
        	// Smoothing
    		smoothMouseX = Mathf.Lerp(smoothMouseX, mouseX*invert,Time.deltaTime*2f);
        	smoothMouseY = Mathf.Lerp(smoothMouseY, -mouseY,Time.deltaTime*2f);
	
	    	playerTransform.localRotation = playerTransform.localRotation * Quaternion.Euler(0,smoothMouseX,0);
	   		Camera.main.transform.localRotation = Camera.main.transform.localRotation * Quaternion.Euler(smoothMouseY,0,0);
	   		Camera.main.transform.localRotation = Camera.main.transform.localRotation * Quaternion.Euler(smoothMouseY,0,0);
	   		playerTransform.localRotation = playerTransform.localRotation * Quaternion.Euler(0,smoothMouseX,0);
        	
        	// Holding the right button narrows the view from 70 to 40 degrees.
        	if(Input.GetKey(KeyCode.Mouse1)){
        		Camera.main.fov = controlFov - 30f;
        		}
        	else{
        		Camera.main.fov = controlFov;
        		}
        	
        	if(Input.GetKeyDown(KeyCode.Mouse0)){
        		// Only controls within 10 units straight ahead of the camera can be used.
        		if(Physics.Raycast(Camera.main.transform.position,Camera.main.transform.forward,out controlHit,10)){
					if(controlHit.collider.GetComponent<Controls>()){
						Controls controls = controlHit.collider.GetComponent<Controls>();
						// UseButton waits during its press, so it must run as a coroutine; the
						// other Use methods run at once.
						if(controls.controlType == Interactive.Button){
							StartCoroutine(controls.UseButton());
						}
						else if(controls.controlType == Interactive.Lever){
							controls.UseLever();
						}
						else if(controls.controlType == Interactive.Knob){
							controls.UseKnob();
						}
						else if(controls.controlType == Interactive.Switch){
							controls.UseSwitch();
						}
						else if(controls.controlType == Interactive.Misc){
							controls.UseMisc();
						}
					}
				}															
        	}        	
        }
	}


	virtual public void  Menu (){
		reticleRect = new Rect(Screen.width*0.5f - 8, Screen.height*0.5f - 8 , 16, 16);
		menuRect = new Rect(Screen.width*0.5f - 256, Screen.height*0.5f - 256 , 512, 512);
    	if(Input.GetKeyDown(KeyCode.Escape)){
    	if(menuOpen){
    	// Reopens the title only if the game has not started.
    	menuOpen = false; if(gameStarted == false){ titleObject.SetActive(true);}
    	}else{ menuOpen = true; titleObject.SetActive(false);  }
    	}
    	
    	if(menuOpen){
    	if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) Application.Quit(); 
    	if(Input.GetKeyDown(KeyCode.R)) Application.LoadLevel("main");
		
		if(Input.GetKeyDown(KeyCode.W))
     	 if (Screen.fullScreen) {
	     // Uses the same resolution switching as the Menu component.
	     Resolution   res = Screen.resolutions[Screen.resolutions.Length - 3];
         Screen.SetResolution(res.width,res.height,false);
		 } else {
         Resolution  res = Screen.resolutions[Screen.resolutions.Length - 1];
         Screen.SetResolution(res.width,res.height,true);
         }
		}
	}


	virtual public void  OnGUI (){
		if(menuOpen){
    	GUI.DrawTexture(menuRect,menuTexture);
		}
		
		// The 16x16 reticle centered on screen appears once the player has control.
		if(phase >= 1){
            GUI.DrawTexture(reticleRect,reticleTexture);
       }
	}
}
