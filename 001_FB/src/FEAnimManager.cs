/*
 * Holds the ball flight animations and a cache of character animations, and picks one for a given
 * situation. The instance getter instantiates the manager prefab on first use, and Awake loads
 * every FEBallAnim from the asset bundle into ballAnims. Ball lookups either match by name, or
 * filter by type, goal result, percentage range and optionally shot start position and then pick
 * one match at random. Character lookups search charAnims first and load from Resources on a miss,
 * caching what they load. If nothing is found they fall back to the MD body shape.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using FB;

public class FEAnimManager : MonoBehaviour
{
    private static FEAnimManager instance_ = null;
    public static FEAnimManager instance
    {
        get
        {
            if (instance_ == null)
            {
                GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/skillreview/resources/FEAnimManager.prefab");
                GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                instance_ = obj.GetComponent<FEAnimManager>();
            }

            return instance_;
        }
    }

    public List<FEBallAnim> ballAnims = new List<FEBallAnim>();
    public List<CharacterAnimation> charAnims = new List<CharacterAnimation>();

    void Awake()
    {
        // For an active prefab, Instantiate runs Awake before the getter's GetComponent, so
        // instance_ is already this object by then; a copy placed in a scene also registers itself
        // here.
        instance_ = this;
        FEBallAnim[] anims = AssetBundleLoader.LoadAllAsset<FEBallAnim>("assets/fblobby/res2/FEBallAnims");        
        foreach (var anim in anims)
        {
            ballAnims.Add(anim);
        }
    }

    public FEBallAnim FindBallAnim(string animName)
    {
        // List.Find gives null when no animation has this name.
        var obj = this.ballAnims.Find(x => x.name == animName);
        if(obj == null)
        {
            Debug.LogWarningFormat("can't find BallAnimation: name={0}", animName);
        }

        return obj;
    }

    public FEBallAnim FindBallAnim(FEBallAnim.Type type, Vector3 startPos, bool goalIn, float goalInPercent)
    {
        // Out-of-range input is pinned to the range: 130 becomes 100, so only animations whose max
        // reaches 100 match.
        goalInPercent = Mathf.Clamp(goalInPercent, 0, 100);
        var objs = this.ballAnims.FindAll(x => 
        {
            return x.type == type && 
                (x.goalIn == goalIn) && 
                x.InsideShootArc(startPos) && 
                (x.goalInPercentMin <= goalInPercent) && 
                (x.goalInPercentMax >= goalInPercent);
        });
        // Random.Range with int bounds excludes the upper bound, giving an index from 0 to
        // Count-1; the index is used only after the empty check.
        int idx = UnityEngine.Random.Range(0, objs.Count);
        if (objs.Count == 0)
        {
            Debug.LogWarningFormat("can't find BallAnimation. type={0}, startPos={1}, goalIn={2}, goalInPercent={3}", 
                type.ToString(), startPos, goalIn, goalInPercent);
            return null;
        }

        return objs[idx];
    }

    public FEBallAnim FindBallAnim(FEBallAnim.Type type, bool goalIn, float goalInPercent)
    {
        goalInPercent = Mathf.Clamp(goalInPercent, 0, 100);
        var objs = this.ballAnims.FindAll(x =>
        {
            return x.type == type &&
                (x.goalIn == goalIn) &&
                (x.goalInPercentMin <= goalInPercent) &&
                (x.goalInPercentMax >= goalInPercent);
        });
        int idx = UnityEngine.Random.Range(0, objs.Count);
        if (objs.Count == 0)
        {
            Debug.LogWarningFormat("can't find BallAnimation. type={0}, goalIn={1}, goalInPercent={2}",
                type.ToString(), goalIn, goalInPercent);
            return null;
        }

        return objs[idx];
    }

    CharacterAnimation FindCharAnim(string fullName)
    {
        if (string.IsNullOrEmpty(fullName))
        {
            return null;
        }

        // Names are compared without regard to case, by lowering both sides.
        var obj = charAnims.Find(x => x.name.ToLower() == fullName.ToLower());
        if (obj == null)
        {
            Debug.LogWarning("can't find CharacterAnimation: " + fullName);
        }

        return obj;
    }

    public CharacterAnimation FindCharAnim(string bodyShape, string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        string fullName = string.Format("{0}@{1}", bodyShape, name);
        CharacterAnimation anim = FindCharAnim(fullName);
        if (anim == null)
        {
            anim = Resources.Load("CharacterAnimations/" + bodyShape + "/Assets/" + fullName + ".FBX", typeof(CharacterAnimation)) as CharacterAnimation;
            if (anim != null)
            {
                charAnims.Add(anim);
            }
        }

        // Falls back to the same animation name under the MD body shape, again checking the cache
        // first.
        if(anim == null)
        {
            fullName = string.Format("MD@{0}", name);
            anim = FindCharAnim(fullName);
            if (anim == null)
            {
                anim = Resources.Load("CharacterAnimations/MD/Assets/MD@" + name + ".FBX", typeof(CharacterAnimation)) as CharacterAnimation;
                if (anim != null)
                {
                    charAnims.Add(anim);
                }
            }
        }

        // Null if neither shape has the animation. Nothing is cached for a miss, so each later
        // call for that name tries the loads again.
        return anim;
    }
}
