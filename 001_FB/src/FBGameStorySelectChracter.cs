/*
 * Spawns a character model holding a ball for story character selection and replaces its animation
 * clips. LoadCharacter destroys the previous skin, character and ball objects, instantiates the
 * prefab under parent, attaches a new ball, and assigns an override controller that GetControler
 * builds from the loaded base controller. PlayAni and StopAni switch two animator bools on that
 * controller and do nothing until LoadCharacter has run.
 */
using UnityEngine;
using UnityEngine.UI;
using CHSocket;

public class FBGameStorySelectChracter : CharacterView
{
    private Animator aniMator;

    public int ID;
    
	public GameObject obj_quan;

    RuntimeAnimatorController _animator;

    Animator ani;
    /// <summary>
    /// Stores the id in both the inherited id and the public ID field. parent, localPos, localAngle
    /// and localScale are inherited from CharacterView.
    /// </summary>
    public void LoadCharacter(int id ,string path)
    {
        this.id = id;
        if (skinObj != null)
        {
            Destroy(skinObj);
        }
        if (characterObj != null)
        {
            Destroy(characterObj);
        }
        if (GetBall() != null)
        {
            Destroy(GetBall());
        }

        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(id);



        _animator = AssetBundleLoader.LoadAsset<RuntimeAnimatorController>(path);
        GameObject charactorPrefab = AssetBundleLoader.LoadPrefab(cd.prefab);
        characterObj = Instantiate(charactorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        characterObj.transform.SetParent(parent.transform);
        characterObj.transform.localPosition = localPos;
        characterObj.transform.localScale = Vector3.one;
        // The rotation and scale go on parent, not on characterObj.
        parent.transform.localRotation = Quaternion.AngleAxis(localAngle, Vector3.up);
        parent.transform.localScale =Vector3.one*localScale;
        CharacterDataManager.instance.ChangeObjLayer(gameObject, characterObj);
        ani = characterObj.GetComponent<Animator>();
        GameObject ballPrefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab");
        this.GetBall(Instantiate(ballPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        // The ball is parented to the child named "Ball_Point". FindChild returns null when that
        // child is missing, and the ball then sits at the scene root.
        this.GetBall().transform.parent = characterObj.transform.FindChild("Ball_Point");
        this.GetBall().transform.localPosition = Vector3.zero;
        this.GetBall().transform.localScale = Vector3.one;
        ID = id;
        
        ani.runtimeAnimatorController = GetControler(cd,_animator);
    }

    public RuntimeAnimatorController LoadController(string bodyShape)
    {
        RuntimeAnimatorController rc = AssetBundleLoader.LoadAsset<RuntimeAnimatorController>("animationPath");
        return rc;
        
    }

    RuntimeAnimatorController GetControler(CharacterData cd,RuntimeAnimatorController initRc)
    {
        // Overrides initRc clip by clip. GetClip looks up a replacement for each base clip, and
        // only clips that are found are overridden. The rest keep the base controller's clips.
        AnimatorOverrideController newController = new AnimatorOverrideController();

        string aniIdle = string.Format("assets/fblobby/res2/CharacterLobbyAnimations/{0}/{1}@idle_{2}", GetBodyType(cd), GetBodyType(cd), cd.position.ToUpper());
        string codyTypestr = GetBodyType(cd);

        newController.name = cd.characterName + "_Init_Controler";

        newController.runtimeAnimatorController = initRc;
        foreach (AnimationClip clip in initRc.animationClips)
        {
           AnimationClip newClip=  GetClip(codyTypestr,cd.position.ToUpper(),clip.name,cd);
            if (newClip)
            {
                newController[clip.name] = newClip;
            }

        }
        return newController;
    }

    AnimationClip GetClip(string bodyshpage,string position,string name,CharacterData cd = null)
    {
        string path;
        AnimationClip ac=null;
        if(cd !=null)
        {
            string aniPath = null;

            if (name == "idle" || name == "stand")
            {
            }
            else
            {
                aniPath = "Take";
            }

          path = string.Format("assets/fblobby/res2/CharacterLobbyAnimations/{0}/{1}@{2}001", cd.englishName, cd.englishName, aniPath);
            ac = AssetBundleLoader.LoadAsset<AnimationClip>(path);
        }
        if (ac)
        {

            return ac;
        }
        if(name == "idle" || name == "stand")
        {
            path = string.Format("assets/fblobby/res2/CharacterLobbyAnimations/{0}/{1}@idle_{2}", bodyshpage, bodyshpage, position);
            ac = AssetBundleLoader.LoadAsset<AnimationClip>(path);

        }else{

            path = string.Format("assets/fblobby/res2/CharacterLobbyAnimations/{0}/{1}@lobby2", bodyshpage, bodyshpage);
            ac = AssetBundleLoader.LoadAsset<AnimationClip>(path);
           if(ac == null)
            {
                path = string.Format("assets/fblobby/res2/CharacterLobbyAnimations/{0}/{1}@lobby", bodyshpage, bodyshpage);
                ac = AssetBundleLoader.LoadAsset<AnimationClip>(path);
            }
        }

        return ac;
    }

    /// <summary>
    /// The body type is the second segment of the prefab path. For example, "a/b/c.prefab" gives
    /// "b". A path without '/' throws IndexOutOfRangeException.
    /// </summary>
    string GetBodyType(CharacterData cd)
    {
        string bodyType;
        string prefab = cd.prefab;
        string[] bodyTypeStrings = prefab.Split('/');
         bodyType= bodyTypeStrings[1];
        return bodyType;
    }

    /// <summary>
    /// 动画控制
    /// </summary>
    public override void PlayAni()
    {
        // PlayAni sets setaction1 to false and setback1 to true, and StopAni does the reverse. The
        // controller decides which transitions these trigger.
        if (ani != null)
        {
            ani.SetBool("setaction1", false);
            ani.SetBool("setback1", true);
        }
    }

    public override void StopAni()
    {
        if (ani != null)
        {
            ani.SetBool("setaction1", true);
            ani.SetBool("setback1", false);
        }
    }     
}
