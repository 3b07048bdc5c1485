/*
 * Animates a UI image on request. PanUp slides it from the bottom of its parent to the top over a
 * duration, and FadeToOpacity lerps its alpha. Each runs in Update on its own timer and clears its
 * flag when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneImage : MonoBehaviour
{
    RectTransform rt;
    private float verticalSize = 800;

    private bool isPanning;
    private float panTimer;
    private float panTimerMax;

    private bool isFading;
    private float fadeTimer;
    private float fadeTimerMax;
    private float targetOpacity;
    private float oldOpacity;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }
    public void PanUp(float duration)
    {
        isPanning = true;
        // Resetting the timer restarts a pan that is already running from the bottom pose.
        panTimer = 0;
        panTimerMax = duration;
    }
    public void FadeToOpacity(float opacity, float duration)
    {
        fadeTimer = 0;
        fadeTimerMax = duration;
        // Starting from the current alpha lets a fade that interrupts another continue without a
        // jump.
        oldOpacity = GetComponent<Image>().color.a;
        targetOpacity = opacity;
        isFading = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (isPanning)
        {
            panTimer += Time.deltaTime;
            if (panTimer > panTimerMax)
            {
                panTimer = panTimerMax;
                isPanning = false;
            }
            // A zero duration lands on the end pose at once.
            float progress = panTimerMax > 0 ? panTimer / panTimerMax : 1;
            // Both anchors move from y 0 to 1 at the center x, while the offsets keep an 800-unit
            // square. At progress 0 the rect spans 0..800 above the bottom; at 0.5 it spans
            // -400..400 around the middle; at 1 it spans -800..0 below the top.
            rt.anchorMax = new Vector2(0.5f, Mathf.Lerp(0, 1, progress));
            rt.anchorMin = new Vector2(0.5f, Mathf.Lerp(0, 1, progress));
            rt.offsetMax = new Vector2(verticalSize / 2, Mathf.Lerp(verticalSize, 0 , progress));
            rt.offsetMin = new Vector2(-verticalSize / 2, Mathf.Lerp(0, -verticalSize, progress));
        }
        if (isFading)
        {
            fadeTimer += Time.deltaTime;
            if (fadeTimer > fadeTimerMax)
            {
                fadeTimer = fadeTimerMax;
                isFading = false;
            }
            // The color is rebuilt as white, so any RGB tint on the Image is replaced during a
            // fade.
            GetComponent<Image>().color = new Color(1, 1, 1, Mathf.Lerp(oldOpacity, targetOpacity, fadeTimerMax > 0 ? fadeTimer / fadeTimerMax : 1));
        }
    }
}
