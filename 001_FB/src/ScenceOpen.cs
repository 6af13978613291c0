/*
 * Maps numeric IDs to UI screens and popups. GetUIContext builds a context object for the caller
 * to use, and OpenPanelByID opens a panel directly through helper calls or the context stack.
 * OpenPopWin sends a popup context to the popup manager, except for one type, which goes to a Lua
 * request instead.
 */
using UnityEngine;

public class ScenceOpen {
  /// <summary>
  /// Returns null for ID 1 and for any ID without a case, so callers must handle a missing screen;
  /// IDs 2 and 17 both build the same main context.
  /// </summary>
  public static UIContext GetUIContext(int ID) {
    switch (ID) {
      case 1: {
          break;
        }
      case 2: {
          return new FBGame_MainContext();
        }
      case 3: {
          return new FEGameMyCharacterContext();
        }
      case 4: {
          return new FE_GameTeamReadyContext(false);
        }
      case 7: {
          return new FEBackpackContxt();
        }
      case 10: {
          return new FBGameQuestContext();
        }
      case 12: {
          return new FE_GameLadderTournamentMainContext();
        }
      case 13: {
          return new FBGameFriendContext();
        }
      case 15: {
          return new FE_GameReplayContext();
        }
      case 16: {
          return new FE_GameThreeTrainingModeContext();
        }
      case 17: {
          return new FBGame_MainContext();
        }

    }

    return null;
  }

  /// <summary>
  /// IDs 0, 12 and any unlisted value do nothing; 1 and 11 both open the rookie panel.
  /// </summary>
  public static void OpenPanelByID(int ID) {
    switch (ID) {
      case 0: {
          break;
        }
      case 1: {
          Utile.OpenRookie();
          break;
        }
      case 2: {
          Utile.OpenLadder(null);
          break;
        }
      case 3: {
          Utile.OpenCharacter();
          break;
        }
      case 4: {
          Utile.OpenStory();
          break;
        }
      case 5: {
          UIContextMgr.Push(new GameModeWindowContext());
          break;
        }
      case 6: {
          Utile.OpenShop(FE_GameShop.ShopTab.Recharge, 1);

          break;
        }
      case 7: {
          Utile.OpenShop(FE_GameShop.ShopTab.Player, 1);
          break;
        }
      case 8: {
          Utile.OpenCard();
          break;
        }
      case 9: {
          Utile.OpenBackpack();
          break;
        }
      case 10: {
          UIContextMgr.Push(new FBGameFriendContext());
          break;
        }
      case 11: {
          Utile.OpenRookie();
          break;
        }
      case 12: {
          break;
        }
    }

  }

public static void OpenPopWin (WUIContext uiContext) {

    var type = uiContext.GetType ();
    // Dispatch is on the short runtime type name, so a subclass of MyUserInfoContext falls to the
    // default branch and is shown as an ordinary popup.
    switch( type.Name )
    {
      case "MyUserInfoContext":
      {
          // No popup is shown for this type here; Lua is asked for the account info of the current
          // user's uid, and nothing happens when the Lua manager does not exist.
          if( LuaScriptMgr.Instance != null ) {
              LuaScriptMgr.Instance.CallLuaFunction("GameHttpMgr.GetAccountInfo", UsersDataManager.instance.playUserData.uid);

          }

          break;
      }

      default:
      {
          FEPOPWINMgr.ShowPOPWin( uiContext, null );
          break;
      }
    }
  }
}
