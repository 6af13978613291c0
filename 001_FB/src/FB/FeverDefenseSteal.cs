/*
 * Defines the fever defence steal behaviour, which is allowed only for the defending side while a
 * game runs or outside the main mode; both of its process methods do nothing.
 */
using UnityEngine;

namespace FB
{
    public class FeverDefenseSteal : CharacterBehaviour
    {

        public FeverDefenseSteal()
        {
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.FeverDefenseSteal; }
        }

        public override bool CanBehaviour()
        {
            bool can = true;
            can &= gameManager.isDuringGame || GameModeHelper.isNotMainMode;
            can &= !character.IsAttackTeam();
            return can;
        }

        public override void ProcessMultiBehaviour()
        {
        }

        public override void ProcessSingleBehaviour()
        {
        }
    }
}
