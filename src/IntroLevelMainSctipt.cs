/*
 * Runs the two intro cutscene scenes, telling them apart by the loaded scene name. In level0_2,
 * Start writes the progress key and shows a save icon, and Update hides the main canvas once that
 * icon's animation has finished. When the cutscene animation completes, or Jump is pressed while
 * the skip hint is showing, Loading hands the next scene name to LoadScreen. Loading also disables
 * this script so the load is requested only once. In level0, a stat is also updated through the
 * Steam stats object before loading.
 */
using UnityEngine;

public class IntroLevelMainSctipt : MonoBehaviour {

	public GameObject anim;
	public GameObject canvasSkip;
	public GameObject canvas;
	public GameObject saveImage;

	public bool			saveAch = false;

	private float distance = 3.0f;				//дистанция для смещения

	private SteamStatsAndAchievements m_StatsAndAchievements;

	void OnEnable()
	{
		m_StatsAndAchievements = FindObjectOfType<SteamStatsAndAchievements>();
	}

	//Метод Start заставок
	void Start()
	{
		Cursor.visible = false;

		if (Application.loadedLevelName=="level0_2") {
			SaveGame("NoiseMain", 4);
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		//если это вторая заставка, закрываем главный канвас, когда анимация сохранения закончилась
		if (Application.loadedLevelName=="level0_2") {
			// normalizedTime reaches 1 at the end of the state's first play, so the canvas closes
			// once the save animation ends or the icon is inactive.
			if(!saveImage.active ||  saveImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime>=1)
				canvas.SetActive(false);
		}



		// если заставка проиграна, то загружаем первый или второй уровень, в зависимости от заставки
		if(this.anim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)

		{
			//если это первая заставка, то после неё будет первый уровень
			if(Application.loadedLevelName=="level0")
			{
				m_StatsAndAchievements.ChangeAchive (1, 1);
				m_StatsAndAchievements.StoreStats ();
				Loading("level1");
			}

			//вторая заставка
			if(Application.loadedLevelName=="level0_2") 
				Loading("level2part1"); 
			
		}

		//скипаем на следующий уровень
		if(Input.GetButtonDown("Jump") && Time.timeScale!=0)
		{
			// Each press restarts the Skipping animation from the start.
			canvasSkip.GetComponent<Animator>().enabled = true;
			canvasSkip.GetComponent<Animator>().Play("Skipping", 0, 0f);

			// A press loads only when the hint, the first child of canvasSkip, is already active.
			// Otherwise it only replays the animation.
			if(this.canvasSkip.transform.GetChild (0).gameObject.active)			//смотрим, активна ли подсказка пропуска
			{
				//первый
				if(Application.loadedLevelName=="level0")
					Loading("level1"); 

				//второй
				if(Application.loadedLevelName=="level0_2")
					Loading("level2part1"); 
			}
		}

	}

	//сохранение
	void	SaveGame(string key, int	value)	//ключ, значение
	{
		// Overwrites any earlier value under the key, for example NoiseMain set to 4 from
		// level0_2.
		PlayerPrefs.SetInt(key, value);			//перезапись 
		canvas.SetActive(true);

		saveImage.SetActive(true);				//показываем значок сохранения
		saveImage.GetComponent<Animator>().Play("Save", 0, 0f);
		
	}

	//загрузка уровней
	void Loading(string levelName)
	{
		Cursor.visible = false;
		// Disabling this script stops Update from calling Loading again on later frames.
		enabled=false;
		LoadScreen.Instance.FakeLoading(levelName);
	}
}
