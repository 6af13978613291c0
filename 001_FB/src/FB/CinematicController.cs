/*
 * Runs the match's opening and ending cinematics. Initialize loads a cinematic scene additively
 * and keeps its CinematicScene in current. SetOpeningCinema or SetEndCinema then picks the type,
 * feeds match data and clears the model assignment flags, and Play starts the scene. Initialize
 * must finish first, because the properties and the Set methods dereference current.
 * SetupConfigurationForCinematic switches between cinematic and gameplay by toggling the camera,
 * ball and character singletons and the cinematic UI. Replays and non-main modes skip loading and
 * type selection. Every method first dispatches to static Lua Hook and Fix functions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FB
{
    public class CinematicController : MonoBehaviour
    {
        /// <summary>
        /// Set only after the scene load finishes, and left null when the load is skipped or
        /// returns no operation.
        /// </summary>
        private CinematicScene current;

        /// <summary>
        /// None means nothing is ready to play; the Set methods assign a type, and turning the
        /// cinematic configuration off resets it to None.
        /// </summary>
        [SerializeField]
        private CinematicScene.Type currentType;

        /// <summary>
        /// The pool of models handed to the scene on each feed; PrepareAssigne clears their
        /// assignment flags afterwards.
        /// </summary>
        [SerializeField]
        private List<Model> models = new List<Model>();

        /// <summary>
        /// Passed to the cinematic UI toggle together with the on/off flag.
        /// </summary>
        private float timeOffset = 0.5f;

        private const string CINEMATIC_SCENE_NAME = "CinematicStage003_GAME";

        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_SetOpeningCinema;
        private static LuaInterface.LuaFunction m_Fix_SetOpeningCinema;
        private static LuaInterface.LuaFunction m_Hook_SetEndCinema;
        private static LuaInterface.LuaFunction m_Fix_SetEndCinema;
        private static LuaInterface.LuaFunction m_Hook_Play;
        private static LuaInterface.LuaFunction m_Fix_Play;
        private static LuaInterface.LuaFunction m_Hook_SetActiveCinematicScene;
        private static LuaInterface.LuaFunction m_Fix_SetActiveCinematicScene;
        private static LuaInterface.LuaFunction m_Hook_SetupConfigurationForCinematic;
        private static LuaInterface.LuaFunction m_Fix_SetupConfigurationForCinematic;
        private static LuaInterface.LuaFunction m_Hook_PrepareAssigne;
        private static LuaInterface.LuaFunction m_Fix_PrepareAssigne;
        private static LuaInterface.LuaFunction m_Hook_LoadCinematicByXML;
        private static LuaInterface.LuaFunction m_Fix_LoadCinematicByXML;

        #region Properties
        /// <summary>
        /// A character count of 2 selects the 1-on-1 opening length; any other count selects the
        /// 3-on-3 length.
        /// </summary>
        public float openingDuration
        {
            get
            {
                return GameModeHelper.GetCharacterCount() == 2 ? current.duration1On1 : current.duration3On3;
            }
        }

        public float duration
        {
            get { return current.GetDuration(currentType); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Callers must yield on this coroutine, since current exists only after the nested load
        /// finishes. Because this is an iterator, even the Hook and Fix checks run only once it is
        /// iterated.
        /// </summary>
        public IEnumerator Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                m_Hook_Initialize.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_Initialize != null)
                m_Fix_Initialize.Call(new object[] { this });

            yield return StartCoroutine(LoadCinematicByXML(FBLobby2Game.Instance, CINEMATIC_SCENE_NAME));
        }

        public IEnumerator SetOpeningCinema()
        {
            if (m_Hook_SetOpeningCinema != null)
            {
                m_Hook_SetOpeningCinema.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_SetOpeningCinema != null)
                m_Fix_SetOpeningCinema.Call(new object[] { this });

            if (FBLobby2Game.Instance.replay || GameModeHelper.isNotMainMode)
                yield break;

            // A count of 2 gives Opening1on1, and any other count gives Opening3on3.
            currentType = GameModeHelper.GetCharacterCount() == 2 ? CinematicScene.Type.Opening1on1 : CinematicScene.Type.Opening3on3;

            // PrepareAssigne must wait until the feed coroutine has finished, which is why it is
            // yielded on first.
            yield return current.FeedFBLobby2Data(FBLobby2Game.Instance, currentType, models);
			
			PrepareAssigne();
        }

        public IEnumerator SetEndCinema(bool isUerWin)
        {
            if (m_Hook_SetEndCinema != null)
            {
                m_Hook_SetEndCinema.Call(new object[] { this, isUerWin });
                yield break;
            }
            if (m_Fix_SetEndCinema != null)
                m_Fix_SetEndCinema.Call(new object[] { this, isUerWin });

            if (FBLobby2Game.Instance.replay || GameModeHelper.isNotMainMode)
                yield break;

            // The ending uses the 1-on-1 win or lose type whatever the character count.
            currentType = isUerWin ? CinematicScene.Type.Ending1on1Win : CinematicScene.Type.Ending1on1Lose;

            // The viewing side is the observer's main team in observer mode and the user's team
            // otherwise. Team 0 keeps the scene's default layout, and any other team reverses it.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                if (Singleton<CharacterManager>.Instance.m_nMainObserverTeam != 0)
                    current.ReverseTeam(currentType);
            }
            else
            {
                if (Character.user.team != 0)
                    current.ReverseTeam(currentType);
            }

            yield return current.FeedFBLobby2Data(FBLobby2Game.Instance, currentType, models);

            PrepareAssigne();
        }

        /// <summary>
        /// A Hook's first return value is converted to float. Without a Hook, the result is 0 when
        /// no scene is loaded or the type is None; otherwise the type's enum name, e.g.
        /// "Opening3on3", is passed to the scene.
        /// </summary>
        public float Play()
        {
            if (m_Hook_Play != null)
                return Convert.ToSingle(m_Hook_Play.Call(new object[] { this })[0]);
            if (m_Fix_Play != null)
                m_Fix_Play.Call(new object[] { this });

            return current == null || currentType == CinematicScene.Type.None ? 0 : current.PlayCinematicScene(currentType.ToString());
        }

        public void SetActiveCinematicScene(bool isOn)
        {
            if (m_Hook_SetActiveCinematicScene != null)
            {
                m_Hook_SetActiveCinematicScene.Call(new object[] { this, isOn });
                return;
            }
            if (m_Fix_SetActiveCinematicScene != null)
                m_Fix_SetActiveCinematicScene.Call(new object[] { this, isOn });

            if(current != null)
                current.gameObject.SetActive(isOn);
        }

        /// <summary>
        /// Turning on hides the camera, ball and character managers and shows the cinematic scene;
        /// turning off reverses this and clears currentType, so a later Play returns 0 until a new
        /// type is set.
        /// </summary>
        public void SetupConfigurationForCinematic(bool isOn)
        {
            if (m_Hook_SetupConfigurationForCinematic != null)
            {
                m_Hook_SetupConfigurationForCinematic.Call(new object[] { this, isOn });
                return;
            }
            if (m_Fix_SetupConfigurationForCinematic != null)
                m_Fix_SetupConfigurationForCinematic.Call(new object[] { this, isOn });

            GameManager.Instance.ui.SetCinematicUI(isOn, timeOffset);
            Singleton<CameraManager>.Instance.gameObject.SetActive(!isOn);
            Singleton<Ball>.Instance.gameObject.SetActive(!isOn);
            Singleton<CharacterManager>.Instance.gameObject.SetActive(!isOn);
            SetActiveCinematicScene(isOn);

            if (!isOn)
                currentType = CinematicScene.Type.None;
        }
        #endregion

        #region Private

        /// <summary>
        /// Serializable, so entries in the models list can be edited in the inspector.
        /// </summary>
        [Serializable]
        public class Model
        {
            public string fbx;
            public GameObject modelObject;
            public CinematicCharacter cinematicCharacter;

            public Model(string _fbx, GameObject _modelObject, CinematicCharacter _cinematicCharacter)
            {
                fbx = _fbx;
                modelObject = _modelObject;
                cinematicCharacter = _cinematicCharacter;
            }
        }
        /// <summary>
        /// Resets isAssigned on every model so the next feed can assign them again; each model's
        /// cinematicCharacter must be non-null.
        /// </summary>
        private void PrepareAssigne()
		{
            if (m_Hook_PrepareAssigne != null)
            {
                m_Hook_PrepareAssigne.Call(new object[] { this });
                return;
            }
            if (m_Fix_PrepareAssigne != null)
                m_Fix_PrepareAssigne.Call(new object[] { this });

            for (int i = 0; i < models.Count; i++)
                models[i].cinematicCharacter.isAssigned = false;
        }

        /// <summary>
        /// Loads the named scene additively from the fixed cinematic bundle path and polls every
        /// frame until it is done. The first CinematicScene found is stored and deactivated until
        /// SetActiveCinematicScene(true) is called. xmlData is only forwarded to the Lua functions.
        /// </summary>
        private IEnumerator LoadCinematicByXML(FBLobby2Game xmlData, string sceneName)
        {
            if (m_Hook_LoadCinematicByXML != null)
            {
                m_Hook_LoadCinematicByXML.Call(new object[] { this, xmlData, sceneName });
                yield break;
            }
            if (m_Fix_LoadCinematicByXML != null)
                m_Fix_LoadCinematicByXML.Call(new object[] { this, xmlData, sceneName });

            if (FBLobby2Game.Instance.replay || GameModeHelper.isNotMainMode)
                yield break;

            // Example: the constant scene name gives
            // "assets/fbgame/scenes/cinematic/CinematicStage003_GAME".
            var path = "assets/fbgame/scenes/cinematic/" + sceneName;
            var operation = UISceneMgr.instance.LoadSceneAsyncWithBundlePath(path, sceneName, LoadSceneMode.Additive);
            if (operation == null)
                yield break;

            while (!operation.isDone)
                yield return null;

            current = FindObjectOfType<CinematicScene>();
            current.gameObject.SetActive(false);
        }
        #endregion
    }
}
