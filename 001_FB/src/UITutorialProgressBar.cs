/*
 * Animates an Image toward a target over duration seconds, driving either its fill amount or its
 * local x position. Progress stops any running animation before starting a new one, so only one
 * runs at a time. Disabling the component also stops it. Progress, the coroutine and OnDisable can
 * each be replaced by a set m_Hook_ Lua function, or preceded by m_Fix_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class UITutorialProgressBar : MonoBehaviour
{
    /// <summary>
    /// fillAmount drives Image.fillAmount; transform drives the image's local x position.
    /// </summary>
    public enum Type
    {
        fillAmount,
        transform,
    }

    public Type type;
    public Image image;
    public float duration;
    Coroutine coroutine;

    public void Progress(float value)
    {
        if (m_Hook_Progress != null)
        {
            m_Hook_Progress.Call(this, value);
            return ;
        }

        if (m_Fix_Progress != null)
        {
            m_Fix_Progress.Call(this, value);
        }

        if (coroutine != null)
            StopCoroutine(coroutine);
        coroutine = StartCoroutine(ProgressCoroutine(value));
    }

    System.Collections.IEnumerator ProgressCoroutine(float value)
    {
        if (m_Hook_ProgressCoroutine != null)
        {
            m_Hook_ProgressCoroutine.Call(this, value);
            yield break;
        }

        if (m_Fix_ProgressCoroutine != null)
        {
            m_Fix_ProgressCoroutine.Call(this, value);
        }

        float elapsed = 0;
        // With a duration of 0 or less the loop never runs, and the image is left as it is.
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float t = elapsed / duration;
            switch (type)
            {
                case Type.fillAmount:
                    // Lerps from the current value, not the starting one, by a growing t. With
                    // duration 0.5, frames of 0.1 and a target of 1 from 0, the fill goes to 0.2
                    // and then 0.52. t reaches 1 on the last frame, so that frame lands exactly on
                    // the target.
                    image.fillAmount = Mathf.Lerp(image.fillAmount, value, t);
                    break;
                case Type.transform:
                    Vector3 pos = image.transform.localPosition;
                    pos.x = Mathf.Lerp(pos.x, value, t);
                    image.transform.localPosition = pos;
                    break;
            }
            yield return new WaitForEndOfFrame();
        }
        // Cleared so that the next Progress call has nothing to stop.
        coroutine = null;      
    }

    void OnDisable()
    {
        if (m_Hook_OnDisable != null)
        {
            m_Hook_OnDisable.Call(this);
            return;
        }

        if (m_Fix_OnDisable != null)
        {
            m_Fix_OnDisable.Call(this);
        }

        if (coroutine != null)
            StopCoroutine(coroutine);
    }

    private static LuaInterface.LuaFunction m_Hook_Progress = null;
    private static LuaInterface.LuaFunction m_Fix_Progress = null;
    private static LuaInterface.LuaFunction m_Hook_ProgressCoroutine = null;
    private static LuaInterface.LuaFunction m_Fix_ProgressCoroutine = null;
    private static LuaInterface.LuaFunction m_Hook_OnDisable = null;
    private static LuaInterface.LuaFunction m_Fix_OnDisable = null;
}
