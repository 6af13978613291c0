/*
 * Shows frames per second as text, and through the Run coroutine a latency bar that pings the
 * current server IP every interval seconds. The class is an FB.Singleton of itself, and
 * OnClickWindow toggles the ping window.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FE_PingDisplay : FB.Singleton<FE_PingDisplay>
{
    public List<Image> images; // Assign in inspector
    public bool isMessenger = false;

    public float maxLatency = 0.100f;
    public float minLatency = 0f;
    public float interval = 10f;
    public Text pingValue;
    public Text fpsValue;
    public GameObject pingwindows;
    public float UpdateInterval = 1.0F;
    private float LastInterval;
    private int Frames = 0;
    public float Fps;
    private string old_fpsstring = string.Empty;


    // Use this for initialization
    void Start()
    {
        LastInterval = Time.realtimeSinceStartup;
        Frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ++Frames;
        // Counts frames and, once UpdateInterval real seconds have passed, divides by the elapsed
        // time; 58 frames over 1.02 s shows fps:57. Real time keeps Time.timeScale out of the
        // rate.
        if (Time.realtimeSinceStartup > LastInterval + UpdateInterval)
        {
            Fps = Frames / (Time.realtimeSinceStartup - LastInterval);
            Frames = 0;
            LastInterval = Time.realtimeSinceStartup;
            old_fpsstring = "fps:" + Fps.ToString("f0");
            if (fpsValue.text != old_fpsstring)
            {
                fpsValue.text = "fps:" + Fps.ToString("f0");
            }
        }



    }

    void OnEnable()
    {
    }

    public void OnClickWindow()
    {
        if (!pingwindows.activeSelf)
        {
            pingwindows.SetActive(true);
        }
        else
        {
            pingwindows.SetActive(false);
        }
    }

    IEnumerator Run()
    {
        foreach (Image image in images)
        {
            image.gameObject.SetActive(false);
        }

        while (true)
        {
            int numImages = images.Count;
            // Splits the min-to-max latency range into one band per image, with the last image
            // standing for the lowest latency.
            float delta = (maxLatency - minLatency) / numImages;
            float latency = 0f;
            if (!isMessenger)
            {
                Ping ping = new Ping(PublicGameData.current.ip);

                float elapsed = 0f;
                while (!ping.isDone && elapsed < interval)
                {
                    yield return null;
                    elapsed += Time.deltaTime;
                }
                // ping.time is in milliseconds, hence the division; a ping still unfinished after
                // interval seconds counts as the elapsed seconds, which clamps to image 0 with the
                // defaults.
                latency = elapsed < interval ? (float)ping.time / 1000 : elapsed;
            }

            // With 4 images and the defaults delta is 0.025, so 0.060 s gives 3 - 2 = 1; in
            // messenger mode latency stays 0 and the last image shows.
            int index = numImages - 1 - (int)((latency - minLatency) / delta);
            index = Mathf.Clamp(index, 0, numImages - 1);

            foreach (Image unitImage in images)
            {
                unitImage.gameObject.SetActive(false);
            }
            images[index].gameObject.SetActive(true);
            pingValue.text = (latency * 1000).ToString();
            yield return new WaitForSeconds(interval);
        }
    }
}
