/*
 * Sets a soft-clipped 720x960 view on a UIPanel and makes a scrolling backdrop by growing a
 * texture's width and height each frame, wrapping the growth so it starts over. ResetBGScrollCR
 * fixes the base size from the screen, and Update reruns it whenever the screen size changes.
 */
using UnityEngine;
using System.Collections;

public class PanelWindow : MonoBehaviour
{

    public UIPanel panelMain;
    public UITexture _texBackgroundScroller;

    // Backdrop
    float fXStart, fYStart;
    float fXWidth, fYHeight;
    float fXMax, fYMax;
    private int screenWidth = 0, screenHeight = 0;
    private Vector2 savedOffset;
    public float scrollXSpeed = 0.1f;
    public float scrollYSpeed = 0.1f;

    // Use this for initialization
    void Awake ()
    {
        panelMain.clipping = UIDrawCall.Clipping.SoftClip;
        panelMain.clipSoftness = new Vector2(10, 0);            
        panelMain.baseClipRegion = new Vector4(0, 0, 720, 960);
    }

    private void Start()
    {
        StartCoroutine(ResetBGScrollCR());
    }

    private IEnumerator ResetBGScrollCR()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        fXMax = 380; //720/9 * 4 = 320 + 60
        fYMax = 418;

        // Base size is twice the screen plus the wrap length, so a 1080-wide screen gives 2540.
        fXStart = (screenWidth * 2) + fXMax;
        fYStart = (screenHeight * 2) + fYMax;
        D.LogD("ScreenChange: {0} x {1} (BG: {2} x {3})", Screen.width, Screen.height, fXStart, fYStart);
        panelMain.clipping = UIDrawCall.Clipping.SoftClip;
        panelMain.clipSoftness = new Vector2(10, 0);
        panelMain.baseClipRegion = new Vector4(0, 0, 720, 960);
        
        // The clip region starts at y 0 and moves to y 36 only after this frame has ended.
        yield return new WaitForEndOfFrame();
        panelMain.baseClipRegion = new Vector4(0, 36, 720, 960);
    }

    // Update is called once per frame
	void Update ()
	{
        // screenWidth stays 0 until the coroutine first runs, so scrolling waits for it.
        if (screenWidth == 0)
            return;

        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            StartCoroutine(ResetBGScrollCR());
        }

        // Mathf.Repeat wraps the offset into 0 to fXMax: at time 5000 with speed 0.1, 500 wraps to
        // 120.
        float offsetX = Mathf.Repeat(Time.time * scrollXSpeed, fXMax);
        float offsetY = Mathf.Repeat(Time.time * scrollYSpeed, fYMax);

        _texBackgroundScroller.width = (int)(fXStart + offsetX);
        _texBackgroundScroller.height = (int)(fYStart + offsetY);
	}
}
