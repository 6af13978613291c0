/*
 * Drives a basketball net's cloth and sound effects from animation events that Unity delivers to
 * OnStandAnimEvent and OnStandAnimSound. Each method, including the net coroutine, first checks
 * its static Lua functions: an m_Hook_ function replaces the C# body, while an m_Fix_ function
 * runs first and the body still follows. An "end" event restarts a coroutine that briefly pulls
 * the net downward.
 */
using System.Collections;
using UnityEngine;

namespace FB
{
    public class StandAnimEventHandler : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Cloth basketballNet;
        /// <summary>
        /// These wait objects are shared across every run of the net coroutine; waitFS01 lasts 0.1
        /// s and waitFS02 lasts 0.2 s.
        /// </summary>
        public UnityEngine.WaitForSeconds waitFS01 = new UnityEngine.WaitForSeconds(0.1f);
        public UnityEngine.WaitForSeconds waitFS02 = new UnityEngine.WaitForSeconds(0.2f);
        private static LuaInterface.LuaFunction m_Fix_StrechingNetEnd;
        private static LuaInterface.LuaFunction m_Hook_OnStandAnimEvent;
        private static LuaInterface.LuaFunction m_Fix_OnStandAnimEvent;
        private static LuaInterface.LuaFunction m_Hook_OnStandAnimSound;
        private static LuaInterface.LuaFunction m_Fix_OnStandAnimSound;

        private System.Collections.IEnumerator StrechingNetEnd()
        {
            if (m_Hook_StrechingNetEnd != null)
            {
                m_Hook_StrechingNetEnd.Call(new object[] { this });
                yield break;
            }
            else if(m_Fix_StrechingNetEnd!=null)
            {
                m_Fix_StrechingNetEnd.Call(new object[] { this });
            } //end if
            // The sequence waits one frame, then sets downward acceleration to 10, to 20 after 0.1
            // s, to 50 after another 0.2 s, and to zero after a final 0.1 s.
            yield return null;
            basketballNet.externalAcceleration = UnityEngine.Vector3.down * 10f;
            yield return waitFS01;
            basketballNet.externalAcceleration = UnityEngine.Vector3.down * 20f;
            yield return waitFS02;
            basketballNet.externalAcceleration = UnityEngine.Vector3.down * 50f;
            yield return waitFS01;
            basketballNet.externalAcceleration = UnityEngine.Vector3.zero;
            yield return null;
        } //end method Funciton

        private void OnStandAnimEvent(string name)
        {
            if (m_Hook_OnStandAnimEvent != null)
            {
                m_Hook_OnStandAnimEvent.Call(new object[] { this, name });
                return;
            }
            else if(m_Fix_OnStandAnimEvent!=null)
            {
                m_Fix_OnStandAnimEvent.Call(new object[] { this, name });
            } //end if
            if (name == "end")
            {
                // Stopping all coroutines first means a repeated "end" restarts the sequence
                // instead of overlapping it, though any other coroutine on this component also
                // stops.
                this.StopAllCoroutines();
                this.StartCoroutine(StrechingNetEnd());
            }
        } //end method Funciton

        private void OnStandAnimSound(string name)
        {
            if (m_Hook_OnStandAnimSound != null)
            {
                m_Hook_OnStandAnimSound.Call(new object[] { this, name });
                return;
            }
            else if(m_Fix_OnStandAnimSound!=null)
            {
                m_Fix_OnStandAnimSound.Call(new object[] { this, name });
            } //end if
            // A null or empty name plays nothing.
            if (!string.IsNullOrEmpty(name))
            {
                Singleton<SoundManager>.Instance.PlaySFX(name);
            }
        } //end method Funciton

        private static LuaInterface.LuaFunction m_Hook_StrechingNetEnd = null;
    } //end class StandAnimEventHandler
} //end namespace FB
