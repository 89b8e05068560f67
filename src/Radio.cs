/*
 * Simulates a handheld radio tuner. Each frame the mouse wheel moves a frequency that wraps within
 * 0–20, drives the goUp/goDown knob animations and sets the volumes of a noise source and of
 * station AudioSources, matched by index to radiostationfrequency and objects. A station within 2
 * units of the frequency fades in while the noise fades out. Stations tied to objects are also
 * weighted by how directly the radio faces them. A station named Record plays only while the
 * radio's grandparent is inside the object's scaled radius. RadioOn and RadioOff switch the whole
 * set, and the button glows green near the second station.
 */
using UnityEngine;

public class Radio : MonoBehaviour {
	public float SpeedOfScrollingRadio=1.25f;
	public int i;
	/// <summary>
	/// Countdowns that keep goUp/goDown true for 0.25 s after the last wheel tick; the B fields
	/// hold the reload values.
	/// </summary>
	private float TimeSmoothPress1=0.25f;
	private float TimeSmoothPress2=0.25f;
	public bool RadioStatus=true;
	public Animator _animManager;
	public float radius = 20f;
	public GameObject[] objects;
	public bool canChange = true;
	/// <summary>
	/// Debounce for the OnOff button: each toggle reloads it from Timer_ForButtonB, so toggles are
	/// at least 0.3 s apart.
	/// </summary>
	private float Timer_ForButton=0.3f;
	private float Timer_ForButtonB=0.3f;
	public float frequency;
	public AudioSource[] radiostation;
	public float[] radiostationfrequency;
	public AudioSource noise;
	public Player FatherPlayer;
	private AnimatorStateInfo stateInfo;
	private float TimeSmoothPress1B=0.25f;
	private float TimeSmoothPress2B=0.25f;


	public GameObject ButtonToGlow;
	public Material MatOfTheButton ;
	private Color BackUpColor;
	public AnimatorStateInfo StateInfo;
	public float DirectionToSignal;
	void Awake(){

		MatOfTheButton = ButtonToGlow.GetComponent<Renderer>().material;

	}
	// Use this for initialization
	void Start () {

		MatOfTheButton = ButtonToGlow.GetComponent<Renderer>().material;
		// Saves the starting emission so RadioOn and detuning can restore it after the green or
		// black states.
		BackUpColor =  MatOfTheButton.GetColor("_EmissionColor");
		if(!_animManager) {
			_animManager = GetComponent<Animator>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		stateInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0); 
		//Delay for Mouse Up
		TimeSmoothPress1-=Time.deltaTime;
		TimeSmoothPress2-=Time.deltaTime;
		if(canChange){
			if(Input.GetAxis("Mouse ScrollWheel") == 0 && TimeSmoothPress1 < 0f) {
				GetComponent<Animator>().SetBool("goUp", false);
			}
			if (Input.GetAxis("Mouse ScrollWheel") == 0 && TimeSmoothPress2 < 0f) {
				GetComponent<Animator>().SetBool("goDown", false);
			}
			Timer_ForButton-=Time.deltaTime;
			// StateInfo still holds the previous frame's state here, as it is refreshed near the
			// end of Update; toggling needs the Idie state and an unpaused game.
			if(Input.GetButtonDown("OnOff")&&StateInfo.IsName("Idie")&& Timer_ForButton<0f&&Time.timeScale!=0f) {
				if(RadioStatus){
					RadioOff();
					Timer_ForButton = Timer_ForButtonB;
				}
				else{
					RadioOn();
					Timer_ForButton = Timer_ForButtonB;
				}
			}
			if(Input.GetAxis("Mouse ScrollWheel") >0.02f&&Time.timeScale!=0f){
				GetComponent<Animator>().SetBool("goUp", true);
				TimeSmoothPress1 =TimeSmoothPress1B;	
			}
			if(Input.GetAxis("Mouse ScrollWheel") < -0.02f&&Time.timeScale!=0f){
				GetComponent<Animator>().SetBool("goDown", true);
				TimeSmoothPress2 =TimeSmoothPress2B;	
			}
			if(Time.timeScale!=0f){
				// With SpeedOfScrollingRadio 1.25, an axis value of 0.1 at 60 fps adds 0.1 *
				// 0.0167 * 125 ≈ 0.21.
				frequency+=Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime*(SpeedOfScrollingRadio*100);
			}
			
			// Wraps the dial: below 0 jumps to 20 and above 20 jumps to 0, so the band is a loop.
			if(frequency<0){
				frequency = 20;
			}
			if(frequency>20){
				frequency = 0;
			}
			
			
		}
			
		
		if(RadioStatus){
			
			noise.GetComponent<AudioSource>().volume = 1f;
			
			// Loops over radiostationfrequency, so radiostation and objects need at least as many
			// entries; each enabled station is muted first and only the in-range branch raises it.
			for(int m=0;radiostationfrequency.Length>m;m++){
				
				if(radiostation[m]&&radiostation[m].isActiveAndEnabled){
					radiostation[m].GetComponent<AudioSource>().volume = 0f;
					// Both clauses together mean |frequency - station| < 2. At offset 0.5, noise
					// becomes 0.25 and the station (2 - 0.5) / 2 = 0.75.
					if ((frequency-radiostationfrequency[m]<2&&frequency-radiostationfrequency[m]>=0)||(radiostationfrequency[m]-frequency <2&&radiostationfrequency[m]-frequency>=0)){
						
						
						if(radiostation[m].name=="Record"){
							// Record is audible only when the radio's grandparent is closer to the
							// object than half its x scale, so the object acts as a sphere.
							if(Vector3.Distance( objects[m].transform.position,transform.parent.parent.position)<objects[m].transform.localScale.x/2){
								noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency-radiostationfrequency[m])/2;
							}
							else{
								noise.GetComponent<AudioSource>().volume = 1f;}
						}
						else{
							noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency-radiostationfrequency[m])/2;
						}
						
					
						if( objects[m]){
							
							
							
							Vector3 direction = transform.position-objects[m].transform.position;
							// Sums the per-axis gaps between forward and the object-to-radio
							// direction; the sum grows as the radio points at the object, and
							// facing it straight along one axis gives 2.
							float focus =Mathf.Abs(transform.forward.x-direction.normalized.x)+Mathf.Abs(transform.forward.y-direction.normalized.y)+Mathf.Abs(transform.forward.z-direction.normalized.z);
							
							if(radiostation[m].name=="Record"){
								if(Vector3.Distance( objects[m].transform.position,transform.parent.parent.position)<objects[m].transform.localScale.x/2){
									if(!radiostation[m].GetComponent<AudioSource>().isPlaying) {
										radiostation[m].GetComponent<AudioSource>().Play();
										radiostation[m].GetComponent<Animator>().enabled = true;
										radiostation[m].GetComponent<Animator>().Play("Record",0,0);
									}
									
									// If the animator was off while the audio kept playing, it
									// resumes at the clip's normalized time so the animation stays
									// in step.
									if(!radiostation[m].GetComponent<Animator>().enabled) { 
										radiostation[m].GetComponent<Animator>().enabled = true;
										radiostation[m].GetComponent<Animator>().Play("Record",0,radiostation[m].GetComponent<AudioSource>().time/radiostation[m].GetComponent<AudioSource>().clip.length);
									}
									radiostation[m].GetComponent<AudioSource>().volume = (2-Mathf.Abs(frequency-radiostationfrequency[m]))/2;
								}
								else{
									radiostation[m].GetComponent<AudioSource>().volume = 0f;
									radiostation[m].GetComponent<AudioSource>().Stop();
									radiostation[m].transform.GetChild(0).gameObject.SetActive(false);
									radiostation[m].GetComponent<Animator>().enabled = false;
								}
							}
							else{
								// Monster_complete stations are left to the loop below, which uses
								// focus and distance.
								if(objects[m].name=="Monster_complete"){
									continue;
								}
								else{
									// Cubing focus/3 sharpens the falloff: focus 2 gives about
									// 0.30, and focus 3 gives 1.
									radiostation[m].GetComponent<AudioSource>().volume = (focus/3)*(focus/3)*(focus/3);
								}
							}
							
						}
						else {
							radiostation[m].GetComponent<AudioSource>().volume = (2-Mathf.Abs(frequency-radiostationfrequency[m]))/2;
						}
						
					}
					else{
						
						
						if(radiostation[m].name=="Record"){
							radiostation[m].transform.GetChild(0).gameObject.SetActive(false);
							radiostation[m].GetComponent<Animator>().enabled = false;
							
						}
						
					}
				}
			}
			
			for(int j2=0;objects.Length>j2;j2++){
				if(objects[j2]&&objects[j2].name=="Monster_complete"){
					Vector3 direction2 = transform.position-objects[j2].transform.position;
					float focus2 =Mathf.Abs(transform.forward.x-direction2.normalized.x)+Mathf.Abs(transform.forward.y-direction2.normalized.y)+Mathf.Abs(transform.forward.z-direction2.normalized.z);
					if(direction2.magnitude<35) {
						// Volume also fades linearly over 30 units: at 15 units with focus 3 it is
						// 1 * 0.5 = 0.5.
						radiostation[j2].GetComponent<AudioSource>().volume = (focus2/3)*(focus2/3)*(focus2/3)*((1f-(direction2.magnitude/30f)));
					}
					else {
						radiostation[j2].GetComponent<AudioSource>().volume = 0f;
					}
				}
			}
				
			
			
		}
		
		StateInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		
		if(canChange && Time.timeScale !=0f){
			
			if (Input.GetButtonDown("OnOff")&&StateInfo.IsName ("Idie")) {    
				
				_animManager.SetTrigger("goUp");      
			} 
		}
		
		// Green while within 2 of the second station's frequency, except in level2part1; this
		// needs at least two entries.
		if(frequency>radiostationfrequency[1]-2&&frequency<radiostationfrequency[1]+2&&RadioStatus&&Application.loadedLevelName!= "level2part1"){
			
			
			GreenButtonRightDirectionOn();
		}
		
		// At exactly ±2 neither branch runs, so the color stays as it was.
		if(frequency<radiostationfrequency[1]-2&&RadioStatus||frequency>radiostationfrequency[1]+2&&RadioStatus){
			MatOfTheButton.SetColor ("_EmissionColor",BackUpColor);
			
		}
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 toOther = (objects[1].transform.position - transform.position).normalized;

		// 1 when pointing at objects[1], 0 sideways, -1 away.
		DirectionToSignal = Vector3.Dot(forward, toOther);
		
	}


	public void GreenButtonRightDirectionOn(){
		MatOfTheButton.SetColor ("_EmissionColor",Color.green*3);
	}
	
	public void RadioOn(){
		MatOfTheButton.SetColor ("_EmissionColor",BackUpColor);
		RadioStatus=true;  
		noise.GetComponent<AudioSource>().volume = 1f; 
		
	}
	
	/// <summary>
	/// Update's volume loop is skipped while RadioStatus is false, so the stations muted here stay
	/// silent until RadioOn.
	/// </summary>
	public void RadioOff(){
		
		for(int m=0;radiostationfrequency.Length>m;m++){
			if(radiostation[m]){
				if(radiostation[m].name=="Record"){
					radiostation[m].transform.GetChild(0).gameObject.SetActive(false);
					radiostation[m].GetComponent<Animator>().enabled = false;
					radiostation[m].GetComponent<AudioSource>().Stop();
				}
			}
			
		}
		
		MatOfTheButton.SetColor ("_EmissionColor",Color.black);
		RadioStatus=false;
		
		noise.GetComponent<AudioSource>().volume = 0f;
		for(int i=0;radiostation.Length>i;i++){
			if(radiostation[i]){
				radiostation[i].volume = 0f;
			}
		}
	}

}
