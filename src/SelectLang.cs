/*
 * Runs the first-start language screen: choosing English or Russian stores 1 or 0 under the
 * english preference, shows the matching notice, hides both buttons and schedules loading of
 * Menu after 15 seconds. When SelectLangOn is false, Start skips the choice and only schedules
 * the load.
 */
using UnityEngine;

public class SelectLang : MonoBehaviour {
	public bool SelectLangOn;
	public GameObject EnglishBtn;
	public GameObject RussianBtn;
	public GameObject EnglishAttention;
	public GameObject RussianAttention;
	public AudioClip HoverAudio;
	public AudioClip ClickAudio;
	private AudioSource audioSource;
	private static SelectLang myInstance;
	
	void Start () {
		if (!SelectLangOn) {
			Load();
		}
		audioSource = GetComponent<AudioSource>();
		EnglishAttention.SetActive(false);
		RussianAttention.SetActive(false);
	}
	
	public void OnPointerEnter()
	{
		audioSource.PlayOneShot(HoverAudio);
	}
	
	public void OnPointerDown()
	{
		audioSource.PlayOneShot(ClickAudio);
	}

	public void English() {
		PlayerPrefs.SetInt("english", 1);
		EnglishAttention.SetActive(true);
		Load();
	}
	
	public void Russian() {
		PlayerPrefs.SetInt("english", 0);
		RussianAttention.SetActive(true);
		Load();
	}
	
	private void Load() {
		EnglishBtn.SetActive(false);
		RussianBtn.SetActive(false);
		Invoke("InvokeLoading", 15);
	}
	
	public void InvokeLoading() {
		// A direct call cancels the pending timed call, so the load runs once.
		if (IsInvoking("InvokeLoading")) {
			CancelInvoke("InvokeLoading");
		}
		Loading("Menu");
	}
	
	private void Loading(string levelName) {
		enabled = false;
		LoadScreen.Instance.FakeLoading(levelName);
	}
	
    public static SelectLang Instance
    {
        get
        {
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(SelectLang)) as SelectLang;

            return myInstance;
        }
    }
}
