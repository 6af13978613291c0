/*
 * Sends collision and push events between characters to handler methods found by reflection.
 * FSMColliderFactory creates, for a character's current behaviour, an instance of the FSMCollider
 * subclass named FB.<behaviour ID>Collider and initializes it with that behaviour, its Type and
 * the character. Each event method builds a name from the other character's current behaviour ID
 * and the event name, finds a public method of that name on the stored Type, caches the lookup,
 * and invokes the method with the other character. A Lua Hook function replaces an event method,
 * and a Fix function runs before it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterface;
using UnityEngine;

namespace FB
{
    public abstract class FSMCollider
    {
        public enum Event
        {
            None,
            OnCharacterCollision,
            OnPredictCharacterCollision,
            OnCharacterPushed
        }

        protected CharacterBehaviour behaviour;

        protected Character character;

        /// <summary>
        /// The concrete subclass searched for handler methods. Initialize sets it, and it must be
        /// set before any event arrives.
        /// </summary>
        protected Type type;

        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_OnCharacterCollision;
        private static LuaFunction m_Fix_OnCharacterCollision;
        private static LuaFunction m_Hook_OnPredictCharacterCollision;
        private static LuaFunction m_Fix_OnPredictCharacterCollision;
        private static LuaFunction m_Hook_OnCharacterPushed;
        private static LuaFunction m_Fix_OnCharacterPushed;

        /// <summary>
        /// Caches each handler name's MethodInfo, storing null for names with no method so a failed
        /// lookup is not repeated. Each collider instance keeps its own cache.
        /// </summary>
        private Dictionary<string, MethodInfo> generatedMap = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Both properties read their singletons on every access, so this class holds no reference
        /// to them.
        /// </summary>
        protected Ball ball
        {
            get
            {
                return Singleton<Ball>.Instance;
            }
        }

        protected Transform rim
        {
            get
            {
                return Singleton<Stage>.Instance.rim;
            }
        }

        /// <summary>
        /// When the Hook function exists, its bool result is returned and the three fields stay
        /// unset.
        /// </summary>
        public virtual bool Initialize(CharacterBehaviour _behaviour, Type _type, Character _character)
        {
            LuaFunction m_Hook_Initialize = FSMCollider.m_Hook_Initialize;
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[]
                {
                    this,
                    _behaviour,
                    _type,
                    _character
                })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[]
                {
                    this,
                    _behaviour,
                    _type,
                    _character
                });
            }
            this.behaviour = _behaviour;
            this.type = _type;
            this.character = _character;
            return true;
        }

        public void OnCharacterCollision(Character other)
        {
            LuaFunction m_Hook_OnCharacterCollision = FSMCollider.m_Hook_OnCharacterCollision;
            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
                return;
            }
            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
            }
            // The other character's behaviour chooses the handler, so the same two characters can
            // reach different handlers as their behaviours change. With no matching method the
            // event is ignored.
            MethodInfo methodInfoByName = this.GetMethodInfoByName(other.currentBehaviour.charBehavID, FSMCollider.Event.OnCharacterCollision);
            if (methodInfoByName != null)
            {
                methodInfoByName.Invoke(this, new object[]
                {
                    other
                });
            }
        }

        public void OnPredictCharacterCollision(Character other)
        {
            LuaFunction m_Hook_OnPredictCharacterCollision = FSMCollider.m_Hook_OnPredictCharacterCollision;
            if (m_Hook_OnPredictCharacterCollision != null)
            {
                m_Hook_OnPredictCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
                return;
            }
            if (m_Fix_OnPredictCharacterCollision != null)
            {
                m_Fix_OnPredictCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
            }
            MethodInfo methodInfoByName = this.GetMethodInfoByName(other.currentBehaviour.charBehavID, FSMCollider.Event.OnPredictCharacterCollision);
            if (methodInfoByName != null)
            {
                methodInfoByName.Invoke(this, new object[]
                {
                    other
                });
            }
        }

        public bool OnCharacterPushed(Character other, Vector3 offset)
        {
            LuaFunction m_Hook_OnCharacterPushed = FSMCollider.m_Hook_OnCharacterPushed;
            if (m_Hook_OnCharacterPushed != null)
            {
                return Convert.ToBoolean(m_Hook_OnCharacterPushed.Call(new object[]
                {
                    this,
                    other,
                    offset
                })[0]);
            }
            if (m_Fix_OnCharacterPushed != null)
            {
                m_Fix_OnCharacterPushed.Call(new object[]
                {
                    this,
                    other,
                    offset
                });
            }
            // Only other is passed to the handler; offset reaches only the Lua functions. The
            // result is false when no handler exists, and a handler must take one Character and
            // return bool for the invoke and cast to succeed.
            MethodInfo methodInfoByName = this.GetMethodInfoByName(other.currentBehaviour.charBehavID, FSMCollider.Event.OnCharacterPushed);
            return methodInfoByName != null && (bool)methodInfoByName.Invoke(this, new object[]
            {
                other
            });
        }

        private MethodInfo GetMethodInfoByName(CharacterBehaviour.ID id, FSMCollider.Event eventName)
        {
            // Example: an ID formatting as Steal with OnCharacterCollision gives
            // StealOnCharacterCollision, because enums format as their member name. GetMethod with
            // only a name matches public methods, and the result is cached whether or not a method
            // was found.
            string methodName = string.Format("{0}{1}", id, eventName);
            if (this.generatedMap.ContainsKey(methodName) && this.generatedMap[methodName] == null)
            {
                return null;
            }
            if (!this.generatedMap.ContainsKey(methodName))
            {
                MethodInfo method = this.type.GetMethod(methodName);
                this.generatedMap.Add(methodName, method);
            }
            return this.generatedMap[methodName];
        }
    }
    public static class FSMColliderFactory
    {
        /// <summary>
        /// Returns null when no class matches the behaviour ID or the class is not an FSMCollider,
        /// because the exception is swallowed; callers must cope with a null collider.
        /// </summary>
        public static FSMCollider Create(CharacterBehaviour behaviour, Character character)
        {
            FSMCollider result = null;
            try
            {
                Type fSMColliderType = FSMColliderFactory.GetFSMColliderType(behaviour);
                result = (Activator.CreateInstance(fSMColliderType) as FSMCollider);
                result.Initialize(behaviour, fSMColliderType, character);
            }
            catch (Exception)
            {
                //콜라이더가 실행 될 필요가 없는 경우가 있으므로 에러를 내지 않음.
            }
            return result;
        }

        public static Type GetFSMColliderType(CharacterBehaviour behaviour)
        {
            // Example: an ID formatting as Drivein yields FB.DriveinCollider. The lookup ignores
            // case and throws when no such type exists in the calling assembly or mscorlib.
            string name = string.Format("FB.{0}Collider", behaviour.charBehavID);
            Type result = Type.GetType(name, true, true);
            return result;
        }
    }
}
