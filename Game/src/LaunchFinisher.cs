/*
 * Shows a loading bar that tracks the share of registered launch tasks reporting done, and loads
 * the Main scene once the bar is full.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LaunchFinisher : MonoBehaviour
{
    public Image updateProgress;
    public Text percentText;
    float progressDelayTime = 0.3f;

    List<ILaunchTask> tasks;


    public void RegisterTask(ILaunchTask task)
    {
        tasks.Add(task);
    }

    void Awake()
    {
        tasks = new List<ILaunchTask>();
        updateProgress.fillAmount = 0f;
    }

    void Update()
    {
        var doneCount = 0;
        foreach(var item in tasks)
        {
            if (item.Done())
            {
                doneCount++;
            }
        }

        var percent = ShowProgress(1f * doneCount / tasks.Count);
        if (percent >= 1f)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        }
    }

    /// <summary>
    /// The bar only moves forward, by at most deltaTime / 0.3 per frame, so a full fill takes at
    /// least 0.3 s. Example: with 0.016 s frames the step is about 0.053, so target 0.5 with fill
    /// 0.48 moves by just 0.02.
    /// </summary>
    private float ShowProgress(float currPercent)
    {
        var dis = currPercent - updateProgress.fillAmount;
        if (dis > 0f)
        {
            var delt = Time.deltaTime / progressDelayTime;
            delt = dis >= delt ? delt : dis;
            updateProgress.fillAmount += delt;
        }

        percentText.text = (Mathf.Floor(updateProgress.fillAmount * 100)) + "%";

        return updateProgress.fillAmount;
    }
}
