using UnityEngine;

/// <summary>
/// Hit stop: time slows to 1 - intensity for a number of frames, then runs at full speed again.
/// </summary>
public class TimeManager : MonoBehaviour
{
    private int framesLeft = 0;

    public void HitStop(float intensity, int frames)
    {
        Time.timeScale = 1 - intensity;
        framesLeft = frames;
    }
    // Update is called once per frame
    void Update()
    {
        if (framesLeft > 0)
        {
            framesLeft--;
            if (framesLeft == 0) Time.timeScale = 1;
        }
    }
}
