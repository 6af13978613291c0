using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>
    /// Shows the name of the skill a character has just started (the user's and the others'),
    /// until it ends, fails or the ball leaves him.
    /// </summary>
    public class UISkillName : MonoBehaviour
    {
        public Text nameText;
        public float duration = 1.5f;

        private uint charID;
        private CharacterBehaviour.ID behaviour = CharacterBehaviour.ID.None;
        private float hideTime;

        public void Show(CharacterBehaviour.ID id, CharacterState state, Character character)
        {
            charID = character.charID;
            behaviour = id;
            hideTime = Time.time + duration;
            if (nameText != null)
            {
                nameText.text = character.nickName + "  " + Localization.Localize(id.ToString());
                nameText.gameObject.SetActive(true);
            }
        }

        public void Stop(uint charID, CharacterBehaviour.ID id)
        {
            if (this.charID == charID && behaviour == id)
            {
                Hide();
            }
        }

        void Hide()
        {
            behaviour = CharacterBehaviour.ID.None;
            if (nameText != null)
            {
                nameText.gameObject.SetActive(false);
            }
        }

        /// <summary>A skill of the character (not his moves, passes and dribbles) shows its name.</summary>
        public void OnCharacterStateChanged(CharacterState state, Character character)
        {
            if (state.behaviour != behaviour && character.GetSpecificSkill(state.behaviour).id != (uint)CharacterBehaviour.ID.None)
            {
                Show(state.behaviour, state, character);
            }
        }

        public void OnBallStateChanged(BallState ballState)
        {
            if (behaviour != CharacterBehaviour.ID.None && ballState.charID != charID && ballState.behaviour == BallBehaviour.ID.OWNED)
            {
                Hide();
            }
        }

        void Update()
        {
            if (behaviour != CharacterBehaviour.ID.None && Time.time > hideTime)
            {
                Hide();
            }
        }
    }
}
