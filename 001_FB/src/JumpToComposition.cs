/*
 * Prepares and launches a local training match for the first user in the player list. The
 * OnSaveGameXml coroutine fills the FBLobby2Game singleton with session settings and one
 * character, saves it, releases lobby-side managers and loads the next scene; the static flag is
 * raised at the start and lowered by a later Start of this component.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using LuaFramework;
using UnityEngine.EventSystems;

using Debug = UnityEngine.Debug;

public class JumpToComposition : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives the scene load that OnSaveGameXml triggers.
    /// </summary>
    public static bool flag = false;

    void Start()
    {
        if (flag)
        {
            flag = false;
        }
    }

    IEnumerator  OnSaveGameXml()
    {
        flag = true;

        // The session is local, so no real address or port is used; the room guid still serves as
        // the network key.
        FBLobby2Game.Instance.ip = "localhost";
        FBLobby2Game.Instance.port = 0;
        FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.TRAINING;
        FBLobby2Game.Instance.deepAI = (uint)PublicMatchData.deepAI;

        // Clearing first means the saved session holds only the character built below; if the
        // player list or its first entry is null, nothing is saved, no scene loads and flag stays
        // true.
        FBLobby2Game.Instance.characters.Clear();
        if (UsersDataManager.instance.playerList != null && UsersDataManager.instance.playerList[0] != null)
        {
            int characterId = UsersDataManager.instance.playerList[0].characterID;
            CharacterData playerData = UsersDataManager.instance.GetPlayerById(characterId);
            CharacterData charData = CharacterDataManager.instance.GetCharacterDataByID(characterId);
            FBLobby2Game.CharacterInfo character = new FBLobby2Game.CharacterInfo();
            character.model = (uint)CharacterDataManager.instance.GetModelId(characterId);
            character.height = (uint)charData.height;
            character.characterid = (uint)characterId;
            character.skin_index = 1;
            character.nickName = UsersDataManager.instance.playUserData.userName;
            character.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
            character.team = 0;
            character.uid = (uint)UsersDataManager.instance.playUserData.uid;

            // When playerData is null, null skill lists are passed instead of the equipped ones.
            HeroDataManager.LoadProperties(CharacterDataManager.instance.GetCharacterPositionByID(characterId), ref character,
                                        characterId, 1, playerData != null ? playerData.equipSkills : null, playerData != null ? playerData.equipFancySkills : null);

            FBLobby2Game.Instance.characters.Add(character);

            FBLobby2Game.Instance.stage = (uint)PublicGameData.GetRandGameStage();
            FBLobby2Game.Instance.replay = false;
            FBLobby2Game.Instance.Save();
            MatchManager.SetIsActived(false);

            SingletonMono<AudioManager>.Instance.OnDestroyMgr();
            AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
            LoadingUI.Instance.DestroySelf();
            CharacterView.ClearAll();
            UsersDataManager.instance.ClearFriendRecentlyMsg();
            FEPOPWINMgr.Clear();

            // Only when a scene named Game is loadable does it load gameTempGoInGame directly;
            // otherwise UISceneMgr loads gameMatchResult asynchronously.
            if (Application.CanStreamedLevelBeLoaded("Game"))
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("gameTempGoInGame");
            }
            else
            {
                UISceneMgr.instance.LoadSceneAsync("gameMatchResult");
            }
        }

        // All work happens in the first step; the coroutine never waits.
        yield break;
    }
}
