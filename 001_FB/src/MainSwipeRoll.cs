/*
 * Toggles between two stacked panels with HOTween position tweens and a rotation tween on each
 * click. Odd clicks play FIRST forward at once and SECOND forward after 0.3 s, with obj_second
 * brought to the front. Even clicks play SECOND and FIRST back with BearInit, with obj_first in
 * front. isGo blocks clicks from the start of a run until a delayed tween completes.
 */
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

public class MainSwipeRoll : MonoBehaviour
{
    public Image buttom;
    private int incount = 0;
    public GameObject obj_first;
    public GameObject obj_second;
    public HoTweenPosition[] FIRST;
    public HoTweenPosition[] SECOND;
    public HotweenRotation rotation;
    /// <summary>
    /// Cleared by every tween run and set again only in the completion callbacks of the delayed
    /// group, so OnClick ignores clicks while the panels move.
    /// </summary>
    private bool isGo = true;
    
    private void ExcuteFirstHotweenPosition(System.Action action)
    {
        isGo = false;
        for (int i = 0; i < FIRST.Length; i++)
        {
            // The element is copied to a local because the loop variable i is shared by all the
            // closures; reading FIRST[i] inside the callback would use its final value.
            HoTweenPosition tween = FIRST[i];
            FIRST[i].gameObject.SetActive(true);
            FIRST[i].delay = 0;
            FIRST[i].Init();
            FIRST[i].SetOnComplet(() =>
            {
                tween.gameObject.SetActive(false);
                if (action != null)
                {
                    action();
                }
            }).Excute();
        }
    }

    private void ExcuteSecondHotweenPosition()
    {
        isGo = false;
        // Making obj_second the last sibling draws it above obj_first while it slides in.
        obj_second.transform.SetAsLastSibling();
        for (int i = 0; i < SECOND.Length; i++)
        {
            HoTweenPosition tween = SECOND[i];
            SECOND[i].gameObject.SetActive(true);
            SECOND[i].delay = 0.3f;
            SECOND[i].Init();
            SECOND[i].SetOnComplet(() =>
            {
                isGo = true;
                tween.gameObject.SetActive(true);
            }).Excute();
        }
    }

    private void ExcuteBearFirstHotweenPosition()
    {
        isGo = false;
        obj_first.transform.SetAsLastSibling();
        for (int i = 0; i < FIRST.Length; i++)
        {
            HoTweenPosition tween = FIRST[i];
            FIRST[i].gameObject.SetActive(true);
            FIRST[i].delay = 0.3f;
            FIRST[i].BearInit();
            FIRST[i].SetOnComplet(() =>
            {
                isGo = true;
                tween.gameObject.SetActive(true);
            }).Excute();
        }
    }

    private void ExcuteBearSecondHotweenPosition(System.Action action)
    {
        isGo = false;
        for (int i = 0; i < SECOND.Length; i++)
        {
            HoTweenPosition tween = SECOND[i];
            SECOND[i].delay = 0;
            SECOND[i].gameObject.SetActive(true);
            SECOND[i].BearInit();
            SECOND[i].SetOnComplet(() =>
            {
                tween.gameObject.SetActive(false);
                if (action != null)
                {
                    action();
                }
            }).Excute();
        }
    }

    private void SetImageFall()
    {
        rotation.Init();
        rotation.Excute();
    }

    private void SetImageFallBack()
    {
        rotation.BearInit();
        rotation.Excute();
    }
    public void OnClick()
    {
        Debug.Log(isGo);
        if (!isGo)
            return;
        incount++;
        // The parity of incount picks the direction: clicks 1, 3 and 5 play forward, and clicks 2,
        // 4 and 6 play back.
        if (incount % 2 == 1)
        {
            buttom.gameObject.SetActive(true);
            Debug.Log(1);
            ExcuteFirstHotweenPosition(null);
            ExcuteSecondHotweenPosition();
            SetImageFall();
        }
        else
        {
            buttom.gameObject.SetActive(false);
            Debug.Log(2);
           
            ExcuteBearSecondHotweenPosition(null);
            ExcuteBearFirstHotweenPosition();
            
            SetImageFallBack();
        }
        if (incount > int.MaxValue)
        {
            incount = 2;
        }
    }
}
