/*
 * Handles collisions for a character in the Drivein behaviour. FSMColliderFactory picks this class
 * by its name, and FSMCollider calls a method when the other character's behaviour name matches
 * its prefix. The steal, falldown and shot-block handlers act only where character.server is true
 * and only against an opposing team, and then move this collider's own character into the Keep
 * behaviour. The defstance and character-move handlers run the same two checks. Every handler
 * except the defstance one first consults its Lua Hook and Fix functions, as the base class does.
 */
using LuaInterface;

namespace FB
{
    /// <summary>
    /// Handler names must stay public and spelled exactly as behaviour ID plus event name, because
    /// FSMCollider finds them by reflection; a renamed handler is simply never called.
    /// </summary>
    public class DriveinCollider : FSMCollider
    {
        private static LuaFunction m_Hook_StealOnCharacterCollision = null;
        private static LuaFunction m_Fix_StealOnCharacterCollision;
        private static LuaFunction m_Hook_FalldownOnCharacterCollision;
        private static LuaFunction m_Fix_FalldownOnCharacterCollision;
        private static LuaFunction m_Hook_ShotBlockOnCharacterCollision;
        private static LuaFunction m_Fix_ShotBlockOnCharacterCollision;
        private static LuaFunction m_Hook_CharacterMoveOnCharacterCollision;
        private static LuaFunction m_Fix_CharacterMoveOnCharacterCollision;

        public void StealOnCharacterCollision(Character other)
        {
            LuaFunction m_Hook_StealOnCharacterCollision = DriveinCollider.m_Hook_StealOnCharacterCollision;
            if (m_Hook_StealOnCharacterCollision != null)
            {
                m_Hook_StealOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
                return;
            }
            if (m_Fix_StealOnCharacterCollision != null)
            {
                m_Fix_StealOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
            }
            // Only the server side applies the transition, so a client's copy of the same
            // collision changes nothing here.
            if (!this.character.server)
            {
                return;
            }
            // A collision between teammates leaves both states alone.
            if (this.character.team == other.team)
            {
                return;
            }
            // The owner of this collider, not other, is moved to Keep when an opponent whose
            // behaviour is Steal runs into it.
            this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false);
        }

        public void FalldownOnCharacterCollision(Character other)
        {
            LuaFunction m_Hook_FalldownOnCharacterCollision = DriveinCollider.m_Hook_FalldownOnCharacterCollision;
            if (m_Hook_FalldownOnCharacterCollision != null)
            {
                m_Hook_FalldownOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
                return;
            }
            if (m_Fix_FalldownOnCharacterCollision != null)
            {
                m_Fix_FalldownOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
            }
            if (!this.character.server)
            {
                return;
            }
            if (this.character.team == other.team)
            {
                return;
            }
            // Same outcome as the steal handler: this character switches to Keep after contact
            // from an opponent in the Falldown behaviour.
            this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false);
        }

        public void ShotBlockOnCharacterCollision(Character other)
        {
            LuaFunction m_Hook_ShotBlockOnCharacterCollision = DriveinCollider.m_Hook_ShotBlockOnCharacterCollision;
            if (m_Hook_ShotBlockOnCharacterCollision != null)
            {
                m_Hook_ShotBlockOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
                return;
            }
            if (m_Fix_ShotBlockOnCharacterCollision != null)
            {
                m_Fix_ShotBlockOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
            }
            if (!this.character.server)
            {
                return;
            }
            if (this.character.team == other.team)
            {
                return;
            }
            // Likewise for an opponent in the ShotBlock behaviour.
            this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false);
        }
        /// <summary>
        /// No Lua functions are consulted here, so unlike the other handlers this one cannot be
        /// replaced by a Hook function.
        /// </summary>
        public void DefstanceOnCharacterCollision(Character other)
        {
            if (!this.character.server)
            {
                return;
            }
            if (this.character.team == other.team)
            {
                return;
            }
        }

        public void CharacterMoveOnCharacterCollision(Character other)
        {
            LuaFunction m_Hook_CharacterMoveOnCharacterCollision = DriveinCollider.m_Hook_CharacterMoveOnCharacterCollision;
            if (m_Hook_CharacterMoveOnCharacterCollision != null)
            {
                m_Hook_CharacterMoveOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
                return;
            }
            if (m_Fix_CharacterMoveOnCharacterCollision != null)
            {
                m_Fix_CharacterMoveOnCharacterCollision.Call(new object[]
                {
                    this,
                    other
                });
            }
            if (!this.character.server)
            {
                return;
            }
            if (this.character.team == other.team)
            {
                return;
            }
        }
    }
}
