/*
 * Runs a viewer that shows one character model at a time and plays a chosen clip positioned
 * relative to a rim transform, with the main camera rendered into a RawImage. Awake rebuilds
 * characterItems from SkillReviewDatas.instance. It then creates one button per character and per
 * animation, and instantiates each model with its body-type controller and a ball, leaving it
 * hidden. A character click shows that model and its animation buttons and records
 * currentCharacterIndex, which OnAnimationButtonClick uses to place modelRoot and play the clip.
 * Save writes the list back as CSV.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UISkillReviewRenderer : MonoBehaviour {
    [System.Serializable]
    public enum AnimationType {
        Dunk,
        Layup,
        Pass,
        JumpShot,
        CrowdControl
    }
    
    [System.Serializable]
	public class CharacterItem {
        public int id;
		public string bodyType;
		public string modelIndex = "001";

		[HideInInspector]
		public Button button;

		[HideInInspector]
		public GameObject model;

		public List<AnimationItem> animationItems;
	}

	[System.Serializable]
	public class AnimationItem
    {
        [HideInInspector]
        public Button button;
        public AnimationType type;
        public Vector3 offset;

        public float time;
        public string clipName;
        
        public int skill_id;
    }

    public List<CharacterItem> characterItems;
    
    public Transform characterButtonRoot;
    public Transform animationButtonRoot;
    public Transform modelRoot;

    public GameObject buttonPrefab;
    public Transform targetRim;

    public RawImage rawImage;

    /// <summary>
    /// Set only by OnCharacterButtonClick and read by OnAnimationButtonClick, so animation clicks
    /// act on the last selected character.
    /// </summary>
    private int currentCharacterIndex;

    /// <summary>
    /// Order matters: characterItems must be reloaded before buttons and models are built from it,
    /// and buttonPrefab is only hidden after every clone exists.
    /// </summary>
    void Awake()
    {
        LoadCharacterItem();

        //角色切换按钮
        int i = 0;
        foreach (CharacterItem item in characterItems)
        {
            //关联处理
            int local_i = i;
            GameObject characterButton = Instantiate(buttonPrefab);
            characterButton.transform.SetParent(characterButtonRoot);
            characterButton.transform.localRotation = Quaternion.identity;
            characterButton.transform.localScale = Vector3.one;
            item.button = characterButton.GetComponent<Button>();
            // Captures the per-iteration copy rather than i, so each button passes its own index
            // instead of the loop's final value.
            item.button.onClick.AddListener(() => OnCharacterButtonClick(local_i));
            // The label joins body type and model index, for example "XX" and "001" give "XX001".
            characterButton.GetComponentInChildren<Text>().text = item.bodyType.ToString() + item.modelIndex;
            
            //动作切换按钮
            int j = 0;
            foreach (AnimationItem animItem in item.animationItems)
            {
                //关联处理
                int animLocal_i = j;

                GameObject animationButton = Instantiate(buttonPrefab);
                animationButton.transform.SetParent(animationButtonRoot);
                animationButton.transform.localPosition = Vector3.zero;
                animationButton.transform.localRotation = Quaternion.identity;
                animationButton.transform.localScale = Vector3.one;
                animItem.button = animationButton.GetComponent<Button>();
                // The index is local to this character's list and is resolved against
                // currentCharacterIndex on click, which is why these buttons start hidden and only
                // the selected character's are shown.
                animItem.button.onClick.AddListener(() => OnAnimationButtonClick(animLocal_i));
                animationButton.GetComponentInChildren<Text>().text = animItem.clipName.ToString();
                animationButton.SetActive(false);
                ++j;
            }

            // If LoadModel finds no asset it returns null after logging a warning.
            GameObject resPrefab = LoadModel(item);
            GameObject model = Instantiate(resPrefab);
            item.model = model;
            model.transform.SetParent(modelRoot);
            Debug.Log(item.bodyType.ToString() + item.modelIndex);
            // The controller is chosen by body type; see LoadController for how clips are
            // overridden.
            model.GetComponent<Animator>().runtimeAnimatorController = LoadController(item.bodyType.ToString());
            GameObject ball = Instantiate(AssetBundleLoader.LoadPrefab("AnimationRendererSample/Ball"));
            Transform point = model.transform.FindChild("Ball_Point");
            // Passing false for worldPositionStays puts the ball at Ball_Point's local origin
            // instead of keeping its spawn position.
            ball.transform.SetParent(point, false);
            // Every model starts hidden until its character button is clicked.
            model.SetActive(false);

            ++i;
        }

        // Cloned buttons copied the prefab's active state at instantiation, so hiding it now
        // leaves the character buttons visible.
        buttonPrefab.SetActive(false);

        // The main camera draws into this 1920x1080 texture with a 24-bit depth buffer, and
        // rawImage displays it instead of the screen.
        RenderTexture renderTexture = new RenderTexture(1920, 1080, 24);
        Camera.main.targetTexture = renderTexture;
        rawImage.texture = renderTexture;
    }

	void LoadCharacterItem()
	{
		// Any list set in the Inspector is discarded, so contents always follow SkillReviewDatas,
		// in that dictionary's enumeration order.
		characterItems.Clear();
		foreach (KeyValuePair<int, SkillReviewDatas.CharacterItem> pair in SkillReviewDatas.instance.characters)
		{
			SkillReviewDatas.CharacterItem characterItemData = pair.Value;

			CharacterItem characterItem = new CharacterItem();
			characterItem.id = characterItemData.charId;
			characterItem.bodyType = characterItemData.type.ToString();
			characterItem.modelIndex = characterItemData.modelIndex.ToString();
			characterItem.animationItems = new List<AnimationItem> ();

			for (int i = 0; i < characterItemData.animations.Count; ++i) {
				AnimationItem animationItem = new AnimationItem();
				// The source type is cast by underlying value, so 0 maps to Dunk and 4 to
				// CrowdControl.
				animationItem.type = (AnimationType)characterItemData.animations[i].type;
				animationItem.offset = characterItemData.animations[i].offset;
				animationItem.time = characterItemData.animations[i].time;
				animationItem.clipName = characterItemData.animations[i].clipName;
                animationItem.skill_id = characterItemData.animations[i].skillId;
                characterItem.animationItems.Add(animationItem);
			}
			characterItems.Add(characterItem);
		}
	}

    /// <summary>
    /// Shows the chosen model and its animation buttons and hides every other character's. An index
    /// outside the list hides all models and leaves currentCharacterIndex unchanged.
    /// </summary>
    public void OnCharacterButtonClick(int _i)
    {
        //模型显示处理
        for (int i = 0; i < characterItems.Count; ++i)
        {
            if (i == _i)
            {
                characterItems[i].model.SetActive(true);
                foreach (AnimationItem animItem in characterItems[i].animationItems)
                {
                    animItem.button.gameObject.SetActive(true);
                }
                // The Animator is disabled so the model stays still until an animation button
                // enables it again.
                characterItems[i].model.GetComponent<Animator>().enabled = false;
                currentCharacterIndex = _i;
            }
            else
            {
                characterItems[i].model.SetActive(false);
                foreach (AnimationItem animItem in characterItems[i].animationItems)
                {
                    animItem.button.gameObject.SetActive(false);
                }
            }
        }
    }

	/// <summary>
	/// Places modelRoot by the clip's offset from the rim. For example, a rim at (0,3,5) and an
	/// offset of (0,1,2) give (0,2,3), and flattening y gives (0,0,3).
	/// </summary>
	public void OnAnimationButtonClick(int _i)
	{
		// コートリング
		modelRoot.transform.position = targetRim.position - characterItems[currentCharacterIndex].animationItems[_i].offset;

		// Height is forced to 0 so the model stays on the floor whatever the offset's y.
		modelRoot.transform.position = new Vector3(modelRoot.transform.position.x, 0, modelRoot.transform.position.z);

		//ここでモデル再生成
		characterItems[currentCharacterIndex].model.gameObject.SetActive(false);
		// Turning the object off and on resets the Animator to its default state before the new
		// clip starts.
		characterItems[currentCharacterIndex].model.gameObject.SetActive(true);

		//アニメーション処理
		characterItems[currentCharacterIndex].model.GetComponent<Animator>().enabled = true;
		// Plays on layer 0 the state whose name equals clipName, from the start.
		characterItems[currentCharacterIndex].model.GetComponent<Animator>().Play(characterItems[currentCharacterIndex].animationItems[_i].clipName, 0);
	}

    /// <summary>
    /// Body type "MD" gets the shared controller as is. Any other body type gets an override
    /// controller wrapping it, in which each base clip is replaced by a body-specific clip where
    /// one loads, and otherwise kept.
    /// </summary>
    private static RuntimeAnimatorController LoadController(string bodyShape)
    {
        var controller = AssetBundleLoader.LoadAsset<RuntimeAnimatorController>("assets/skillReview/res/skillReview/LobbyAnimController.controller");
        if (bodyShape == "MD")
        {
            return controller;
        }

        var backCourtUpper = new AnimatorOverrideController();
        backCourtUpper.name = bodyShape + "_controller";
        backCourtUpper.runtimeAnimatorController = controller;

        foreach (var clip in controller.animationClips)
        {
            var overrideClip = GetClip(bodyShape, clip.name);
            // Unity's object bool check is false for a null or missing asset, so absent clips keep
            // the base clip.
            if (overrideClip)
            {
                backCourtUpper[clip.name] = overrideClip;
            }
        }
        return backCourtUpper;
    }

    public static AnimationClip GetClip(string bodyShape, string clipName)
    {
        // For example, body shape "XX" and clip "Run" give "CharacterAnimations/XX/XX@Run".
        var path = string.Format("CharacterAnimations/{0}/{0}@{1}", bodyShape, clipName);
        var c = AssetBundleLoader.LoadAsset<AnimationClip>(path);
        return c;
    }

    static GameObject LoadModel(CharacterItem characterData)
    {
        // For example, body type "XX" and model index "001" give "CharacterModels/XX/XX001".
        var path = string.Format("CharacterModels/{0}/{0}{1}", characterData.bodyType, characterData.modelIndex);
        var perfab = AssetBundleLoader.LoadAsset<GameObject>(path);
        if (perfab == null)
        {
            Debug.LogWarning("Character model null: path=" + path);
            return null;
        }
        return perfab;
    }

    public void Reload()
    {
    }

    /// <summary>
    /// Writes a header row, then one row per animation in list order. A character with no
    /// animations writes no row.
    /// </summary>
    public void Save()
    {
        using (CsvFile.CsvFileWriter writer = new CsvFile.CsvFileWriter("assets/fblobby/res2/Tables/skillreview.csv"))
        {
            List<string> dataList = new List<string>();
            dataList.Add("char_id");
            dataList.Add("body_type");
            dataList.Add("model_index");
            dataList.Add("anim_type");
            dataList.Add("offset_x");
            dataList.Add("offset_y");
            dataList.Add("offset_z");
            dataList.Add("time");
            dataList.Add("clip_name");
            dataList.Add("skill_id");
            writer.WriteRow(dataList);
            for (int i = 0; i < characterItems.Count; ++i)
            {
                CharacterItem characterItem = characterItems[i];
                for(int j = 0; j < characterItems[i].animationItems.Count; ++j)
                {
                    AnimationItem animItem = characterItems[i].animationItems[j];
                    dataList.Clear();
                    dataList.Add(characterItem.id.ToString());
                    dataList.Add(characterItem.bodyType);
                    // Model index is written with an "@" prefix, so "001" becomes "@001".
                    dataList.Add("@" + characterItem.modelIndex);
                    dataList.Add(animItem.type.ToString());
                    dataList.Add(animItem.offset.x.ToString());
                    dataList.Add(animItem.offset.y.ToString());
                    dataList.Add(animItem.offset.z.ToString());
                    dataList.Add(animItem.time.ToString());
                    dataList.Add(animItem.clipName);
                    dataList.Add(animItem.skill_id.ToString());
                    writer.WriteRow(dataList);
                }
            }
        }
    }
}
