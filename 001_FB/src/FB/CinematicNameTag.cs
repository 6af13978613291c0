/*
 * Keeps a UI label with a nickname and a position icon at a target character's position. It fills
 * in its text and icon from game data. Each frame it follows the target, and it switches itself
 * off once that character's slot reports no created model. CinematicCharacter's OnEnable turns it
 * back on and re-targets it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    public class CinematicNameTag : MonoBehaviour
    {
        public enum NameTagType
        {
            User,
            Home,
            Away
        }

        public Text characterName;
        public Image positionImage;

        private Transform targetCharacter;

        public void SetTransform(Transform _targetCharacter)
        {
            targetCharacter = _targetCharacter;

            // The target is stored before the early return, so Update can still track it later
            // even if no main camera exists yet.
            if (targetCharacter == null || Camera.main == null)
                return;

            this.transform.position = targetCharacter.position;            
        }

        public void AddInformation(Character.GamePosition gamePosition, NameTagType tagType, string nickName, Transform _targetCharacter)
        {            
            characterName.text = nickName;
            // The C icon is the default, so any position not listed below still gets an icon.
            string path = "Assets/FBGame/Res/UIResources/PositionIcons/position_C.png";
            switch (gamePosition)
            {
                case Character.GamePosition.C: path = "Assets/FBGame/Res/UIResources/PositionIcons/position_C.png"; break;
                case Character.GamePosition.PG: path = "Assets/FBGame/Res/UIResources/PositionIcons/position_PG.png"; break;
                case Character.GamePosition.PF: path = "Assets/FBGame/Res/UIResources/PositionIcons/position_PF.png"; break;
                case Character.GamePosition.SG: path = "Assets/FBGame/Res/UIResources/PositionIcons/position_SG.png"; break;
                case Character.GamePosition.SF: path = "Assets/FBGame/Res/UIResources/PositionIcons/position_SF.png"; break;
            }
            AssetBundleLoader.LoadSprite(path, positionImage);

            // The target is only stored here, not moved to. The tag jumps to it on the next
            // Update.
            targetCharacter = _targetCharacter;
        }

        /// <summary>
        /// Looked up once from the first target seen and then cached. A later change of target does
        /// not refresh it.
        /// </summary>
        CinematicCharacter cinematicCharacter;
        void Update()
        {
            if (targetCharacter == null || Camera.main == null)
                return;

            if(cinematicCharacter == null)
            {
                cinematicCharacter = targetCharacter.GetComponent<CinematicCharacter>();
            }

            // Deactivating stops further Updates, but the position below is still set this frame.
            if (!cinematicCharacter.isCreated)
            {
                gameObject.SetActive(false);
            }
            this.transform.position = targetCharacter.position;
        }
    }
}
