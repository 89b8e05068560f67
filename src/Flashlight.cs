/*
 * Drives a flashlight that an animation switches on and off, and that narrows its beam and both
 * camera views while the zoom input is held. Each frame Update reads input and sets target angle,
 * intensity and field-of-view values plus a speed. It then eases the light and both cameras toward
 * those targets while the spot angle still differs from its target. A toggle press starts the
 * on/off animation and a half-second countdown, and the light's enabled state flips and the sound
 * plays only when that countdown ends. Flags block a second toggle, and a zoom-in, until then.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour
{
	public		Camera			onCamera;			// камеры тела
	public		Camera			handCamera;
	public		Light			actLight;			// актуальный свет, который можно менять
	public		Animator		_animManager;		// объект типа аним. управляемый в скрипте
	
	/// <summary>
	/// Targets used while zooming: spot angle, intensity, body camera FOV and hand camera FOV.
	/// </summary>
	public		float			setAngel		= 30f;	// установить параметры при приближении
	public		float			setInten		= 2f;
	public		float			setOnFOV		= 35f;
	public		float			setHandFOV		= 40f;
	private		float			MoveSpeed		= 2f;	// скорость движения фонаря 

	private		Vector3			defPosition;

	private		float			defAngel;			// интенсивность и угол по стандарту
	private		float			defInten;
	private		float			defFOV;
	private		float			defHandFOV;

	/// <summary>
	/// Seconds since the current easing began. Multiplied by speed it gives the Lerp fraction,
	/// which Mathf.Lerp clamps to 1.
	/// </summary>
	private		float			timer;				// таймер для определения скорости измения параметров
	private		float			actAngel;			// актуальные параметры угла и освещения, к которым мы стремимся
	private 	float			actInten;
	private 	float			actOnFOV;
	private 	float			actHandFOV;
	private 	float			speed;				// скорость измения параметров

						
	private		Quaternion		setRotation;		// установить поворот от камеры
	private		Quaternion		defRotation;		// развернуть фонарик по нормали

	private 	float			MoveOnX;
	private 	float			MoveOnY;

	private		Vector3			defPos;				// дефолтная позиция
	private		Vector3			NewGunPos;			// контролер позиции для оружия при движеннии камерой 

	private 	AnimatorStateInfo	stateInfo;
	/// <summary>
	/// Set when a toggle is accepted and cleared only when the light actually flips, so presses
	/// during the animation are ignored.
	/// </summary>
	private		bool			FlashLightAnimationFixer;	// бул для фикса анимации
	public 		bool			TimerLaunch;				// таймер запуска

	/// <summary>
	/// Countdown from the toggle press to the actual switch. TimerToPlaySoundB holds the value it
	/// is reset to.
	/// </summary>
	private		float			TimerToPlaySound	= 0.5f;	// таймеры звука
	private		float			TimerToPlaySoundB	= 0.5f;

	void  Start ()
	{
		//Получаем стандартные данные, если их не было указано
		if (this.actLight) {	
			// The light's own values become the resting state that unzooming and switching off
			// return to.
			defAngel = actLight.spotAngle;
			defInten = actLight.intensity;	
		} else {
			// Without a light, the defaults are derived from the zoom settings: 30 and 2 give an
			// angle of 50 and an intensity of about 1.11.
			defAngel = setAngel+20;
			defInten = setInten/1.8f;			
		}

		//Если камеры не указаны, выводим ошибку
		//Если всё заполнено, то никаких проблем
		if (onCamera==null || handCamera==null)
		{
			Debug.LogError("На скрипте фонаря не указаны камера игрока и/или его руки");
			return;
		}

		// Получаем стандартные данные о FOV стандартной камеры.
		this.defFOV=onCamera.fieldOfView;
		this.defHandFOV=handCamera.fieldOfView;
				
		// Выставляем стандартные данные в актуальные параметры
		this.actAngel=defAngel;
	}

    void  Update ()
	{
		MoveOnX = Input.GetAxis ("Mouse X");	//данные с мышки по двум осям
		MoveOnY = Input.GetAxis ("Mouse Y");
		
		NewGunPos = new Vector3(defPos.x + MoveOnX, defPos.y + MoveOnY, defPos.z);

		//получаем информацию об анимации фонаря
		stateInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

		//если жмем кнопку вкл/выкл
		if(Input.GetButtonDown("OnOff") && stateInfo.IsName("Idie")&& !FlashLightAnimationFixer && Time.timeScale!=0)
		{
			// Both flags stay set until the countdown below finishes.
			FlashLightAnimationFixer = true;
			TimerLaunch = true;
			
			// если фонарь в активном состоянии, выставляем данные на выключение, иначе на включение			
			if (actLight && actLight.enabled) {
				_animManager.SetTrigger("goOff");
				timer=0;
				// Switching off restores the defaults at twice the zoom-in speed. The light stays
				// enabled until the countdown ends.
				speed=6;
				actAngel=defAngel;
				actInten=defInten;
				actOnFOV=defFOV;
				actHandFOV=defHandFOV;
			}
			else
			{
				_animManager.SetTrigger("goOn");
			}

		}

		//если фонарь в активном состоянии
		if (actLight && actLight.enabled) {

			//Если нажали кнопку прицеливания
			if( (Input.GetButtonDown("Zoom") || Input.GetAxis ("Zoom") >0)	)	{
				
				//поставить параметры и установить скорость изменения угла и "насыщенность" фонарика
				if(Time.timeScale!=0 && !TimerLaunch){
					// This branch runs on every frame the axis is positive, so timer is reset each
					// frame and the fraction is deltaTime times 3. At 60 fps that is about 0.05,
					// closing 5% of the remaining gap per frame.
					timer=0;
					speed=3;
					actAngel=setAngel;
					actInten=setInten;
					actOnFOV=setOnFOV;
					actHandFOV=setHandFOV;
					
				}		
			}

			//возвращаем в исходное положение
			if(Input.GetButtonUp("Zoom") || Input.GetAxis ("Zoom") <= 0 || Input.GetButtonUp("Change") || Input.GetButtonUp("Cancel") )	{
				//выставляем стандартные параметры фонаря
				if(Time.timeScale!=0){
					// This runs whenever the zoom axis is not positive, and it runs after the zoom
					// branch. A Change or Cancel release therefore overrides zooming in the same
					// frame.
					timer=0;
					speed=6;
					actAngel=defAngel;
					actInten=defInten;
					actOnFOV=defFOV;
					actHandFOV=defHandFOV;
				
				}	
			}
			
		}

		// если текущий угол фонаря отличается от заложенного
		if(actLight && actLight.spotAngle != actAngel)
		{
			// применяем плавное изменение угла, и освещения(интенсивности) фонаря
			timer +=Time.deltaTime;
			// When timer is not being reset, the fraction reaches 1 after 1/speed seconds and the
			// values snap to their targets. The cameras move only while the spot angle still
			// differs from its target.
			onCamera.fieldOfView = Mathf.Lerp(onCamera.fieldOfView,actOnFOV,timer*speed);
			handCamera.fieldOfView = Mathf.Lerp(handCamera.fieldOfView,actHandFOV,timer*speed);
			actLight.spotAngle = Mathf.Lerp(actLight.spotAngle, actAngel, timer*speed);
			actLight.intensity = Mathf.Lerp(actLight.intensity, actInten, timer*speed);
		}

		//если активен таймер запуска
		if (TimerLaunch) {
			TimerToPlaySound-=Time.deltaTime;
			// With the default 0.5, the sound and the actual switch happen half a second after the
			// press.
			if(TimerToPlaySound<0)
			{

				this.gameObject.GetComponent<AudioSource>().Play ();		// включаем звук.
				// Flipping enabled here is what the zoom block and the toggle branch read as the
				// on/off state.
				if (actLight) actLight.enabled = !actLight.enabled;		// переключаем фонарик

				FlashLightAnimationFixer = false;							// сбрасываем флаг анимации
				TimerLaunch = false;										// таймер запуска выключен
				TimerToPlaySound = TimerToPlaySoundB;						// перезаписываем значения таймера на вызывание
			}
		}

	}
}
