/*
 * Plays back a recorded list of skill key commands on an on-screen control layout. A coroutine
 * handles one command per step: it offsets the thumb from its rest point, shows a button as
 * pressed and moves a hand-pointer image onto that button. Each step runs at most one short
 * pointer animation (tap, press, release or slide), timed to the step's duration. StopSimulateCmd
 * ends all of this and restores the rest layout.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FESkillControl : MonoBehaviour {
    /// <summary>
    /// Knob moved up to one world unit away from originPos to show each command's stick direction.
    /// </summary>
    public Transform thumb;
    /// <summary>
    /// Buttons lit by the command letters 'o', 'x', 't', 's' and 'f' through GetInputButton; their
    /// disabledSprite is the idle look and pressedSprite the pressed look.
    /// </summary>
    public Button o;
    public Button x;
    public Button t;
    public Button s;
    public Button f;
    public Image handTips;

    private Vector2 originPos = Vector2.zero;
    void Start()
    {
        originPos = thumb.position;
    }

    public void StartSimulateCmd(List<SkillReviewDatas.SkillKeyCmd> cmds)
    {
        // A null list plays nothing and hides the pointer.
        if(cmds!=null){
            StartCoroutine(OnSimulateKeyInput(cmds));
        }else{
            handTips.gameObject.SetActive(false);
        }
    }

    public void StopSimulateCmd()
    {
        // Stops the playback coroutine and any pointer animation, since all of them are started on
        // this component.
        StopAllCoroutines();
        thumb.position = originPos;
        o.image.sprite = o.spriteState.disabledSprite;
        x.image.sprite = x.spriteState.disabledSprite;
        t.image.sprite = t.spriteState.disabledSprite;
        s.image.sprite = s.spriteState.disabledSprite;
        f.image.sprite = f.spriteState.disabledSprite;
    }


    private void ResetHandTips()
    {
        if (handTips){
            handTips.gameObject.SetActive(true);
            // Zeroing anchoredPosition places the pointer at its new parent button's anchor point.
            var rect = handTips.gameObject.GetComponent<RectTransform>();
            rect.anchoredPosition = Vector2.zero;
        }
    }

    System.Collections.IEnumerator OnSimulateKeyInput(List<SkillReviewDatas.SkillKeyCmd> cmds)
    {
        Coroutine thumbTipsCoroutine = null;
        thumb.position = originPos;
        for (var i=0;i< cmds.Count;++i)
        {
            var cmd = cmds[i];
            // Diagonals use 0.7 per axis, so their length (about 0.99) matches the one-unit
            // straight moves; for example, RightUp puts the knob at originPos + (0.7, 0.7).
            switch(cmd.dir){
                case KeysIcon.Direction.Up:
                    thumb.position = originPos + new Vector2(0, 1);
                break;
                case KeysIcon.Direction.RightUp:
                    thumb.position = originPos + new Vector2(0.7f, 0.7f);
                break;
                case KeysIcon.Direction.Right:
                    thumb.position = originPos + new Vector2(1, 0);
                break;
                case KeysIcon.Direction.RightDown:
                    thumb.position = originPos + new Vector2(0.7f, -0.7f);
                break;
                case KeysIcon.Direction.Down:
                    thumb.position = originPos + new Vector2(0, -1);
                break;
                case KeysIcon.Direction.LeftDown:
                    thumb.position = originPos + new Vector2(-0.7f, -0.7f);
                break;
                case KeysIcon.Direction.Left:
                    thumb.position = originPos + new Vector2(-1, 0);
                break;
                case KeysIcon.Direction.LeftUp:
                    thumb.position = originPos + new Vector2(-0.7f, 0.7f);
                break;
            }
            if(thumbTipsCoroutine!=null){
                StopCoroutine(thumbTipsCoroutine);
            }
            Button key = null;
            if(cmd.cmd == 'l'){//摇杆滑动
                var currentTips = handTips.gameObject.transform.position;
                // The slide target is the next command's button, so a slide step is expected to be
                // followed by a key step.
                var targetBtn = GetInputButton(cmds[i+1].cmd);
                // Assigning transform.parent keeps the world position. After the pointer is
                // parented and zeroed it sits at the target, and it stays there when moved back
                // until the slide starts from currentTips.
                handTips.gameObject.transform.parent = targetBtn.gameObject.transform;
                ResetHandTips();
                var targetTips = handTips.gameObject.transform.position;
                handTips.gameObject.transform.parent = this.gameObject.transform.parent;
                thumbTipsCoroutine = StartCoroutine(OnThumbSlide(currentTips,targetTips,cmd.duration));
            }else{//按钮按下
                key = GetInputButton(cmd.cmd);
                if(key!=null){
                    key.image.sprite = key.spriteState.pressedSprite;
                    handTips.gameObject.transform.parent = key.gameObject.transform;
                    ResetHandTips();
                    // A press followed by a slide only tilts the pointer down, and the press after
                    // the slide releases it, so the tilt is held during the slide.
                    if(i<cmds.Count-1 && cmds[i+1].cmd=='l'){//第一次按下
                        handTips.gameObject.transform.localRotation = Quaternion.AngleAxis(0,Vector3.forward);
                        thumbTipsCoroutine = StartCoroutine(OnThumbPress(cmd.duration));
                    }else if(i>0 && cmds[i-1].cmd == 'l'){//后续按下，回弹
                        // There is no rotation reset here, because the release starts from the
                        // 32-degree tilt left by the earlier press.
                        thumbTipsCoroutine = StartCoroutine(OnThumbUp(cmd.duration));
                    }else{//带提示点击
                        handTips.gameObject.transform.localRotation = Quaternion.AngleAxis(0,Vector3.forward);
                        thumbTipsCoroutine = StartCoroutine(OnThumbClick(cmd.duration));
                    }
                }else{//不带提示点击
                    handTips.gameObject.SetActive(false);
                }
            }
            
            // After cmd.duration seconds, the knob returns to rest, the key returns to its idle
            // sprite and the pointer animation is cut off.
            yield return new WaitForSeconds(cmd.duration);
            thumb.position = originPos;
            if(key!=null){
                key.image.sprite = key.spriteState.disabledSprite;
            }
            if(thumbTipsCoroutine!=null){
                StopCoroutine(thumbTipsCoroutine);
            }
        }
    }

    /// <summary>
    /// Tilts the pointer 0, 8, 16, 24, 32 degrees and then back from 32 to 0, one step every
    /// duration/10, so ten waits fill the step; for example, 0.5 s gives 0.05 s per step.
    /// </summary>
    IEnumerator OnThumbClick(float duration)
    {
        var delta = duration/10;
        for(var i=0;i<5;++i)
        {
            yield return new WaitForSeconds(delta);
            handTips.gameObject.transform.localRotation = Quaternion.AngleAxis(i*8,Vector3.forward);
        }
        for(var i=4;i>=0;--i)
        {
            yield return new WaitForSeconds(delta);
            handTips.gameObject.transform.localRotation = Quaternion.AngleAxis(i*8,Vector3.forward);
        }
    }

    /// <summary>
    /// First half of the tap: five waits of duration/10 end at a 32-degree tilt that is left in
    /// place.
    /// </summary>
    IEnumerator OnThumbPress(float duration)
    {
        var delta = duration/10;
        for(var i=0;i<5;++i)
        {
            yield return new WaitForSeconds(delta);
            handTips.gameObject.transform.localRotation = Quaternion.AngleAxis(i*8,Vector3.forward);
        }
    }

    /// <summary>
    /// Holds for half the duration, then tilts back from 32 to 0 degrees over the other half.
    /// </summary>
    IEnumerator OnThumbUp(float duration)
    {
        var delta = duration/10;
        for(var i=0;i<5;++i)
        {
            yield return new WaitForSeconds(delta);
        }
        for(var i=4;i>=0;--i)
        {
            yield return new WaitForSeconds(delta);
            handTips.gameObject.transform.localRotation = Quaternion.AngleAxis(i*8,Vector3.forward);
        }
    }

    /// <summary>
    /// Moves the pointer by linear interpolation at t = 0, 0.1 up to 0.9, one point per
    /// duration/10. The point passes through a Vector2, so z becomes 0.
    /// </summary>
    IEnumerator OnThumbSlide(Vector3 start,Vector3 end,float duration)
    {
        var delta = duration/10;
        for(var i=0;i<10;++i)
        {
            Vector2 inner = Vector3.Lerp(start,end,i*0.1f);
            handTips.gameObject.transform.position = inner;
            yield return new WaitForSeconds(delta);
        }
    }

    /// <summary>
    /// Maps a command letter to its button; any other letter, including the slide letter 'l', gives
    /// null.
    /// </summary>
    private Button GetInputButton(char cmd){
        Button btn = null;
        switch(cmd){
            case 'o':
            btn = o;
            break;
            case 's':
            btn = s;
            break;
            case 't':
            btn = t;
            break;
            case 'x':
            btn = x;
            break;
            case 'f':
            btn = f;
            break;
        }
        return btn;
    }
}
