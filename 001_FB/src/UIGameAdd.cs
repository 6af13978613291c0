/*
 * Clears this object's children on Awake, then instantiates and activates the game UI prefab. The
 * prefab is cached in FBGame_Main.g_UIGameAsset, so only the first instance loads it
 * asynchronously and later ones instantiate the cached copy at once. The Lua hook pairs work as in
 * UIGame, with a hooked Awake skipping all of this.
 */
using UnityEngine;
using LuaInterface;


    /// <summary>
    /// UI게임 attach 할 붙여야하는 스크립트
    /// 이 스크립트가 UIGame을 생성해줌
    /// </summary>
    public class UIGameAdd : MonoBehaviour
    {
        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake;
        private static LuaFunction m_Hook_CreateUIGame;
        private static LuaFunction m_Fix_CreateUIGame;

        void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
                return;
            }
            if (m_Fix_Awake != null)
                m_Fix_Awake.Call(new object[] { this });

            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }

            if (FBGame_Main.g_UIGameAsset)
            {
                CreateUIGame();
            }
            else
            {
                AssetBundleLoader.LoadPrefab("Assets/FBGame/Res/UIResources/Prefabs/GameUI.prefab",
                    (objs) =>
                    {
                        // The loaded object is stored only if the cache is still empty, so a copy
                        // cached by another load first is kept. With no object loaded either way,
                        // an error is logged and no UI is created.
                        if(objs != null && objs.Length > 0 && FBGame_Main.g_UIGameAsset == null)
                            FBGame_Main.g_UIGameAsset = objs[0];

                        if (FBGame_Main.g_UIGameAsset)
                        {
                            CreateUIGame();
                        }
                        else
                        {
                            Debug.LogError("error! cannot load uigame");
                        }
                    });
            }
        }

        void CreateUIGame()
        {
            if (m_Hook_CreateUIGame != null)
            {
                m_Hook_CreateUIGame.Call(new object[] { this });
                return;
            }
            if (m_Fix_CreateUIGame != null)
                m_Fix_CreateUIGame.Call(new object[] { this });

            // A new instance is made on every call, with no check for an existing one.
            GameObject obj = ObjectExtension.Instantiate(FBGame_Main.g_UIGameAsset) as GameObject;
            
            obj.SetActive(true);
        }
    }
