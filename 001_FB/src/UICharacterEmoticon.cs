/*
 * Shows an emoticon sprite above a character's head and drives its animator. SetCharacter picks
 * the sprite, size and key; OnEnable chooses a custom or default trigger for that key and starts
 * timing; Update fires the End trigger once the time is up; FixedUpdate keeps the object on the
 * head bone. Because OnEnable reads the key, SetCharacter has to run before the object is enabled.
 * Each Unity callback and SetCharacter first checks a pair of static Lua functions: a hook runs
 * instead of the body, while a fix runs first and the body still follows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;namespace FB{
using LuaInterface;

public class UICharacterEmoticon : MonoBehaviour
{
    #region Private

    private Character character;

    /// <summary>
    /// Receives the sprite loaded in SetCharacter, which also makes it square.
    /// </summary>
    public Image Emoticon;

    // カスタム用トリガーのリスト
    public TriggerGroup[] triggerGroups;

    // 表示時間
    [HideInInspector]
    public float duration;

    // アニメータ
    private Animator animator;

    // 表示開始時間
    private float startTime;

    // 再生中
    private bool isOn;

    // 表示中
    [HideInInspector]
    public string currentKey;

    // デフォルト用トリガー
    [Header("Animator Trigger")]
    public string defaultTrigger = "Emoticon";

    // デフォルト用時間
    public float defaultLength = 0.3f;

    // 終了用トリガー
    private const string END_TRIGGER = "End";

    // カスタムトリガーの辞書
    private Dictionary<string, ClipGroup> triggerDictionary;

    // カスタムフラグ
    private bool isCustomized;

    // トリガー毎の設定
    [Serializable]
    public struct TriggerGroup
    {
        /// <summary>
        /// Key of triggerDictionary, compared against currentKey, which is the name given to
        /// SetCharacter.
        /// </summary>
        public string clipName;
        public ClipGroup clipGroup;
    }

    // クリップ情報
    [Serializable]
    public struct ClipGroup
    {
        public string trigger;
        /// <summary>
        /// Seconds that OnEnable subtracts from duration when this group is chosen.
        /// </summary>
        public float length;
    }

    #endregion

    // オフセット
    [Tooltip("Emoticons not in the offset group apply this offset.")]
    public Vector3 offset = Vector3.zero;

    private void Awake()
    {
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(this);
            return;
        }
        if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(this);
        }
        animator = GetComponent<Animator>();

        // Dictionary.Add throws on a duplicate or null clipName, so each clip name in
        // triggerGroups must be unique for Awake to finish.
        triggerDictionary = new Dictionary<string, ClipGroup>();

        for (int i = 0; i < triggerGroups.Length; i++)
        {
            triggerDictionary.Add(triggerGroups[i].clipName, triggerGroups[i].clipGroup);
        }
    }

    private void OnEnable()
    {
        if (m_Hook_OnEnable != null)
        {
            m_Hook_OnEnable.Call(this);
            return;
        }
        if (m_Fix_OnEnable != null)
        {
            m_Fix_OnEnable.Call(this);
        }
        // An empty key, or a key with no triggerGroups entry, falls back to defaultTrigger and
        // defaultLength.
        isCustomized = false;

        if (!string.IsNullOrEmpty(currentKey))
        {
            if (triggerDictionary.ContainsKey(currentKey))
            {
                isCustomized = true;
            }
        }

        float length = defaultLength;
        if (isCustomized)
        {
            length = triggerDictionary[currentKey].length;
        }

        // Reduces duration in place, so End fires length seconds before the set duration. For
        // example, duration 2 with defaultLength 0.3 fires End 1.7 s after enable. Because the
        // field itself changes, it has to be set again before each enable.
        duration -= length;
        // Real time is used, so time-scale changes do not stretch the display.
        startTime = Time.realtimeSinceStartup;
        isOn = false;

        string trigger = defaultTrigger;

        if (isCustomized)
        {
            trigger = triggerDictionary[currentKey].trigger;
        }

        animator.SetTrigger(trigger);
    }

    private void Update()
    {
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(this);
            return;
        }
        if (m_Fix_Update != null)
        {
            m_Fix_Update.Call(this);
        }
        // isOn is a latch meaning End has already been sent, so the trigger fires once per enable;
        // OnEnable and OnDisable clear it.
        if (!isOn && Time.realtimeSinceStartup > startTime + duration)
        {
            animator.SetTrigger(END_TRIGGER);
            isOn = true;
        }
    }

    private void FixedUpdate()
    {
        if (m_Hook_FixedUpdate != null)
        {
            m_Hook_FixedUpdate.Call(this);
            return;
        }
        if (m_Fix_FixedUpdate != null)
        {
            m_Fix_FixedUpdate.Call(this);
        }
        // With no character, the emoticon deactivates its own GameObject and stays hidden until
        // something activates it again.
        if (character == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Follows the head bone plus offset on each physics step; rotation is left unchanged.
        Vector3 headPosition = character.headBone.position;
        headPosition += offset;

        this.transform.position = headPosition;
    }

    public void SetCharacter(Character _character, string name, int size)
    {
        if (m_Hook_SetCharacter != null)
        {
            m_Hook_SetCharacter.Call(this, _character, name, size);
            return;
        }
        if (m_Fix_SetCharacter != null)
        {
            m_Fix_SetCharacter.Call(this, _character, name, size);
        }
        currentKey = name;
        this.character = _character;

        // The path is built from the key, so name must match a sprite file in that folder.
        Emoticon.sprite = AssetBundleLoader.LoadSprite("Assets/FBGame/Res/UIResources/Emotion/" + name + ".png");
        // size is used for both width and height.
        Emoticon.rectTransform.sizeDelta = new Vector2(size, size);
    }

    private void OnDisable()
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
        isOn = false;
    }
    #region luainterface

    private static LuaFunction m_Hook_Awake = null;
    private static LuaFunction m_Fix_Awake;

    private static LuaFunction m_Hook_OnEnable;
    private static LuaFunction m_Fix_OnEnable;

    private static LuaFunction m_Hook_Update;
    private static LuaFunction m_Fix_Update;

    private static LuaFunction m_Hook_FixedUpdate;
    private static LuaFunction m_Fix_FixedUpdate;

    private static LuaFunction m_Hook_SetCharacter;
    private static LuaFunction m_Fix_SetCharacter;

    private static LuaFunction m_Hook_OnDisable;
    private static LuaFunction m_Fix_OnDisable;

    #endregion
}
}
