/*
 * Pools effect prefabs by name: each is instantiated once on demand, kept inactive, and restarted
 * by toggling its GameObject. Initialize preloads every name in the game manager's effect list.
 * SetCurrent finds or creates an entry and stores it in the shared current field, which IsPlaying,
 * Play and currentItem all read. Add checks the in-game effect setting against the effect table
 * before instantiating, then places the instance through SetPositionAndParent, which asks
 * GetTransform for the root transform. The Stop overloads deactivate non-infinite effects, Pause
 * blocks Play, and Reset re-places every cached instance.
 */
using System.Collections.Generic;

using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

namespace FB
{
    public class EffectSystem : MonoBehaviour
    {
        /// <summary>
        /// Cache of instantiated effects, keyed by the name they were requested with; Add creates
        /// entries and nothing in this class removes them.
        /// </summary>
        protected Dictionary<string, FBEffect>              effectBundle;

        /// <summary>
        /// Effect chosen by the latest SetCurrent call; IsPlaying, Play and currentItem all read
        /// it, so even a call to IsPlaying changes what currentItem returns.
        /// </summary>
        protected FBEffect                                  current;
        protected bool                                      pauseEffect;

        /// <summary>
        /// Trail renderers of the most recently added effect that had any; Add replaces the list
        /// contents rather than appending to them.
        /// </summary>
        protected List<TrailRenderer_Base>                  _toolkitTrails;
        protected List<TrailRenderer>                       _trails;
        /// <summary>
        /// Records each table row's alwaysOn flag the first time Add looks that name up; later
        /// lookups keep the first value.
        /// </summary>
        private Dictionary<string, bool>                    qualityLevelDictionary                  = new Dictionary<string, bool>();

        protected List<TrailRenderer_Base>                  toolkitTrails
        {
            get
            {
                if (_toolkitTrails == null)
                {
                    _toolkitTrails = new List<TrailRenderer_Base>();
                }
                return _toolkitTrails;
            }
        }
        protected List<TrailRenderer>                       trails
        {
            get
            {
                if (_trails == null)
                {
                    _trails = new List<TrailRenderer>();
                }
                return _trails;
            }
        }

        public GameObject                                   currentItem                             { get { return current.gameObject; } }

        protected virtual void Awake()
        {
            effectBundle                                    = new Dictionary<string, FBEffect>();
        }

        public virtual bool Initialize()
        {
            // Only names not yet cached are created, so calling Initialize again does not
            // duplicate instances.
            foreach (var name in Singleton<GameManager>.Instance.effect.names)
            {
                if (!effectBundle.ContainsKey(name))
                {
                    Add(name);
                }
            }
            // Deactivates every cached non-infinite effect, including any left active from earlier
            // use.
            Stop();
            return true;
        }

        public virtual bool IsPlaying(string name)
        {
            // SetCurrent creates the effect when it is not cached yet, so this query can
            // instantiate a prefab.
            if (null == SetCurrent(name))
            {
                return false;
            }
            if (null != current && null != current.gameObject)
            {
                if (current.gameObject.activeInHierarchy)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        public virtual GameObject Play(string name)
        {
            // Pausing only blocks new plays; Stop still deactivates effects that are already
            // running.
            if (pauseEffect || string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (null == SetCurrent(name))
            {   
                return null;
            }

            // UI state effects are suppressed while the replay manager's skipCharacterEffect flag
            // is set.
            if (null != current && ReplayManager.skipCharacterEffect && current.isUIStateEffect)
            {
                return null;
            }

            // Trails are cleared first so the restarted effect does not draw a streak from where
            // it last was.
            if (toolkitTrails.Count > 0)
            {
                foreach (var trail in toolkitTrails)
                {
                    if (null != trail)
                    {
                        trail.ClearSystem(true);
                    }
                }
            }

            if (trails.Count > 0)
            {
                foreach (var trail in trails)
                {
                    if (null != trail)
                    {
                        trail.Clear();
                    }
                }
            }

            // Turning an active effect off and then on forces OnDisable and OnEnable to run, which
            // restarts its particles and resets its rotation and animation flags; an effect that
            // is already inactive only gets the second step.
            if (null != current && null != current.gameObject && current.gameObject.activeInHierarchy)
            {
                current.gameObject.SetActive(false);
            }

            if (null != current && null != current.gameObject && !current.gameObject.activeSelf)
            {
                current.gameObject.SetActive(true);
            }

            return current.gameObject;
        }

        public void Pause(bool pause)
        {
            pauseEffect = pause;
        }

        public void Stop(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            var enumerator = effectBundle.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                // Infinite effects are never stopped by name; a match is either the cache key or
                // the Unity object name, which after Instantiate ends in "(Clone)".
                if (null == pair.Value || pair.Value.isInfinite)
                {
                    continue;
                }
                if (pair.Key == name || pair.Value.name == name)
                {
                    pair.Value.gameObject.SetActive(false);
                }
            }
        }

        public virtual void Stop()
        {
            var enumerator = effectBundle.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                if (null != pair.Value && !pair.Value.isInfinite)
                {
                    pair.Value.gameObject.SetActive(false);
                }
            }
        }

        protected FBEffect SetCurrent(string name)
        {
            if (null != effectBundle)
            {
                if (effectBundle.ContainsKey(name))
                {
                    current = effectBundle[name];
                }
                else
                {
                    // A failed Add returns null and caches nothing, so each later request for that
                    // name tries Add again.
                    current = Add(name);
                }
                return current;
            }
            return null;
        }

        protected FBEffect Add(string name)
        {
            var row = FXTable.Find_fileName(name);
            if (null != row)
            {
                if (!qualityLevelDictionary.ContainsKey(name))
                {
                    qualityLevelDictionary.Add(name, row.alwaysOn);
                }
                // Setting 1 allows every effect, 2 only rows flagged alwaysOn, 3 none; any other
                // value, or a name without a table row, skips this check.
                switch (GlobalConfigureManager.IN_GAME_EFFECT)
                {
                    case 1: break;
                    case 2: if (!row.alwaysOn) { return null; } break;
                    case 3: return null;
                }
            }

            var prefab = Singleton<GameManager>.Instance.effect.Get(name);
            if (null == prefab)
            {
                return null;
            }
            var go = Instantiate(prefab) as GameObject;
            var fbEffect = go.GetComponent<FBEffect>();
            if (null != fbEffect)
            {
                // The new instance starts inactive so it shows nothing until Play enables it.
                go.SetActive(false);
                effectBundle.Add(name, fbEffect);
                SetPositionAndParent(ref fbEffect);
            }
            else
            {
                Destroy(go);
            }

            var toolkitTrailrenderers = go.GetComponentsInChildren<TrailRenderer_Base>();
            if (null != toolkitTrailrenderers && toolkitTrailrenderers.Length > 0)
            {
                // Clearing before adding means the lists track only the latest added effect that
                // contains trails.
                toolkitTrails.Clear();
                toolkitTrails.AddRange(toolkitTrailrenderers);
            }

            var trailrenderers = go.GetComponentsInChildren<TrailRenderer>();
            if (null != trailrenderers && trailrenderers.Length > 0)
            {
                trails.Clear();
                trails.AddRange(trailrenderers);
            }

            return fbEffect;
        }

        /// <summary>
        /// Local-space effects are parented to the root transform before GetPosition runs, because
        /// that overload measures from transform.parent. World-space effects go under the shared
        /// world root and are placed relative to the root transform, which GetPosition(Transform)
        /// also caches on the effect for its later OnEnable calls.
        /// </summary>
        private void SetPositionAndParent(ref FBEffect fbEffect)
        {
            var parent                                      = GetTransform(fbEffect.root);
            if (FBEffect.Space.Local == fbEffect.space)
            {
                fbEffect.transform.SetParent(parent, false);
                fbEffect.transform.position                 = fbEffect.GetPosition();
            }
            else
            {
                fbEffect.transform.SetParent(Singleton<GameManager>.Instance.effect.worldEffectRoot, false);
                fbEffect.transform.position                 = fbEffect.GetPosition(parent);
            }
        }

        /// <summary>
        /// Re-applies parenting and placement to every cached effect, using whatever transforms
        /// GetTransform returns at that moment.
        /// </summary>
        public void Reset()
        {
            var enumerator = effectBundle.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var fbEffect = enumerator.Current;
                if (null != fbEffect)
                {
                    SetPositionAndParent(ref fbEffect);
                }
            }
        }

        /// <summary>
        /// Returns null in this class; a derived system supplies the transform for each Root value.
        /// </summary>
        protected virtual Transform GetTransform(FBEffect.Root root)             { return default(Transform); }
    }
}
