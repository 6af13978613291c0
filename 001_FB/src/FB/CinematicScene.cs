/*
 * Per-stage cinematic root. PackCinematics runs first: it collects the child cutscenes and slots,
 * splits cheerleader slots from player slots and strips every slot's model. FeedFBLobby2Data then
 * fills free slots of one cinematic type with player and cheerleader models, reusing a
 * caller-supplied model pool when one is given. PlayCinematicScene plays one cutscene by name, and
 * WriteSceneInformation exports cutscene durations to CSV. Cutscenes are found by GameObject name,
 * which must match a Type name such as "Ceremony".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using CinemaDirector;
using CsvFile;

namespace FB
{
    public class CinematicScene : MonoBehaviour
    {
        public enum Type
        {
            None,
            Opening1on1,
            Opening3on3,
            Ceremony,
            Ending1on1Win,
            Ending1on1Lose,
        }
        public static string PRE_FIX = "Cinematic";
        public static string POST_FIX = "_GAME";

        [SerializeField]
        string stageName;
        [SerializeField]
        List<CinematicCharacter> cCharacters;
        [SerializeField]
        List<Cutscene> cutscenes;
        [SerializeField]
        List<CinematicCheerLeader> ccheerCharacters;

        /// <summary>
        /// Find returns null when no cutscene has this name, so these getters throw in that case.
        /// </summary>
        public float duration1On1
        {
            get
            {
                return cutscenes.Find(x => x.name == Type.Opening1on1.ToString()).Duration;
            }
        }

        public float duration3On3
        {
            get
            {
                return cutscenes.Find(x => x.name == Type.Opening3on3.ToString()).Duration;
            }
        }

        public float GetDuration(CinematicScene.Type type)
        {
            return cutscenes.Find(x => x.name == type.ToString()).Duration;
        }

        /// <summary>
        /// Searches include inactive children. Every slot, cheerleaders too, loses its current
        /// model before the lists are rebuilt. It always returns true.
        /// </summary>
        public bool PackCinematics(string _stageName)
        {
            stageName = _stageName;
            cutscenes = GetComponentsInChildren<Cutscene>(true).ToList();

            if (cCharacters == null)
            {
                cCharacters = new List<CinematicCharacter>();
            }
            cCharacters.Clear();

            // GetComponentsInChildren of the base type also returns CinematicCheerLeader
            // instances, which is why the loop below separates them with an "as" cast.
            var AllCinematicCharacter = GetComponentsInChildren<CinematicCharacter>(true).ToList();
            for (int i = 0; i < AllCinematicCharacter.Count; i++)
            {
                var data = AllCinematicCharacter[i];
                data.DestroyModelMesh();
            }
        
            if (ccheerCharacters == null)
            {
                ccheerCharacters = new List<CinematicCheerLeader>(); 
            }
            ccheerCharacters.Clear();
            for(int i = 0; i < AllCinematicCharacter.Count; i++)
            {
                var cheer = AllCinematicCharacter[i] as CinematicCheerLeader;
                if(cheer != null)
                {
                    ccheerCharacters.Add(cheer);
                }
                else
                {
                    cCharacters.Add(AllCinematicCharacter[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// Flips Home and Away only on slots whose cinematicType matches. Calling it twice restores
        /// the original teams.
        /// </summary>
        public void ReverseTeam(Type cinematicType)
        {
            for (int i = 0; i < cCharacters.Count; i++)
            {
                var cinematic = cCharacters[i];
                if (cinematic.cinematicType == cinematicType)
                {
                    cinematic.team = cinematic.team == CinematicCharacter.Team.Home ? CinematicCharacter.Team.Away : CinematicCharacter.Team.Home;
                }
            }

            for (int i = 0; i < ccheerCharacters.Count; i++)
            {
                var cinematic = ccheerCharacters[i];
                if (cinematic.cinematicType == cinematicType)
                {
                    cinematic.team = cinematic.team == CinematicCharacter.Team.Home ? CinematicCharacter.Team.Away : CinematicCharacter.Team.Home;
                }
            }
        }

        /// <summary>
        /// Coroutine that yields one frame after each filled slot. For each lobby character it
        /// picks the first unassigned slot with the same team and cinematic type. A filled slot
        /// becomes assigned, so the next character with that team takes another slot. Characters
        /// with no free slot or no table entry are skipped.
        /// </summary>
        public IEnumerator FeedFBLobby2Data(FBLobby2Game fbLobby2Game, Type cinematicType, List<CinematicController.Model> models = null)
        {
            var characterInfoList = fbLobby2Game.characters;
            for (int i = 0; i < characterInfoList.Count; i++)
            {
                var cur = characterInfoList[i];

                var target = cCharacters.Find(x => x.isAssigned == false && (uint)x.team == cur.team && x.cinematicType == cinematicType);
                if (target == null)
                    continue;
                var info = CharacterTable.Find_id((int)cur.model);
                if (info == null)
                    continue;
                if (models != null)
                {
                    // A pooled model is reused only if it has the same fbx and team and its
                    // current owner slot is still unassigned. Otherwise a new model is created and
                    // added to the pool.
                    var pool = models.Find(x => x.fbx == info.fbx && (uint)x.cinematicCharacter.team == cur.team && x.cinematicCharacter.isAssigned == false);

                    if (pool == null)
                    {
                        pool = new CinematicController.Model(info.fbx, target.CreateModel(info.fbx), target);
                        models.Add(pool);
                    }
                    else
                    {
                        target.ReplaceModel(pool);
                    }
                }
                else
                {
                    target.CreateModel(info.fbx);
                }
                if (target.nameTag != null)
                {
                    var type = CinematicNameTag.NameTagType.Home;
                    // The local user must appear in the lobby list, otherwise Find returns null
                    // and this line throws. Teammates other than the user get Home, the user gets
                    // User, and everyone else gets Away.
                    var isSameTeam = fbLobby2Game.characters.Find(x => x.nickName == UsersDataManager.instance.playUserData.userName).team == cur.team;
                    if(isSameTeam)
                    {
                        if (cur.nickName == UsersDataManager.instance.playUserData.userName)
                            type = CinematicNameTag.NameTagType.User;
                        else
                            type = CinematicNameTag.NameTagType.Home;
                    }
                    else
                    {
                        type = CinematicNameTag.NameTagType.Away;
                    }

                    target.nameTag.AddInformation(info.position, type, cur.nickName, target.transform);
                }

                // Filled slots are left inactive, which also hides their name tags through
                // OnDisable.
                target.gameObject.SetActive(false);
                yield return null;
            }
            var cheerLeaders = Singleton<GameManager>.Instance.cheerLeaderManager.cheerLeaders.Values.ToList();
            for (int i = 0; i < cheerLeaders.Count; i++)
            {
                var cheerLeader = cheerLeaders[i];
                var owner = cheerLeader.ownerCharacter;
                // Cheerleader slots are matched on the team of the cheerleader's owner, not of the
                // cheerleader.
                var target = ccheerCharacters.Find(x => x.isAssigned == false && (uint)x.team == owner.team && x.cinematicType == cinematicType);
                if (target == null)
                    continue;

                var modelName = cheerLeader.modelName;
                var path = cheerLeader.path;
                if (models != null)
                {
                    // A cheerleader that already has a model object is wrapped in a new pool entry
                    // and adopted by the slot. Otherwise a model is built from its path.
                    if (cheerLeader.modelobj != null)
                    {
                        var pool = new CinematicController.Model(modelName, cheerLeader.modelobj, target);
                        models.Add(pool);
                        target.ReplaceModel(pool);
                    }
                    else
                    {
                        var pool = new CinematicController.Model(modelName, target.CreateModel(path), target);
                        models.Add(pool);
                    }
                }
                else
                {
                    target.CreateModel(path);
                }
                target.gameObject.SetActive(false);
                yield return null;
            }

        }

        /// <summary>
        /// Deactivates every cutscene and then activates only the named one. It stops it and sets
        /// the running time to -0.001 before Play. The return value is that cutscene's duration, or
        /// 0 when no name matches, in which case all cutscenes stay inactive.
        /// </summary>
        public float PlayCinematicScene(string name)
        {
            for (int i = 0; i < cutscenes.Count; i++)
            {
                cutscenes[i].gameObject.SetActive(false);
            }
            var cutscene = cutscenes.Find(x => x.name == name);
            if (cutscene != null)
            {
                cutscene.gameObject.SetActive(true);
                cutscene.Stop();
                cutscene.SetRunningTime(-0.001f);
                cutscene.Play();
        
            }

            return cutscene != null ? cutscene.Duration : 0f;
        }

        /// <summary>
        /// Writes one row per cutscene: ID, the digits of stageName as StageID (for example
        /// "Stage12" gives "12"), the cutscene name and its duration. The ID starts at index and
        /// goes up per row. index is passed by value, so the caller does not see the increment.
        /// columns is cleared after each row, so anything already in it when called ends up in
        /// front of the first row only.
        /// </summary>
        public void WriteSceneInformation(int index, List<string> columns, CsvFileWriter writer)
        {
            for (int i = 0; i < cutscenes.Count; i++)
            {
                var data = cutscenes[i];
                columns.Add(index.ToString());//ID
                columns.Add(new string(stageName.Where(char.IsNumber).ToArray())); // StageID                
                columns.Add(data.name);//CutsceneName
                columns.Add(data.Duration.ToString());//Duration
                writer.WriteRow(columns);
                columns.Clear();
                index++;
            }
        }
    }
}
