/*
 * Loads ball and character animation assets from asset bundles, caches them, and picks ball
 * animations for shots and passes. Initialization runs as a coroutine. It fills ballAnims by asset
 * name and charAnims by body shape and then by lowercased animation name.
 * ResetCharacterAnimationWithNewBodyShapes adds more body shapes synchronously, and
 * LoadCharEquipAnim loads single equip animations on demand when useCharAnimLoadDiet is set. The
 * selecting FindBallAnim overloads filter ballAnims by type, level, goal result or court position
 * and choose at random, unless DisableBallAnimFind has fixed one name. Every method first checks a
 * static Lua hook/fix pair.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;
using LuaInterface;

namespace FB
{
    public class AnimationContainer : MonoBehaviour
    {
        /// <summary>
        /// When true, bulk loading reads only each body shape's Defaults folder and equip
        /// animations come one at a time through LoadCharEquipAnim. When false, both bulk loaders
        /// also read Equips and LoadCharEquipAnim returns null.
        /// </summary>
        public static bool useCharAnimLoadDiet;
        /// <summary>
        /// Name handed to FindBallAnim(string) by the selecting overloads while mode is
        /// BallAnimFixed; written by DisableBallAnimFind.
        /// </summary>
        private string fixedAnimation = string.Empty;

        /// <summary>
        /// Each method has a hook and a fix function. A non-null hook is called with this and the
        /// arguments, its first return value becomes the result, and the C# body is skipped. A
        /// non-null fix is called with the same values, and then the C# body still runs.
        /// </summary>
        private static LuaFunction m_Hook_Initialization;
        private static LuaFunction m_Fix_Initialization;
        private static LuaFunction m_Hook_LoadCharEquipAnim;
        private static LuaFunction m_Fix_LoadCharEquipAnim;
        private static LuaFunction m_Hook_ResetCharacterAnimationWithNewBodyShapes;
        private static LuaFunction m_Fix_ResetCharacterAnimationWithNewBodyShapes;
        private static LuaFunction m_Hook_DisableBallAnimFind;
        private static LuaFunction m_Fix_DisableBallAnimFind;
        private static LuaFunction m_Hook_EnableBallAnimFind;
        private static LuaFunction m_Fix_EnableBallAnimFind;
        private static LuaFunction m_Hook_FindBallAnim;
        private static LuaFunction m_Fix_FindBallAnim;
        private static LuaFunction m_Hook_FindBallAnim_1;
        private static LuaFunction m_Fix_FindBallAnim_1;
        private static LuaFunction m_Hook_FindBallAnim_1_2;
        private static LuaFunction m_Fix_FindBallAnim_1_2;
        private static LuaFunction m_Hook_FindBallAnim_1_2_3;
        private static LuaFunction m_Fix_FindBallAnim_1_2_3;
        private static LuaFunction m_Hook_FindBallAnim_1_2_3_4;
        private static LuaFunction m_Fix_FindBallAnim_1_2_3_4;
        private static LuaFunction m_Hook_FindPassBallAnim;
        private static LuaFunction m_Fix_FindPassBallAnim;
        private static LuaFunction m_Hook_FindCharAnim;
        private static LuaFunction m_Fix_FindCharAnim;
        private static LuaFunction m_Hook_FindCharAnimLazily;
        private static LuaFunction m_Fix_FindCharAnimLazily;

        private static long loadMaxTicks = 5000000L;
        /// <summary>
        /// Runs nothing until it is iterated. Each yield return null waits one step while an
        /// asynchronous bundle request is not done, so the loads happen one after another.
        /// </summary>
        public IEnumerator Initialization(FBLobby2Game xmlData)
        {
            if (m_Hook_Initialization != null)
            {
                m_Hook_Initialization.Call(this, xmlData);
                // With a hook set, nothing is added to ballAnims or charAnims here.
                yield break;
            }
            if (m_Fix_Initialization != null)
            {
                m_Fix_Initialization.Call(this, xmlData);
            }
            var reqBall = AssetBundleLoader.LoadAllAssetAsync<BallAnimation>("Assets/FBGame/Res/BallAnimations");
			Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Ball Animation LoadStart");
            while (!reqBall.isDone) { yield return null; }
            // Keys are asset names exactly as loaded, without lowercasing, so FindBallAnim(string)
            // must match case. Dictionary.Add throws if two assets share a name.
            foreach (BallAnimation animation in reqBall.data) { ballAnims.Add(animation.name, animation); }
			Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Ball Animation Loading Complete");


            // The timer starts after the ball load, so the reported duration covers only character
            // animations and SetAnimRows.
            float startLoadtime = Time.realtimeSinceStartup;
            for (int idx_char = 0; idx_char < xmlData.characters.Count; idx_char++)
            {
                var characterRow = CharacterTable.Find_id((int)xmlData.characters[idx_char].model);
                if (characterRow == null) continue;
                
                // Each body shape is loaded once however many characters use it. Its empty inner
                // table is registered before the load, so later characters with that shape are
                // skipped.
                if (charAnims.ContainsKey(characterRow.bodyShape)) continue;
                    charAnims.Add(characterRow.bodyShape, new Dictionary<string, CharacterAnimation>());

                var reqChar = AssetBundleLoader.LoadAllAssetAsync<CharacterAnimation>(string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Assets/Defaults", characterRow.bodyShape));
				Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Default CharacterAnim load Start -  " + characterRow.bodyShape);
                while (!reqChar.isDone) { yield return null; }
				Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Default CharacterAnim load End -  " + characterRow.bodyShape);

                foreach (CharacterAnimation anim in reqChar.data)
                {
                    if (anim != null)
                    {
                        anim.initialize();
                        // Inner keys are lowercased asset names, so FindCharAnimLazily only
                        // matches them when given lowercase names.
                        charAnims[characterRow.bodyShape].Add(anim.name.ToLower(), anim);
                        if (Singleton<Stage>.Instance != null)
                        {
                            // Rim setup is called once per loaded clip name, and only if a Stage
                            // instance already exists.
                            Singleton<Stage>.Instance.InitializeRim(anim.clip.name);
                        }
                    }
                }

                // With the diet off, every equip animation for this shape is loaded now into the
                // same inner table as the defaults.
                if (!useCharAnimLoadDiet)
                {
                    var reqEquip = AssetBundleLoader.LoadAllAssetAsync<CharacterAnimation>(string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Assets/Equips", characterRow.bodyShape));
				    Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Equip CharacterAnim load Start -  " + characterRow.bodyShape);
                    while (!reqEquip.isDone) { yield return null; }
				    Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Equip CharacterAnim load End -  " + characterRow.bodyShape);


                    foreach (CharacterAnimation anim in reqEquip.data)
                    {
                        anim.initialize();
                        charAnims[characterRow.bodyShape].Add(anim.name.ToLower(), anim);
                        if (Singleton<Stage>.Instance != null && anim.clip != null)
                        {
                            Singleton<Stage>.Instance.InitializeRim(anim.clip.name);
                        }
                    }
                }

            }

            // Runs once, after every character's body shape has been handled.
            CharacterAnimationLoadTable.SetAnimRows();

            float durTotal = Time.realtimeSinceStartup - startLoadtime;
            // durTotal is in seconds of real time, from Time.realtimeSinceStartup.
            Singleton<GameManager>.Instance.ui.loading.UpdateInfo(string.Format("CharacterAnim Load Complete ({0}sec)", durTotal));
            yield return null;
        }

        public AnimationClip LoadCharEquipAnim(string bodyShape, string animName)
        {
            if (m_Hook_LoadCharEquipAnim != null)
            {
                return (m_Hook_LoadCharEquipAnim.Call(this, bodyShape, animName)[0] as AnimationClip);
            }
            if (m_Fix_LoadCharEquipAnim != null)
            {
                m_Fix_LoadCharEquipAnim.Call(new object[]{this, bodyShape, animName});
            }
            // With the diet off, null is returned without looking at the cache.
            if (!useCharAnimLoadDiet) return null;
            string animUrl = string.Format("{0}@{1}", bodyShape, animName);

            if (charAnims.ContainsKey(bodyShape))
            {
                if (charAnims[bodyShape].ContainsKey(animUrl.ToLower()))
                    return charAnims[bodyShape][animUrl.ToLower()].clip;
            }
            else
            {
                // An unknown body shape gets an empty table so the Add below has a target.
                charAnims.Add(bodyShape, new Dictionary<string, CharacterAnimation>());
            }

            string assetUrl = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Assets/Equips", bodyShape);
            string url = string.Format("{0}/{1}.asset", assetUrl, animUrl);
            CharacterAnimation equipAnim = AssetBundleLoader.LoadAsset<CharacterAnimation>(assetUrl, url);
            if (equipAnim == null)
            {
                // A failed load caches nothing, so the next call for the same name tries the load
                // again.
                return null;
            }
            charAnims[bodyShape].Add(animUrl.ToLower(), equipAnim);
            equipAnim.initialize();
            return equipAnim.clip;
        }

        /// <summary>
        /// Synchronous version of Initialization's character loading for the given body shapes.
        /// Shapes already in charAnims are skipped. Unlike Initialization, it calls neither
        /// Stage.InitializeRim nor CharacterAnimationLoadTable.SetAnimRows.
        /// </summary>
        public void ResetCharacterAnimationWithNewBodyShapes(string[] bodyShapes)
        {
            if (m_Hook_ResetCharacterAnimationWithNewBodyShapes != null)
            {
                m_Hook_ResetCharacterAnimationWithNewBodyShapes.Call(this);
            }
            else
            {
                if (m_Fix_ResetCharacterAnimationWithNewBodyShapes != null)
                {
                    m_Fix_ResetCharacterAnimationWithNewBodyShapes.Call(new object[]{this});
                }
                for (int i = 0; i < bodyShapes.Length; i++)
                {
                    string bodyShape = bodyShapes[i];
                    if (charAnims.ContainsKey(bodyShape)) continue;

                    charAnims.Add(bodyShape, new Dictionary<string, CharacterAnimation>());
                    CharacterAnimation[] defaultAnims = AssetBundleLoader.LoadAllAsset<CharacterAnimation>(string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Assets/Defaults", bodyShape));
                    for (int j = 0; j < defaultAnims.Length; j++)
                    {
                        // Null entries in the loaded array are skipped rather than added.
                        if (defaultAnims[j] == null) continue;
                        defaultAnims[j].initialize();
                        string key = defaultAnims[j].name.ToLower();
                        charAnims[bodyShape].Add(key, defaultAnims[j]);
                    }

                    if (!useCharAnimLoadDiet)
                    {
                        CharacterAnimation[] equipAnims = AssetBundleLoader.LoadAllAsset<CharacterAnimation>(string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Assets/Equips", bodyShape));
                        for (int j = 0; j < equipAnims.Length; j++)
                        {
                            if (equipAnims[j] == null) continue;
                            equipAnims[j].initialize();
                            string key = equipAnims[j].name.ToLower();
                            charAnims[bodyShape].Add(key, equipAnims[j]);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Filled by Initialization and never changed elsewhere in this class; keyed by asset name.
        /// </summary>
        public Dictionary<string, BallAnimation> ballAnims = new Dictionary<string, BallAnimation>();

        /// <summary>
        /// Makes the selecting FindBallAnim overloads return the animation named _fixedAnimation
        /// until EnableBallAnimFind is called. The name is looked up through FindBallAnim(string),
        /// so an unknown name gives null. FindPassBallAnim is not affected.
        /// </summary>
        public void DisableBallAnimFind(string _fixedAnimation)
        {
            if (m_Hook_DisableBallAnimFind != null)
            {
                m_Hook_DisableBallAnimFind.Call(this, _fixedAnimation);
            }
            else
            {
                if (m_Fix_DisableBallAnimFind != null)
                {
                    m_Fix_DisableBallAnimFind.Call(new object[]{this, _fixedAnimation});
                }
                mode = Mode.BallAnimFixed;
                fixedAnimation = _fixedAnimation;
            }
        }

        /// <summary>
        /// Returns to normal selection. fixedAnimation keeps its old value but is not read in
        /// Default mode.
        /// </summary>
        public void EnableBallAnimFind()
        {
            if (m_Hook_EnableBallAnimFind != null)
            {
                m_Hook_EnableBallAnimFind.Call(this);
            }
            else
            {
                if (m_Fix_EnableBallAnimFind != null)
                {
                    m_Fix_EnableBallAnimFind.Call(new object[]{this});
                }
                mode = Mode.Default;
            }
        }
        /// <summary>
        /// Exact, case-sensitive lookup. A null or empty name, or a name not in ballAnims, gives
        /// null.
        /// </summary>
        public BallAnimation FindBallAnim(string animName)
        {
            if (m_Hook_FindBallAnim != null)
            {
                return (m_Hook_FindBallAnim.Call(this, animName)[0] as BallAnimation);
            }
            if (m_Fix_FindBallAnim != null)
            {
                m_Fix_FindBallAnim.Call(new object[]{this, animName});
            }
            if (string.IsNullOrEmpty(animName))
            {
                return null;
            }
	    	return ballAnims.ContainsKey(animName) ? ballAnims[animName] : null;
        }
        public enum Mode
        {
            Default,
            BallAnimFixed,
        }

        private Mode mode = Mode.Default;
        /// <summary>
        /// Picks a shot animation from where the ball is. stage.groupItems is a grid of arcs around
        /// the rim, indexed [group, index], and row 0 is never checked. The first cell whose arc
        /// contains the position decides. Among animations whose group list names that cell, one is
        /// drawn using the listed percents.
        /// </summary>
        public BallAnimation FindBallAnim(Vector3 position, bool goalIn, BallBehaviour.Type type)
        {
            if (m_Hook_FindBallAnim_1 != null)
            {
                return (m_Hook_FindBallAnim_1.Call(this, position, goalIn, type)[0] as BallAnimation);
            }
            if (m_Fix_FindBallAnim_1 != null)
            {
                m_Fix_FindBallAnim_1.Call(new object[]{this, position, goalIn, type});
            }
            if (mode == Mode.BallAnimFixed) return FindBallAnim(fixedAnimation);

            Stage stage = Singleton<Stage>.Instance;
            Vector3 rimPos = stage.rim.position.YZero();

            IEnumerable<BallAnimation> targetTypeAnims;
            if (type == BallBehaviour.Type.NORMAL || type == BallBehaviour.Type.NEAR_SHOT)
            {
                // NORMAL and NEAR_SHOT count as the same here, so either requested type matches
                // animations of both types.
                targetTypeAnims = ballAnims.Values.Where(ballAnimation => ballAnimation.goalIn == goalIn && (ballAnimation.type == BallBehaviour.Type.NORMAL || ballAnimation.type == BallBehaviour.Type.NEAR_SHOT));
            }
            else
            {
                targetTypeAnims = ballAnims.Values.Where(ballAnimation => ballAnimation.goalIn == goalIn && ballAnimation.type == type);
            }
            // Built into a list once, because it is scanned again for the matching cell.
            List<BallAnimation> targetTypeAnimsList = targetTypeAnims.ToList();
            List<BallAnimation> resultAnims = new List<BallAnimation>();
            for (int a = 1; a < stage.groupItems.GetLength(0); a++)
            {
                for (int b = 0; b < stage.groupItems.GetLength(1); b++)
                {
                    // Both points pass through YZero before the test. The arc uses the cell's
                    // radius and angle, with half the angle as the fourth argument.
                    if (VectorEx.PointInArc(rimPos, stage.groupItems[a, b].radius, stage.groupItems[a, b].angle, stage.groupItems[a, b].angle / 2, position.YZero()))
                    {
                        List<float> percents = new List<float>();
                        foreach (BallAnimation animation in targetTypeAnimsList)
                        {
                            for (int c = 0; c < animation.group.Length; c++)
                            {
                                // An animation that lists the same cell twice is added twice with
                                // both percents. resultAnims and percents stay aligned index for
                                // index.
                                if ((int)animation.group[c].group == a && animation.group[c].index == b)
                                {
                                    resultAnims.Add(animation);
                                    percents.Add(animation.group[c].percent);
                                }
                            }
                        }

                        if (resultAnims.Count > 0)
                        {
                            float[] ratios = percents.ToArray();
                            // The index returned by FixedRange for the percent array is used
                            // directly in resultAnims.
                            BallAnimation resultAnim = resultAnims[RandomEx.FixedRange(ratios)];
                            return resultAnim;
                        }
                        else
                        {
                            // A matching cell with no tagged animation returns the fallback at
                            // once, without trying the remaining cells.
                            return ballAnims["shoot_under_f105"];
                        }
                    }
                }
            }
            // Reached when the position lies in no cell. The dictionary indexer throws
            // KeyNotFoundException if this key is not in ballAnims.
            return ballAnims["shoot_under_f105"];
        }

        /// <summary>
        /// Uniform random pick among animations of the given type whose level is at most level.
        /// Random.Range(int, int) excludes its upper bound, so 3 matches give an index from 0 to 2.
        /// With no match the index is 0 and ElementAtOrDefault returns null.
        /// </summary>
        public BallAnimation FindBallAnim(BallBehaviour.Type type, uint level)
        {
            if (m_Hook_FindBallAnim_1_2 != null)
            {
                return (m_Hook_FindBallAnim_1_2.Call(this, type, level)[0] as BallAnimation);
            }
            if (m_Fix_FindBallAnim_1_2 != null)
            {
                m_Fix_FindBallAnim_1_2.Call(new object[]{this, type, level});
            }
            if (mode == Mode.BallAnimFixed) return FindBallAnim(fixedAnimation);

            // The Where query is lazy, so Count() and ElementAtOrDefault each run the filter over
            // ballAnims again.
            IEnumerable<BallAnimation> targetTypeAnims = ballAnims.Values.Where(anim => anim.type == type && anim.level <= level);
            int index = UnityEngine.Random.Range(0, targetTypeAnims.Count());
            return targetTypeAnims.ElementAtOrDefault(index);
        }
        /// <summary>
        /// Same uniform pick as the level overload but with no level limit; returns null when no
        /// animation has this type.
        /// </summary>
        public BallAnimation FindBallAnim(BallBehaviour.Type type)
        {
            if (m_Hook_FindBallAnim_1_2_3 != null)
            {
                return (m_Hook_FindBallAnim_1_2_3.Call(this, type)[0] as BallAnimation);
            }
            if (m_Fix_FindBallAnim_1_2_3 != null)
            {
                m_Fix_FindBallAnim_1_2_3.Call(new object[]{this, type});
            }
            if (mode == Mode.BallAnimFixed) return FindBallAnim(fixedAnimation);

            IEnumerable<BallAnimation> targetTypeAnims = ballAnims.Values.Where(anim => anim.type == type);
            int index = UnityEngine.Random.Range(0, targetTypeAnims.Count());
            return targetTypeAnims.ElementAtOrDefault(index);
        }
        /// <summary>
        /// All of the following must match: type, goal result, shot arc containing startPos, a
        /// goal-in percent range that holds the clamped percent, and a level no higher than level.
        /// One match is then drawn uniformly.
        /// </summary>
        public BallAnimation FindBallAnim(BallBehaviour.Type type, uint level, Vector3 startPos, bool goalIn, float goalInPercent)
        {
            if (m_Hook_FindBallAnim_1_2_3_4 != null)
            {
                return (m_Hook_FindBallAnim_1_2_3_4.Call(this, type, level, startPos, goalIn, goalInPercent)[0] as BallAnimation);
            }
            if (m_Fix_FindBallAnim_1_2_3_4 != null)
            {
                m_Fix_FindBallAnim_1_2_3_4.Call(new object[]{this, type, level, startPos, goalIn, goalInPercent});
            }
            if (mode == Mode.BallAnimFixed) return FindBallAnim(fixedAnimation);

            // Example: 130 becomes 100 and -5 becomes 0 before the min/max range test.
            goalInPercent = Mathf.Clamp(goalInPercent, 0, 100);
            // The query is lazy, so each Count() and the final ElementAtOrDefault repeat the
            // filter, InsideShootArc included.
            IEnumerable<BallAnimation> targetTypeAnims = ballAnims.Values.Where(
                anim => anim.type == type &&
                anim.goalIn == goalIn &&
                anim.InsideShootArc(startPos) &&
                anim.goalInPercentMin <= goalInPercent &&
                anim.goalInPercentMax >= goalInPercent &&
                anim.level <= level
            );
            int index = UnityEngine.Random.Range(0, targetTypeAnims.Count());
            if (targetTypeAnims.Count() == 0)
            {
                return null;
            }
            return targetTypeAnims.ElementAtOrDefault(index);
        }

        /// <summary>
        /// Draws uniformly from the PassSelectTable rows that FindAll_range returns for curDistance
        /// and type, ignoring BallAnimFixed mode. The chosen row's name must be a key in ballAnims,
        /// or the indexer throws.
        /// </summary>
        public BallAnimation FindPassBallAnim(BallBehaviour.Type type, float curDistance)
        {
            if (m_Hook_FindPassBallAnim != null)
            {
                return (m_Hook_FindPassBallAnim.Call(this, type, curDistance)[0] as BallAnimation);
            }
            if (m_Fix_FindPassBallAnim != null)
            {
                m_Fix_FindPassBallAnim.Call(new object[]{this, type, curDistance});
            }
            List<PassSelectTable.Row> passSelectRows = PassSelectTable.FindAll_range(curDistance, type);

            // The index is drawn before the empty check. With zero rows Range returns 0, but the
            // check below returns null before the index is used.
            int index = UnityEngine.Random.Range(0, passSelectRows.Count());
            if (passSelectRows.Count() == 0)
            {
                return null;
            }
            string animName = passSelectRows[index].name;
            BallAnimation ballAnim = ballAnims[animName];
            return ballAnim;
        }

		/// <summary>
		/// The outer key is the body shape, matched case-sensitively. The inner key is a lowercased
		/// asset name or an alias that FindCharAnimLazily added.
		/// </summary>
		public Dictionary<string, Dictionary<string, CharacterAnimation>> charAnims = new Dictionary<string, Dictionary<string, CharacterAnimation>>();
		private List<string> loadedBodyShapes = new List<string>();

		/// <summary>
		/// Searches the requested body shape first, then the "MD" body shape's table. The fallback
		/// only finds something if that shape is already in charAnims.
		/// </summary>
		public CharacterAnimation FindCharAnim(string bodyShape, string name)
		{
            if (m_Hook_FindCharAnim != null)
            {
                return (m_Hook_FindCharAnim.Call(this, bodyShape, name)[0] as CharacterAnimation);
            }
            if (m_Fix_FindCharAnim != null)
            {
                m_Fix_FindCharAnim.Call(new object[]{this, bodyShape, name});
            }
            if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			var result = FindCharAnimLazily(bodyShape, name);
			if (result == null)
			{
                result = FindCharAnimLazily("MD", name);
			}
			return result;
		}

		/// <summary>
		/// Looks up name unchanged. On a miss it tries the lowercased "bodyShape@name" equip key,
		/// and on success also stores the result under name so the next call hits directly.
		/// Example: bodyShape "A" and name "Jump" miss, then find "a@jump", then add "Jump". It
		/// never loads assets, so an unloaded body shape gives null.
		/// </summary>
		private CharacterAnimation FindCharAnimLazily(string bodyShape, string name)
		{
            if (m_Hook_FindCharAnimLazily != null)
            {
                return (m_Hook_FindCharAnimLazily.Call(this, bodyShape, name)[0] as CharacterAnimation);
            }
            if (m_Fix_FindCharAnimLazily != null)
            {
                m_Fix_FindCharAnimLazily.Call(new object[]{this, bodyShape, name});
            }
            if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			Dictionary<string, CharacterAnimation> charAnimsForBodyShape;
			if (charAnims.TryGetValue(bodyShape, out charAnimsForBodyShape))
			{
                CharacterAnimation result;
				if (!charAnimsForBodyShape.TryGetValue(name, out result))
				{
					string keyAsEquipAnim = string.Format("{0}@{1}", bodyShape, name).ToLower();
					if (!charAnimsForBodyShape.TryGetValue(keyAsEquipAnim, out result))
					{
						return null;
					}
					// Add cannot hit a duplicate here, because the lookup of name just failed.
					charAnimsForBodyShape.Add(name, result);
				}
				return result;
			}
			return null;
		}

		
    }
}
