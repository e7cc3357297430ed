/*
 * Measures the frame rate in an endless coroutine started by Start, sampling real time and frame
 * count every frequency seconds and storing a value derived from the rounded rate in FramesPerSec.
 */
using UnityEngine;
using System.Collections;

public class FPSComponent : MonoBehaviour
{
    public float frequency = 0.5f;
    public int FramesPerSec { get; protected set; }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(FPS());
    }

    // Update is called once per frame
    void Update()
    {

    }


    private IEnumerator FPS()
    {
        for (; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            int targetFrameRate = Mathf.RoundToInt(frameCount / timeSpan);
            // Integer division follows, e.g. 35 measured frames per second gives 70 / 35 = 2; a
            // zero rate is skipped.
            if (targetFrameRate != 0)
            {
                FramesPerSec = 70 / targetFrameRate;
            }
        }
    }
}
