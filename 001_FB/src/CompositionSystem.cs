/*
 * Lets the player lay out the on-screen control buttons. The player drags each button inside a
 * bounds rectangle, resizes it between minScale and maxScale, and saves positions and scales as
 * JSON under the persistent data path. Start measures each button's parent, records the starting
 * layout as defaults, and then loads any saved file over it. Pointer callbacks from each
 * CompositionTarget move the selected button, and every drag or scale change is clamped by
 * ClampTargetPosition, which marks the layout dirty and recolours the outlines. Saving is refused
 * while two buttons overlap by more than overlapCheckDistance, and exit and preview ask first when
 * there are unsaved changes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CompositionSystem : MonoBehaviour
{
    /// <summary>
    /// File name under Application.persistentDataPath. SaveConfig writes it and GetConfigData reads
    /// it.
    /// </summary>
    public const string ConfigFilePath = "buttonPrefer";
    public const string ButtonCompositionSceneName = "ButtonComposition";
    public const string SaveSuccessContent = "保存成功！";
    public const string ButtonOverlappedContent = "按钮间相距过近，可能会产生误触，请重新设置";
    public const string SaveQueryContent = "是否保存此次修改？";
    public const string SaveButtonContent = "保存";
    public const string DontSaveButtonContent = "不保存";
    /// <summary>
    /// Object names that ShowhideInternal looks up with GameObject.Find when originUI or trainingUI
    /// is not assigned in the inspector.
    /// </summary>
    public const string OriginUIName = "GameUI(Clone)";
    public const string TrainingUIName = "Training(Clone)";

    public const string BoundsName = "Bounds";
    /// <summary>
    /// Label for saveButton, chosen in Start by state; SaveAndPreviewName is the game-state label.
    /// </summary>
    public const string SaveName = "保存";
    public const string SaveAndPreviewName = "保存/预览";

    /// <summary>
    /// In isolate, Awake shows the editor at once, exit unloads the ButtonComposition scene and
    /// preview starts training. In game, exit and preview only hide the editor over the running
    /// game UI.
    /// </summary>
    public enum State
    {
        isolate,
        game
    }

    /// <summary>
    /// JsonUtility form of a layout. Each array is indexed in the same order as buttons.
    /// ApplyConfig reads positions and scales but not buttonType.
    /// </summary>
    [Serializable]
    public class ConfigData
    {
        public Vector2[] buttonPosition;
        public float[] buttonScale;
        public byte[] buttonType;
    }

    public State state;
    public string buttonType;

    /// <summary>
    /// Order of this array fixes the index used by buttonScales, scaleFactors, offsets, defaultData
    /// and the saved file.
    /// </summary>
    public RectTransform[] buttons;
    public GameObject scaleUIGroup;
    public Text targetScaleTextView;
    public Slider targetScaleSliderview;
    public Button expandButton;
    public Button shrinkButton;
    public Text buttonDescriptionText;

    public CompositionOptionPanel optionPanel;

    public RectTransform boundsMask;
    public RectTransform excludeBoundsMask;
    public GameObject boundsPrefab;
    /// <summary>
    /// World-space rectangle of boundsMask, taken once in Start. ClampTargetPosition keeps every
    /// button except joysticks inside it.
    /// </summary>
    Rect bounds;
    /// <summary>
    /// World-space rectangle of excludeBoundsMask. Its bottom-left to top-right diagonal is a line
    /// that button centres are pushed below.
    /// </summary>
    Rect excludeBounds;

    public GameObject originUI;
    public GameObject layoutUI;
    public GameObject trainingUI;
    public Button saveButton;
    public Button previewButton;

    public ButtonBoundsColorPellet boundsPellet;

    /// <summary>
    /// Scale limits. The slider's 0..1 range maps linearly onto them, so with 0.5 and 1.5 a slider
    /// value of 0.5 means scale 1.
    /// </summary>
    public float maxScale = 1.5f;
    public float minScale = 0.5f;
    /// <summary>
    /// Scale change per expand or shrink step.
    /// </summary>
    public float scaleMutaValue = 0.02f;
    /// <summary>
    /// Overlap margin in world units. Two rectangles count as overlapping only when they intersect
    /// by more than this on both axes.
    /// </summary>
    public float overlapCheckDistance = 10f;

    /// <summary>
    /// -1 means no button is selected.
    /// </summary>
    int targetIndex = -1;
    float[] buttonScales;

    /// <summary>
    /// Per button: local width of the parent divided by its world width. It converts world-space
    /// distances into anchoredPosition units.
    /// </summary>
    float[] scaleFactors;
    /// <summary>
    /// Per button: the negated world centre of the parent. Adding it to a pointer position measures
    /// that position from the parent's centre.
    /// </summary>
    Vector2[] offsets;
    bool onDrag;
    Vector2 offset;
    float canvaScale;

    /// <summary>
    /// Grab offset recorded by OnDragBegan, so the button keeps its position relative to the finger
    /// instead of jumping to it.
    /// </summary>
    Vector2 touchDelta;
    float scaleFactor;

    /// <summary>
    /// Layout as authored in the scene, with every scale 1. Used by reset and for buttons missing
    /// from a saved file.
    /// </summary>
    ConfigData defaultData;

    /// <summary>
    /// Set by clamping and by reset, cleared by SaveConfig. Exit and preview ask to save only while
    /// it is set.
    /// </summary>
    bool dirty;

    public bool isOn { get; private set; }

    public static bool showImmediatly = false;

    void Awake()
    {
        if (state == State.isolate)
        {
            Show();
        }
    }

    // Use this for initialization
    void Start()
    {
        Vector2 buttonBoundsMaskSize = boundsMask.sizeDelta;
        // Caps the mask height at its width before its world rectangle is read further down.
        buttonBoundsMaskSize.y = Mathf.Min(buttonBoundsMaskSize.y, buttonBoundsMaskSize.x);
        boundsMask.sizeDelta = buttonBoundsMaskSize;

        switch (state)
        {
            case State.isolate:
                saveButton.GetComponentInChildren<Text>().text = SaveName;
                previewButton.gameObject.SetActive(true);
                break;
            case State.game:
                saveButton.GetComponentInChildren<Text>().text = SaveAndPreviewName;
                previewButton.gameObject.SetActive(false);
                break;
        }

        RectTransform content = GetComponent<RectTransform>();

        Vector3[] cornerss = new Vector3[4];

        content.GetWorldCorners(cornerss);
        scaleFactor = content.sizeDelta.x / (cornerss[2].x - cornerss[0].x);
        offset = new Vector2(-content.anchoredPosition.x - Screen.width, -content.anchoredPosition.y);

        buttonScales = new float[buttons.Length];
        foreach (var button in buttons)
        {
            // Gives each target a back reference so that its pointer events call this editor.
            button.GetComponent<CompositionTarget>().system = this;
        }

        scaleFactors = new float[buttons.Length];
        offsets = new Vector2[buttons.Length];
        Vector3[] cornersl = new Vector3[4];
        for (int i = buttons.Length - 1; i >= 0; i--)
        {
            RectTransform button = buttons[i];
            RectTransform cont = button.parent as RectTransform;

            cont.GetWorldCorners(cornerss);
            cont.GetLocalCorners(cornersl);
            // Example: parent local width 400 and world width 200 give 2, so a correction of 10
            // world units moves anchoredPosition by 20.
            scaleFactors[i] = (cornersl[2].x - cornersl[0].x) / (cornerss[2].x - cornerss[0].x);
            offsets[i] = new Vector2(cornerss[0].x + cornerss[2].x, cornerss[0].y + cornerss[2].y) * -0.5f;

            // Joysticks get no outline child. Later Find(BoundsName) calls return nothing for
            // them, so they are skipped when outlines are coloured.
            if (button.GetComponent<CompositionTarget>().buttonType == CompositionTarget.ButtonType.joyStick)
            {
                continue;
            }

            GameObject boundsInstance = Instantiate(boundsPrefab);
            boundsInstance.name = BoundsName;
            boundsInstance.SetActive(true);
            RectTransform boundsInstanceRectTransform = boundsInstance.GetComponent<RectTransform>();
            // Stretched anchors under the button make the outline fill it and scale with it.
            boundsInstanceRectTransform.SetParent(button, false);
            boundsInstanceRectTransform.anchorMin = Vector2.zero;
            boundsInstanceRectTransform.anchorMax = Vector2.one;

            Image image = boundsInstance.GetComponent<Image>();

            // Each outline gets its own material copy, so setting material.color on one outline
            // does not recolour the others that share the prefab material.
            image.material = new Material(image.material);
        }

        // Without a mask the rectangle keeps its default zero size.
        if (boundsMask)
        {
            boundsMask.GetWorldCorners(cornerss);
            bounds = new Rect(cornerss[0].x,
                              cornerss[0].y,
                              cornerss[2].x - cornerss[0].x,
                              cornerss[2].y - cornerss[0].y);
        }

        if (excludeBoundsMask)
        {
            excludeBoundsMask.GetWorldCorners(cornerss);
            excludeBounds = new Rect(cornerss[0].x,
                              cornerss[0].y,
                              cornerss[2].x - cornerss[0].x,
                              cornerss[2].y - cornerss[0].y);
        }

        // Defaults are captured before LoadConfig, so they hold the scene's layout rather than the
        // saved one.
        defaultData = new ConfigData();
        defaultData.buttonPosition = Array.ConvertAll(buttons, (button) => { return button.anchoredPosition; });
        defaultData.buttonScale = new float[buttonScales.Length];
        for (int i = defaultData.buttonScale.Length - 1; i >= 0; i--)
        {
            defaultData.buttonScale[i] = 1f;
        }

        for (int i = buttonScales.Length - 1; i >= 0; i--)
        {
            buttonScales[i] = 1f;
        }

        LoadConfig();

        UpdateButtonBoundsView();
    }

    void LoadConfig()
    {
        // GetConfigData returns null when no file exists. ApplyConfig then only clears the
        // selection, and the authored layout stays.
        ConfigData data = GetConfigData();
        ApplyConfig(data);
    }

    void ApplyConfig(ConfigData data)
    {
        // Clears the selection and sets the scale view to the midpoint before the null check, so
        // this reset also happens when there is no data.
        SetTargetIndex(-1);
        UpdateScaleView(0.5f * (minScale + maxScale));

        if (data == null)
        {
            return;
        }

        // Walks every button. Indices beyond the saved arrays take defaults: a file saved with 6
        // entries loaded with 8 buttons leaves indices 6 and 7 at their scene positions and scale
        // 1. buttonScale is read with the same index, so it must be at least as long as
        // buttonPosition.
        for (int i = defaultData.buttonPosition.Length - 1; i >= 0; i--)
        {
            if (i < data.buttonPosition.Length)
            {
                buttons[i].anchoredPosition = data.buttonPosition[i];
                buttonScales[i] = data.buttonScale[i];
                buttons[i].localScale = buttonScales[i] * Vector3.one;
            }
            else
            {
                buttons[i].anchoredPosition = defaultData.buttonPosition[i];
                buttonScales[i] = defaultData.buttonScale[i];
                buttons[i].localScale = buttonScales[i] * Vector3.one;
            }
        }
    }

    void SaveConfig()
    {
        var data = new ConfigData()
        {
            buttonPosition = Array.ConvertAll(buttons, (button) => { return button.anchoredPosition; }),
            buttonScale = buttonScales,
            buttonType = Array.ConvertAll(buttons, (button) => { return (byte)button.GetComponent<CompositionTarget>().buttonType; })
        };
        // Writes pretty-printed JSON and replaces any earlier file.
        string json = JsonUtility.ToJson(data, true);
        string path = System.IO.Path.Combine(Application.persistentDataPath, ConfigFilePath);
        System.IO.File.WriteAllText(path, json);
        UploadConfig(json);

        dirty = false;

        // Has the in-game control layer reapply button transforms, if an instance exists.
        if (FB.UIControl.instance)
        {
            FB.UIControl.instance.ApplyButtonTransform();
        }
    }

    void UploadConfig(string json)
    {
    }

    int GetTargetIndex(RectTransform target)
    {
        // Returns -1 when target is not in buttons.
        return Array.FindIndex(buttons, (suit) => { return suit == target; });
    }

    RectTransform GetTarget(int index)
    {
        // Returns null for any index outside the array, including -1.
        return index >= 0 && index < buttons.Length ? buttons[index] : null;
    }

    /// <summary>
    /// Changes the selected flags only when the index really changes. It then syncs the scale view
    /// and description, or disables the scale controls when nothing is selected.
    /// </summary>
    void SetTargetIndex(int targetIndex)
    {

        if (this.targetIndex != targetIndex)
        {
            RectTransform preTransform = GetTarget(this.targetIndex);
            if (preTransform != null)
            {
                preTransform.GetComponent<CompositionTarget>().selected = false;
            }

            RectTransform curTransform = GetTarget(targetIndex);
            if (curTransform != null)
            {
                curTransform.GetComponent<CompositionTarget>().selected = true;
            }
        }
        this.targetIndex = targetIndex;

        if (targetIndex >= 0 && targetIndex < buttons.Length)
        {
            if (scaleUIGroup)
            {
                UpdateScaleView(buttonScales[targetIndex]);
            }
            if (buttonDescriptionText)
            {
                // Types not listed leave buttonType with its previous text.
                switch (GetTarget(targetIndex).GetComponent<CompositionTarget>().buttonType)
                {
                    case CompositionTarget.ButtonType.pass:
                        buttonType = "传球、要球、抢断";
                        break;
                    case CompositionTarget.ButtonType.shoot:
                        buttonType = "投篮、盖帽、篮板";
                        break;
                    case CompositionTarget.ButtonType.postup:
                        buttonType = "背身单打、防守";
                        break;
                    case CompositionTarget.ButtonType.dribble:
                        buttonType = "突破、掩护、自动干扰";
                        break;
                    case CompositionTarget.ButtonType.fever:
                        buttonType = "爆发技";
                        break;
                    case CompositionTarget.ButtonType.chat:
                        buttonType = "快捷聊天";
                        break;
                    case CompositionTarget.ButtonType.joyStick:
                        buttonType = "摇杆";
                        break;
                    case CompositionTarget.ButtonType.controlChange:
                        buttonType = "ControlChange";
                        break;
                    default:
                        break;
                }
                buttonDescriptionText.text = buttonType;
            }
            // Moving the button and its parent last among their siblings draws the selected button
            // above the others.
            buttons[targetIndex].SetAsLastSibling();
            (buttons[targetIndex].parent as RectTransform).SetAsLastSibling();
        }
        else
        {
            SetScaleUIGroupEnable(false);
            if (buttonDescriptionText)
            {
                buttonDescriptionText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Clamps in two stages, both in world units converted to anchoredPosition through
    /// scaleFactors. Joysticks and an empty selection are left alone.
    /// </summary>
    void ClampTargetPosition()
    {
        RectTransform target = GetTarget(targetIndex);
        if (!target)
        {
            return;
        }
        if(target.GetComponent<CompositionTarget>().buttonType == CompositionTarget.ButtonType.joyStick){
            return;
        }
        Vector2 targetNewPosition = target.anchoredPosition;
        Vector3[] cornerss = new Vector3[4];

        target.GetWorldCorners(cornerss);

        float scaleFactor = scaleFactors[targetIndex];

        Vector2 offset = Vector2.zero;

        // Example: left edge at x=90, bounds.xMin=100 and scale factor 2 give a correction of 10
        // world units, so anchoredPosition.x grows by 20.
        if (cornerss[0].x < bounds.xMin)
        {
            float factor = bounds.xMin - cornerss[0].x;
            targetNewPosition.x += factor * scaleFactor;
            offset.x += factor;
        }
        if (cornerss[0].y < bounds.yMin)
        {
            float factor = bounds.yMin - cornerss[0].y;
            targetNewPosition.y += factor * scaleFactor;
            offset.y += factor;
        }
        if (cornerss[2].x > bounds.xMax)
        {
            float factor = bounds.xMax - cornerss[2].x;
            targetNewPosition.x += factor * scaleFactor;
            offset.x += factor;
        }
        if (cornerss[2].y > bounds.yMax)
        {
            float factor = bounds.yMax - cornerss[2].y;
            targetNewPosition.y += factor * scaleFactor;
            offset.y += factor;
        }

        // The corners move by the same world offset, so the second stage starts from the clamped
        // position.
        for (int i = cornerss.Length - 1; i >= 0; i--)
        {
            cornerss[i].x += offset.x;
            cornerss[i].y += offset.y;
        }

        // The button is treated as a circle whose radius is half its world width.
        Vector2 center = new Vector2(cornerss[0].x + cornerss[2].x, cornerss[0].y + cornerss[2].y) * 0.5f;
        float radius = (cornerss[2].x - cornerss[0].x) * 0.5f;

        // b is the diagonal length. Lowering the diagonal by radius*b/width moves it a
        // perpendicular distance of radius, so a centre on the lowered line makes the circle just
        // touch the real diagonal.
        float b = Mathf.Sqrt(excludeBounds.width * excludeBounds.width + excludeBounds.height * excludeBounds.height);
        Vector2 node1 = new Vector2(excludeBounds.xMin, excludeBounds.yMin - radius * b / excludeBounds.width);
        Vector2 node2 = new Vector2(excludeBounds.xMax, excludeBounds.yMax - radius * b / excludeBounds.width);
        // Slope of the diagonal, equal to excludeBounds.height / width.
        float k1 = (node2.y - node1.y) / (node2.x - node1.x);


        // A centre above the lowered line means the circle crosses the diagonal into the excluded
        // corner.
        float yAtCenter = k1 * (center.x - node1.x) + node1.y;
        if (center.y > yAtCenter)
        {
            //垂直方向的直线的交点y
            float pX = (k1 * k1 * node1.x + k1 * (center.y - node1.y) + center.x) / (k1 * k1 + 1);
            // (pX, pY) is the foot of the perpendicular from the centre onto the lowered line.
            // Example: k1=1, node1=(0,0), centre (0,10) give pX=5 and pY=5, so the button moves by
            // (5,-5) world units.
            float pY = k1 * (pX - node1.x) + node1.y;
            float factor = pY - center.y;
            targetNewPosition.y += factor * scaleFactor;
            factor = pX - center.x;
            targetNewPosition.x += factor * scaleFactor;
        }

        target.anchoredPosition = targetNewPosition;


        // Marks the layout dirty even when no correction was needed.
        dirty = true;
        UpdateButtonBoundsView();
    }

    /// <summary>
    /// Paints every outline normal or selected, then overrides both buttons of any conflicting
    /// pair, so the conflict colour wins over the selection colour. Buttons with no outline are
    /// skipped in both passes.
    /// </summary>
    void UpdateButtonBoundsView()
    {
        // Tracks the foreach position so it can be compared with targetIndex.
        int index = -1;
        foreach (var button in buttons)
        {
            index++;
            Transform bounds = button.transform.Find(BoundsName);
            if (!bounds)
            {
                continue;
            }
            bounds.GetComponent<Image>().material.color = index == targetIndex ?
                boundsPellet.selectColor : boundsPellet.normalColor;
        }

        Vector3[] cornerss = new Vector3[4];
        Vector3[] cornerse = new Vector3[4];
        // Visits each unordered pair once (j < i). A pair that conflicts overrides the colours set
        // above.
        for (int i = buttons.Length - 1; i >= 0; i--)
        {
            buttons[i].GetWorldCorners(cornerss);
            for (int j = i - 1; j >= 0; j--)
            {
                buttons[j].GetWorldCorners(cornerse);
                // Same test as CheckButtonOverlapped. With a margin of 10, rectangles overlapping
                // by 8 are not flagged, while an overlap of 12 on both axes is.
                if ((cornerss[0].x + overlapCheckDistance < cornerse[2].x &&
                    cornerss[0].y + overlapCheckDistance < cornerse[2].y &&
                    cornerse[0].x + overlapCheckDistance < cornerss[2].x &&
                    cornerse[0].y + overlapCheckDistance < cornerss[2].y))
                {
                    Transform boundsI = buttons[i].Find(BoundsName);
                    Transform boundsJ = buttons[j].Find(BoundsName);
                    if (boundsI)
                    {
                        boundsI.GetComponent<Image>().material.color = boundsPellet.intersectColor;
                    }
                    if (boundsJ)
                    {
                        boundsJ.GetComponent<Image>().material.color = boundsPellet.intersectColor;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A second pointer is ignored while a drag is active. touchDelta is chosen so that OnDragMoved
    /// rebuilds the starting position from the starting pointer. Example: scale factor 2, anchored
    /// (100,0), pointer (300,200) and offset (-250,-200) give touchDelta (0,0), and moving the
    /// pointer to (310,200) moves anchored x to 120.
    /// </summary>
    public void OnDragBegan(RectTransform target, PointerEventData data)
    {
        if (onDrag)
        {
            return;
        }
        onDrag = true;
        SetTargetIndex(GetTargetIndex(target));
        touchDelta = target.anchoredPosition / scaleFactors[targetIndex]
            - data.position
            - offsets[targetIndex];
    }

    /// <summary>
    /// Adds deltaValue to the current scale of the selected button.
    /// </summary>
    void ClampTargetScale(float deltaValue)
    {
        if (targetIndex < 0 || targetIndex >= buttons.Length)
        {
            return;
        }

        SetTargetScale(buttonScales[targetIndex] + deltaValue);
    }

    void SetTargetScale(float value)
    {
        if (targetIndex < 0 || targetIndex >= buttons.Length)
        {
            return;
        }

        // After clamping, an unchanged value returns early, so steps at a limit neither clamp the
        // position nor set dirty.
        value = Mathf.Clamp(value, minScale, maxScale);
        if (buttonScales[targetIndex] == value)
        {
            return;
        }
        buttonScales[targetIndex] = value;
        GetTarget(targetIndex).localScale = buttonScales[targetIndex] * Vector3.one;

        UpdateScaleView(buttonScales[targetIndex]);
        // Growing can push the button past the bounds, so its position is clamped again.
        ClampTargetPosition();
    }

    public void OnDragMoved(RectTransform target, PointerEventData data)
    {
        // Drags on any button other than the selected one, such as a second finger, are ignored.
        if (GetTargetIndex(target) != targetIndex)
        {
            return;
        }
        // Joysticks can be selected and resized but not moved.
        if (target.GetComponent<CompositionTarget>().buttonType == CompositionTarget.ButtonType.joyStick)
        {
            return;
        }

        target.anchoredPosition = scaleFactors[targetIndex]
            * (data.position + offsets[targetIndex] + touchDelta);

        ClampTargetPosition();
        // Scale controls stay disabled while dragging. OnDragEnded turns them back on.
        SetScaleUIGroupEnable(false);
    }

    public void OnDragEnded(RectTransform target, PointerEventData data)
    {
        if (!onDrag)
        {
            return;
        }

        // A release on another button leaves the drag active.
        if (GetTargetIndex(target) != targetIndex)
        {
            return;
        }
        onDrag = false;
        SetScaleUIGroupEnable(true);
    }


    /// <summary>
    /// Pressing selects the button and starts the drag, so a tap alone selects it and shows the
    /// select colour.
    /// </summary>
    public void OnPointerDown(RectTransform target, PointerEventData data)
    {
        OnDragBegan(target, data);
        UpdateButtonBoundsView();
    }

    public void OnPointerUp(RectTransform target, PointerEventData data)
    {
        OnDragEnded(target, data);
    }

    float extendButtonpressTimer;
    bool extendButtonRepeateTrigged;

    /// <summary>
    /// StopAllCoroutines also ends a running shrink repeat. Releasing before 0.25 s gives one step
    /// in OnExtendButtonLeft. Holding repeats every 0.1 s, so a 0.5 s hold gives about three steps
    /// and no extra step on release.
    /// </summary>
    public void OnExtendButtonPress()
    {
        if (targetIndex < 0 || targetIndex >= buttons.Length)
        {
            return;
        }

        StopAllCoroutines();
        extendButtonRepeateTrigged = false;
        StartCoroutine(ExtendButtonCroutine());
    }

    /// <summary>
    /// Stops the repeat. With no selection, ClampTargetScale does nothing.
    /// </summary>
    public void OnExtendButtonLeft()
    {
        if (!extendButtonRepeateTrigged)
        {
            ClampTargetScale(scaleMutaValue);
        }
        StopAllCoroutines();
    }

    IEnumerator ExtendButtonCroutine()
    {
        yield return new WaitForSeconds(0.25f);
        extendButtonRepeateTrigged = true;
        while (true)
        {
            ClampTargetScale(scaleMutaValue);
            yield return new WaitForSeconds(0.1f);
        }
    }

    float shrinkButtonPressTimer;
    bool shrinkButtonRepeateTrigged;

    /// <summary>
    /// Mirrors the expand button with a negative step and its own repeat flag.
    /// </summary>
    public void OnShrinkButtonPress()
    {
        if (targetIndex < 0 || targetIndex >= buttons.Length)
        {
            return;
        }

        StopAllCoroutines();
        shrinkButtonRepeateTrigged = false;
        StartCoroutine(ShrinkButtonCroutine());
    }

    public void OnShrinkButtonLeft()
    {
        if (!shrinkButtonRepeateTrigged)
        {
            ClampTargetScale(-scaleMutaValue);
        }
        StopAllCoroutines();
    }

    IEnumerator ShrinkButtonCroutine()
    {
        yield return new WaitForSeconds(0.25f);
        shrinkButtonRepeateTrigged = true;
        while (true)
        {
            ClampTargetScale(-scaleMutaValue);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void OnSliderValueChanged()
    {
        if (!targetScaleSliderview)
        {
            return;
        }

        // With no selection the slider is held at its midpoint. The inequality check avoids
        // assigning an equal value.
        if (targetIndex < 0 || targetIndex >= buttons.Length)
        {
            if (targetScaleSliderview.value != 0.5f)
            {
                targetScaleSliderview.value = 0.5f;
            }
        }
        else
        {
            // Example: limits 0.5 and 1.5 with slider 0.25 give scale 0.75.
            float value = Mathf.Lerp(minScale, maxScale, targetScaleSliderview.value);
            SetTargetScale(value);
        }
    }


    void UpdateScaleView(float value)
    {
        if (targetScaleTextView)
        {
            targetScaleTextView.text = Mathf.RoundToInt(100 * value) + "%";
        }
        if (targetScaleSliderview)
        {
            // Inverse of the slider mapping: scale 1.25 shows "125%" and sets the slider to 0.75.
            targetScaleSliderview.value = (value - minScale) / (maxScale - minScale);
        }
    }
    /// <summary>
    /// Ends any drag, restores the authored layout and clears the selection. Nothing is written
    /// until a save, and dirty makes exit ask first.
    /// </summary>
    public void OnResetButtonPress()
    {
        if (onDrag)
        {
            OnDragEnded(buttons[targetIndex], null);
        }
        ApplyConfig(defaultData);
        dirty = true;
        UpdateButtonBoundsView();
    }

    public void OnSaveButtonPress()
    {
        SaveInternal();
    }


    /// <summary>
    /// Returns false and writes nothing while any buttons overlap. In game state a successful save
    /// also leaves the editor.
    /// </summary>
    bool SaveInternal()
    {
        if (onDrag)
        {
            OnDragEnded(buttons[targetIndex], null);
        }

        if (CheckButtonOverlapped())
        {
            ShowOptionPanel(ButtonOverlappedContent, "确定", null);
            return false;
        }
        else
        {
            SaveConfig();
            if (state == State.isolate)
            {
                ShowOptionPanel(SaveSuccessContent, "确定", null);
            }
            else
            {
                ExitInternal();
            }
            return true;
        }
    }

    void SaveAndExit()
    {
        if (SaveInternal())
        {
            ExitInternal();
        }
    }

    void SaveAndEnterPreview()
    {
        if (SaveInternal())
        {
            PreviewInternal();
        }
    }

    /// <summary>
    /// Checks every ordered pair of buttons, joysticks included, and skips a button against itself
    /// by reference. Returns at the first overlap, and false when there are no buttons.
    /// </summary>
    bool CheckButtonOverlapped()
    {
        Vector3[][] cornersss = new Vector3[buttons.Length][];
        for (int i = cornersss.Length - 1; i >= 0; i--)
        {
            cornersss[i] = new Vector3[4];
            buttons[i].GetWorldCorners(cornersss[i]);
        }

        foreach (Vector3[] corners in cornersss)
        {
            foreach (Vector3[] cornerss in cornersss)
            {
                if (corners == cornerss)
                {
                    continue;
                }

                if (corners[0].x + overlapCheckDistance < cornerss[2].x &&
                    corners[0].y + overlapCheckDistance < cornerss[2].y &&
                    cornerss[0].x + overlapCheckDistance < corners[2].x &&
                    cornerss[0].y + overlapCheckDistance < corners[2].y)
                    return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Asks whether to save unsaved changes. The choices lead to SaveAndExit or to ExitInternal,
    /// which discards them.
    /// </summary>
    public void OnExitButtonPress()
    {
        if (dirty)
        {
            ShowOptionPanel(SaveQueryContent, SaveButtonContent, SaveAndExit, DontSaveButtonContent, ExitInternal);
        }
        else
        {
            ExitInternal();
        }
    }

    /// <summary>
    /// In game state the saved file is reloaded before hiding, so unsaved edits are dropped.
    /// </summary>
    void ExitInternal()
    {
        if (state == State.isolate)
        {
            SceneManager.UnloadScene(ButtonCompositionSceneName);
        }
        else
        {
            LoadConfig();
            UpdateButtonBoundsView();
            optionPanel.Hide();
            Hide();
        }
    }

    /// <summary>
    /// Same prompt as exit, leading to preview with or without saving.
    /// </summary>
    public void OnPreviewButtonPress()
    {
        if (dirty)
        {
            ShowOptionPanel(SaveQueryContent, SaveButtonContent, SaveAndEnterPreview, DontSaveButtonContent, PreviewInternal);
        }
        else
        {
            PreviewInternal();
        }
    }

    /// <summary>
    /// In isolate state it starts training. In game state it only hides, keeping the edited layout
    /// on screen.
    /// </summary>
    void PreviewInternal()
    {
        if (state == State.isolate)
        {
            EnterTrain();
        }
        else
        {
            optionPanel.Hide();
            Hide();
        }
    }

    void SetScaleUIGroupEnable(bool enable)
    {

        if (targetScaleSliderview)
        {
            targetScaleSliderview.interactable = enable;
        }
        if (expandButton)
        {
            expandButton.interactable = enable;
        }
        if (shrinkButton)
        {
            shrinkButton.interactable = enable;
        }
    }

    void ShowOptionPanel(string content)
    {
        if (optionPanel)
        {
            optionPanel.Show(content);
        }
    }

    void ShowOptionPanel(string content, string buttonContent, Action buttonAction)
    {
        if (optionPanel)
        {
            optionPanel.Show(content, buttonContent, buttonAction);
        }
    }

    void ShowOptionPanel(string content, string positiveContent, Action positiveAction, string negativeContent, Action negativeAction)
    {
        if (optionPanel)
        {
            optionPanel.Show(content, positiveContent, positiveAction, negativeContent, negativeAction);
        }
    }

    public void Show()
    {
        ShowhideInternal(true);
    }

    public void Hide()
    {
        ShowhideInternal(false);
    }

    /// <summary>
    /// Does nothing when already in the requested state. The layout is hidden through a CanvasGroup
    /// (alpha 0, no raycasts, not interactable), added if missing, so the object stays active.
    /// Gameplay controls are turned off while the editor is shown and all turned back on when it is
    /// hidden.
    /// </summary>
    void ShowhideInternal(bool show)
    {
        if (isOn == show)
        {
            return;
        }
        isOn = show;
        if (!originUI)
        {
            originUI = GameObject.Find(OriginUIName);
        }
        if (!trainingUI)
        {
            trainingUI = GameObject.Find(TrainingUIName);
        }
        if (layoutUI)
        {
            var cg = layoutUI.GetComponent<CanvasGroup>();
            if (!cg)
            {
                cg = layoutUI.AddComponent<CanvasGroup>();
            }
            cg.blocksRaycasts = show;
            cg.interactable = cg.blocksRaycasts;
            cg.alpha = cg.blocksRaycasts ? 1f : 0f;
        }
        if (FB.UIControl.instance)
        {
            if (show)
            {
                FB.UIControl.instance.DeactivateControls(
                    FB.UIControl.ControlID.Circle,
                    FB.UIControl.ControlID.Cross,
                    FB.UIControl.ControlID.Fever,
                    FB.UIControl.ControlID.Move,
                    FB.UIControl.ControlID.Rectangle,
                    FB.UIControl.ControlID.Triangle,
                    FB.UIControl.ControlID.ControlChange);
            }
            else
            {
                FB.UIControl.instance.ActivateAllControls();
            }
        }
    }

    /// <summary>
    /// Sets training mode. Only when a first player exists does it pick the skin with skinIndex 1
    /// for that player's character and store lobby data for it.
    /// </summary>
    void EnterTrain()
    {
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.TRAINING;
        if (UsersDataManager.instance.playerList != null && UsersDataManager.instance.playerList[0] != null)
        {
            System.Collections.Generic.List<SkinData> skinlist = new System.Collections.Generic.List<SkinData>();
            SkinData skin = CharacterDataManager.skinList.Find(x => x.skinIndex == 1 && x.playerID == UsersDataManager.instance.playerList[0].characterID);
            skinlist.Add(skin);
            Utile.LobbyGameComputerDataSaveReady();
            Utile.LobbyGameDataAddComputerMyself(skinlist, 0);
            Utile.LobbyGameDataSave(0);
        }
    }

    /// <summary>
    /// Static so other code can read the saved layout without an instance. Returns null when no
    /// file exists.
    /// </summary>
    public static ConfigData GetConfigData()
    {
        ConfigData buttonPref = null;
        string path = System.IO.Path.Combine(Application.persistentDataPath, ConfigFilePath);
        if (System.IO.File.Exists(path))
        {
            buttonPref = JsonUtility.FromJson<ConfigData>(System.IO.File.ReadAllText(path));
        }
        return buttonPref;
    }

    /// <summary>
    /// Static wrappers around the control layer that do nothing when it has no instance.
    /// </summary>
    public static void UIControlApplyTransform()
    {
        if (FB.UIControl.instance)
        {
            FB.UIControl.instance.ApplyButtonTransform();
        }
    }

    public static void UIControlActiveAll()
    {
        if (FB.UIControl.instance)
        {
            FB.UIControl.instance.ActivateAllControls();
        }
    }

    /// <summary>
    /// Turns off the same gameplay controls as ShowhideInternal does when the editor is shown.
    /// </summary>
    public static void UIControlDeactiveAll()
    {
        if (FB.UIControl.instance)
        {
            FB.UIControl.instance.DeactivateControls(
                FB.UIControl.ControlID.Circle,
                FB.UIControl.ControlID.Cross,
                FB.UIControl.ControlID.Fever,
                FB.UIControl.ControlID.Move,
                FB.UIControl.ControlID.Rectangle,
                FB.UIControl.ControlID.Triangle,
                FB.UIControl.ControlID.ControlChange);
        }
    }
}
