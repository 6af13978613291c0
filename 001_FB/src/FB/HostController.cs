using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace FB
{
    /// <summary>
    /// The in-process host of a local match (single play): it creates the Host, sends the client
    /// the CharacterInfos built from the lobby's FBLobby2Game, starts the Host with the mode and
    /// ticks it every frame with the game time. In a network match the server is the host and
    /// this object holds none.
    /// </summary>
    public class HostController : MonoBehaviour
    {
        public static HostController Instance { get; private set; }

        public Host host;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        IEnumerator Start()
        {
            if (!GameModeHelper.singlePlay)
            {
                yield break;
            }
            // The loopback drops sends to channels nobody subscribed, so wait for the client.
            while (!MessengerManager.Instance.IsLocal || !Messenger.IsConnected()
                || !((LocalMessenger)MessengerManager.Instance.current).subscribes.Contains(Message.Channel.THIS_GAME_CLIENT))
            {
                yield return null;
            }
            // Host.Start's first step creates the ball server, which Update needs.
            host = new Host(true);
            StartCoroutine(host.Start((GameMode)FBLobby2Game.Instance.gameMode));
            // The characters are made once the client has loaded (their effects use the match's GameEffect).
            while (!Singleton<GameManager>.Instance.isLoaded)
            {
                yield return null;
            }
            Messenger.Send<CharacterInfos>(Message.Channel.THIS_GAME_CLIENT, BuildCharacterInfos(FBLobby2Game.Instance));
        }

        void Update()
        {
            if (host != null && Messenger.IsConnected())
            {
                host.Update(GameTime.local);
            }
        }

        /// <summary>
        /// One CharacterInfo a lobby character, in-match ids from 1 in lobby order; the first is
        /// the user's. Fields are copied by name (stats, AI probabilities, skills and runes too).
        /// </summary>
        static CharacterInfos BuildCharacterInfos(FBLobby2Game lobby)
        {
            CharacterInfos infos = new CharacterInfos();
            for (int i = 0; i < lobby.characters.Count; i++)
            {
                CharacterInfo info = (CharacterInfo)CopyByName(lobby.characters[i], typeof(CharacterInfo));
                info.charID = (uint)(i + 1);
                info.temp_uid = info.charID;
                infos.charInfos.Add(info);
            }
            return infos;
        }

        /// <summary>Sends the host's state again, after the host's behaviour has been set to the id.</summary>
        public static void UpdateGameBehaviour(GameBehaviour.ID id)
        {
            if (Instance != null && Instance.host != null)
            {
                Instance.host.state.behaviour = id;
                Instance.host.ChangeGameState();
            }
        }

        /// <summary>Sends the host's state again as it is (training and tutorial set it themselves).</summary>
        public static void UpdateGameBehaviour()
        {
            if (Instance != null && Instance.host != null)
            {
                Instance.host.ChangeGameState();
            }
        }

        static string Key(string name)
        {
            return name.Replace("_", string.Empty).ToLowerInvariant();
        }

        static object CopyByName(object from, Type toType)
        {
            if (from == null)
            {
                return null;
            }
            Type fromType = from.GetType();
            if (toType.IsAssignableFrom(fromType))
            {
                return from;
            }
            if (toType.IsEnum)
            {
                return Enum.Parse(toType, from.ToString(), true);
            }
            if (toType.IsPrimitive || toType == typeof(string))
            {
                return Convert.ChangeType(from, toType);
            }
            if (typeof(IList).IsAssignableFrom(toType))
            {
                IList list = (IList)Activator.CreateInstance(toType);
                Type elementType = toType.GetGenericArguments()[0];
                foreach (object element in (IEnumerable)from)
                {
                    list.Add(CopyByName(element, elementType));
                }
                return list;
            }
            object to = Activator.CreateInstance(toType);
            Dictionary<string, Func<object>> sources = new Dictionary<string, Func<object>>();
            foreach (PropertyInfo property in fromType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo p = property;
                if (p.GetIndexParameters().Length == 0)
                {
                    sources[Key(p.Name)] = () => p.GetValue(from, null);
                }
            }
            foreach (FieldInfo field in fromType.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo f = field;
                sources[Key(f.Name)] = () => f.GetValue(from);
            }
            foreach (PropertyInfo property in toType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Func<object> source;
                if (property.CanRead && property.GetIndexParameters().Length == 0 && sources.TryGetValue(Key(property.Name), out source))
                {
                    object value = CopyByName(source(), property.PropertyType);
                    if (property.CanWrite)
                    {
                        property.SetValue(to, value, null);
                    }
                    else if (value is IList && property.GetValue(to, null) is IList)
                    {
                        foreach (object element in (IList)value)
                        {
                            ((IList)property.GetValue(to, null)).Add(element);
                        }
                    }
                }
            }
            return to;
        }
    }
}
