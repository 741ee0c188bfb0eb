/*
 * Shows two splash materials in turn. After waitTimer seconds or a mouse click, the first fades
 * from colorStart to colorEnd over lerpTime seconds and holds for one second. The second then
 * fades from colorEnd back to colorStart. Once both are done, the next timeout or click loads the
 * LoadingScreen scene. Update, Skip and an Invoke callback coordinate through the shared time,
 * lerpProgress and done flags.
 */
using UnityEngine;

public class SplashScreenManager : MonoBehaviour {

    public Material firstSplashMat;

    public Material secondSplashMat;

    public float waitTimer = 5f;

    public float lerpTime = 1f;

    public Color colorStart;
    public Color colorEnd;


    private bool isSkipping = false;

    private bool firstSplashDone = false;

    private bool secondSplashDone = false;

    private float time;

    private float lerpProgress = 0;

    private float rate;

    private bool firstMatDone = false;

	// Use this for initialization
	void Start () 
    {
        firstSplashMat.color = colorStart;
        secondSplashMat.color = colorEnd;

        
        firstMatDone = false;
        isSkipping = false;
        firstSplashDone = false;
        secondSplashDone = false;
        time = waitTimer;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (isSkipping == false)
        {
            // The countdown pauses while a fade runs, so a timeout cannot fire mid-fade.
            time -= Time.deltaTime;
        }

        if (time <= 0)
        {
            Skip();
        }

        if (Input.GetMouseButtonDown(0))
        {
            Skip();
        }

        if (isSkipping == true & firstSplashDone == false)
        {
            Debug.Log("Skipping first mat");
            // With lerpTime 1, rate is 1, so at 60 frames per second lerpProgress reaches 1 after
            // about 60 frames. Color.Lerp clamps its factor, so the color then equals colorEnd
            // exactly and the equality test below succeeds.
            rate = 1.0f / lerpTime;
            if (lerpProgress < 1)
            {
                lerpProgress += Time.deltaTime * rate;
                firstSplashMat.color = Color.Lerp(colorStart, colorEnd, lerpProgress);
            }

            if (firstSplashMat.color == colorEnd && firstMatDone == false)
            {
                Invoke("SetFirstSplashDone", 1f);
                // This flag schedules the one-second Invoke once, not on every frame while the
                // color sits at colorEnd.
                firstMatDone = true;
            } 
        }

        if (firstSplashDone == true && secondSplashDone == false)
        {
            rate = 1.0f / lerpTime;
            if (lerpProgress < 1)
            {
                lerpProgress += Time.deltaTime * rate;
                secondSplashMat.color = Color.Lerp(colorEnd, colorStart, lerpProgress);
            }

            if (secondSplashMat.color == colorStart)
            {
                
                lerpProgress = 0;
                rate = 0;
                time = waitTimer;
                secondSplashDone = true;
                // Clearing isSkipping lets a timeout or click call Skip again, which now finds
                // both splashes done and loads the next scene.
                isSkipping = false;
            }
        }
	}

    private void Skip()
    {
        // Each call restarts the countdown, while clicks during a fade change nothing else.
        time = waitTimer;
        if (isSkipping == false)
        {
            isSkipping = true;
    
            if (firstSplashDone == true && secondSplashDone == true)
            {
                LoadNextScene();
            }

        }
    }

    private void SetFirstSplashDone()
    {
        lerpProgress = 0;
        rate = 0;
        firstSplashDone = true;
    }

    private void LoadNextScene()
    {
        Application.LoadLevel("LoadingScreen");
    }

}
