/*
 * Counts frames in windows of about a third of a second to get a frame rate, keeps a smoothed
 * frame time, and writes both to the assigned text every frame.
 */
using UnityEngine;

public class bl_FramesPerSeconds : MonoBehaviour{

    [SerializeField]private UnityEngine.UI.Text FPSText;

    float deltaTime = 0.0f;
	public float frameCount;
	public float dt;
	public float fps2;
	private float updateRate = 3f;
    //Вывод ФПС
	void Update() 
	{
        //ФПС для андроида
        frameCount++;
		dt += Time.deltaTime;
		// Example: 20 frames over 0.34 s give a rate of about 58.8.
		if (dt > 1.0/updateRate)
		{
			fps2 = frameCount / dt ;
			frameCount = 0;
			dt -= 1.0f/updateRate;
		}

        if (FPSText == null)
            return;

        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        string text = string.Format("{0:0.0} ms ({1:0.} FPS)", msec, fps2+1); //Можно поменять местами FPS
        FPSText.text = text.ToUpper();
		
	}
}
