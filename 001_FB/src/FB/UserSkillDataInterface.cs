using System.Collections.Generic;

namespace FB
{
    /// <summary>The lobby's hero and skill data as the skill training reads it.</summary>
    public static class UserSkillDataInterface
    {
        public static List<CharacterData> GetAllPlayers()
        {
            return UsersDataManager.instance.playerList;
        }

        /// <summary>The skills the hero can learn, or null when the hero has none listed.</summary>
        public static List<SkillData> GetPlayerSkills(int characterID)
        {
            List<StudySkillData> study = SkillDataManager.instance.GetHeroStudySkillDataByID(characterID);
            return study == null ? null : study.ConvertAll(x => SkillDataManager.instance.GetSkillDataByID(x.id));
        }

        /// <summary>The skills the user has learned for the hero, or null when there is no record.</summary>
        public static List<SkillData> GetLearnedSkills(int characterID)
        {
            LearnedSkillData learned;
            if (!UsersDataManager.instance.LearnedSkillDic.TryGetValue(characterID, out learned))
            {
                return null;
            }
            return learned.skillLearnedList.ConvertAll(id => SkillDataManager.instance.GetSkillDataByID(id));
        }

        /// <summary>The skills the hero has equipped; none when the user does not own the hero.</summary>
        public static List<SkillData> GetEquipedSkills(int characterID)
        {
            CharacterData player = UsersDataManager.instance.playerList.Find(x => x.characterID == characterID);
            List<SkillData> skills = new List<SkillData>();
            if (player != null)
            {
                foreach (uint id in player.equipSkills)
                {
                    skills.Add(SkillDataManager.instance.GetSkillDataByID((int)id));
                }
            }
            return skills;
        }
    }
}
