/*
 * Shows a full-screen loading overlay and fills a progress bar on a fixed timer while a scene
 * loads in the background. FakeLoading picks the sprites, shows the overlay, mutes every source
 * except the loading music and starts a repeating tick. The twelfth tick starts the asynchronous
 * scene load, and ticking stops near the end of the bar. FixedUpdate turns the current percentage
 * into the bar's width. The bar follows the timer alone, not the load's real progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadScreen : MonoBehaviour {

    //Проверка на загрузку
    public bool isShowScreen = false;

    //Картинка на которую указывает изображение загрузочного экрана
    public Image BlackImage;
    public Image FonImage;
    public Image CharImage;
    public Image LoadingBorder;
    public Image LoadingLine;
    public Image Krug;
    public Image Logo;

    //Новые изображения для фонов и для персонажей
    public Sprite NewImageTiman;
    public Sprite NewImagePoh;
    public Sprite NewImageKarina;
    public Sprite NewImageAnton;
    public Sprite NewImageChurki;
    public Sprite NewCharTiman;
    public Sprite NewCharPoh;
    public Sprite NewCharKarina;
    public Sprite NewCharAnton;
    public Sprite NewCharChurki;

    //Переменные для видимости рамок и полосы загрузки
    private RectTransform LoadingBorderRect;
    private RectTransform LoadingLineRect;
    private RectTransform KrugRect;
    private Animator CharAnim;

    //ширина для прогресса бара
    private float LoadingBorderWidth;
    private float LoadingLineWidth;

    //для процентов и таймера
    private float FakePercent;
    private float FakePercentStep;
    private float FakePercentTime;

    //переменная для Application.LoadLevel
    private string LevelName;

    private AsyncOperation async;

    public AudioSource LoadingAudio;

	void Start ()
    {
        LoadingBorderRect = LoadingBorder.GetComponent<RectTransform>();
        LoadingLineRect = LoadingLine.GetComponent<RectTransform>();
        KrugRect = Krug.GetComponent<RectTransform>();

        LoadingBorderWidth = LoadingBorderRect.rect.width;
        LoadingLineWidth = 0;

        ShowingScreen(false);
        // A high sorting order draws this canvas above screen-space canvases with lower orders.
        GetComponent<Canvas>().sortingOrder = 500;

        // Delays by roughly one frame the second read of the border width in InvokeStart, which
        // sets the bar's full length.
        Invoke("InvokeStart", Time.deltaTime);
    }

    void InvokeStart()
    {
        Resources.UnloadUnusedAssets();
        LoadingBorderWidth = LoadingBorderRect.rect.width;
        LoadingLineWidth = 0;
    }

    public IEnumerator launchLevel(string LevelName)
    {
        //Перебрасываем на следущий уровень
        async = SceneManager.LoadSceneAsync(LevelName);
        // Yielding the AsyncOperation resumes this coroutine only after the scene has loaded; with
        // default activation, the new scene replaces the current one as soon as it is ready.
        yield return async;
    }

    //Фейковая загрузка
    public void FakeLoading(string levelName)
    {
        // isShowScreen keeps a second call from starting another timer and another load while the
        // overlay is up.
        if (isShowScreen == false)
        {
            LevelName = levelName;

            //подгрузка картинки для "главного окна"
            SetLoadingImage(levelName);
            //Показ главного окна
            ShowingScreen(true);

            //затухание звука
            AudioListener.volume = 0;
            // Listener volume 0 silences all sources; ignoreListenerVolume keeps this one audible.
            LoadingAudio.ignoreListenerVolume = true;
            LoadingAudio.Play();

            //наполнение переменных значениями
            FakePercent = 0;
            FakePercentStep = 1;
            FakePercentTime = 0.12f;
            // At one percent per 0.12 s, the load starts after 1.44 s and the bar reaches 90 after
            // 10.8 s.
            InvokeRepeating("PercentIncrease", FakePercentTime, FakePercentTime);           
        }

    }

    void PercentIncrease()
    {
        //прибавка процентов
        FakePercent += FakePercentStep;

        // Exact float comparison holds here because adding 1.0 repeatedly stays exact; the value
        // passes 12 only once, so the load starts only once.
        if (FakePercent == 12)
        {
            StartCoroutine("launchLevel", LevelName);
        }

        //если заполнение 90 и выше, то отменяем ображение PercentIncrease
        if (FakePercent >= 90)
        {
            if (IsInvoking("PercentIncrease") == true)
            {
                CancelInvoke("PercentIncrease");
            }

            // Holds the bar at 95 percent; it never reaches 100.
            FakePercent = 95;
        }
    }

    void FixedUpdate()
    {
        //заполнение полосы
        LoadingLineWidth = (LoadingBorderWidth /100) * FakePercent;
        LoadingLineSetWidth(LoadingLineRect, LoadingLineWidth);
    }

    private void LoadingLineSetSize(RectTransform trans, Vector2 newSize)
    {
        // Resizes about the pivot by splitting the growth between the two edges by pivot ratio.
        // With pivot x at 0, a change from 100 to 150 moves only the right edge, out by 50.
        Vector2 oldSize = trans.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
        trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
    }

    private void LoadingLineSetWidth(RectTransform trans, float newSize)
    {
        LoadingLineSetSize(LoadingLineRect, new Vector2(newSize, trans.rect.size.y));
    }

    public void ShowingScreen(bool ShowScreen)
    {
        BlackImage.enabled = ShowScreen;
        FonImage.enabled = ShowScreen;
        CharImage.enabled = ShowScreen;
        Logo.enabled = ShowScreen;
        // The border and line images are disabled in both states, so only the other images and
        // Krug's animator follow the flag.
        LoadingBorder.enabled = false;
        LoadingLine.enabled = false;
        Krug.GetComponent<Animator>().enabled = ShowScreen;

        isShowScreen = ShowScreen;
    }

    /// <summary>
    /// Menu and level scenes get a random pair; each named story scene gets its own pair, with
    /// Final reusing Anton's; any other name keeps the sprites already set.
    /// </summary>
    void SetLoadingImage(string levelName)
    {
        if(levelName == "Menu")
        {
            RandScreen();
        }
        else if (levelName == "level0")
        {
            RandScreen();
        }
        else if (levelName == "level1")
        {
            RandScreen();
        }
        else if (levelName == "level2")
        {
            RandScreen();
        }
        else if (levelName == "level2part1")
        {
            RandScreen();
        }
        else if (levelName == "level0_2")
        {
            RandScreen();
        }
        else if (levelName == "Timan")
        {
            FonImage.sprite = NewImageTiman;
            CharImage.sprite = NewCharTiman;
        }
        else if (levelName == "Karina")
        {
            FonImage.sprite = NewImageKarina;
            CharImage.sprite = NewCharKarina;
        }
        else if (levelName == "MCPoh")
        {
            FonImage.sprite = NewImagePoh;
            CharImage.sprite = NewCharPoh;
        }
        else if (levelName == "Anton")
        {
            FonImage.sprite = NewImageAnton;
            CharImage.sprite = NewCharAnton;
        }
        else if (levelName == "Final")
        {
            FonImage.sprite = NewImageAnton;
            CharImage.sprite = NewCharAnton;
        }
    }

    void RandScreen()
    {
        // The integer overload excludes the upper bound, so rand is 1 to 5 and each of the five
        // pairs is equally likely.
        int rand = UnityEngine.Random.Range(1, 6);

        if (rand == 1)
        {
            FonImage.sprite = NewImageKarina;
            CharImage.sprite = NewCharKarina;
        }
        if (rand == 2)
        {
            FonImage.sprite = NewImageTiman;
            CharImage.sprite = NewCharTiman;
        }
        if (rand == 3)
        {
            FonImage.sprite = NewImagePoh;
            CharImage.sprite = NewCharPoh;
        }
        if (rand == 4)
        {
            FonImage.sprite = NewImageAnton;
            CharImage.sprite = NewCharAnton;
        }
        if (rand == 5)
        {
            FonImage.sprite = NewImageChurki;
            CharImage.sprite = NewCharChurki;
        }
    }

    private static LoadScreen myInstance;
    public static LoadScreen Instance
    {
        get
        {
            if (myInstance == null)
            {
                // Looked up once and cached; it returns null if no LoadScreen is active, and
                // Unity's null check makes a destroyed instance be looked up again.
                myInstance = FindObjectOfType(typeof(LoadScreen)) as LoadScreen;
            }

            return myInstance;
        }
    }
}
