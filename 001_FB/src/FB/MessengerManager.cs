/*
 * A lazily created singleton that owns at most one messenger component at a time; callers read
 * current, and setting mode replaces it.
 */
using UnityEngine;

namespace FB
{
    /// <summary>
    /// Holds the messenger of the match: setting mode puts the matching component (loopback,
    /// ENet or TCP) on this object, which connects on enable, and removes the previous one.
    /// </summary>
    public class MessengerManager : MonoBehaviour
    {
        public enum Mode
        {
            NONE,
            LOCAL,
            ENET,
            TCP,
        }

        static MessengerManager instance;
        public static MessengerManager Instance
        {
            // The first read before any manager has awoken creates one on a new GameObject;
            // AddComponent runs Awake at once.
            get
            {
                if (instance == null)
                    instance = new GameObject("MessengerManager").AddComponent<MessengerManager>();
                return instance;
            }
        }

        public IMessenger current;
        Mode _mode = Mode.NONE;

        public Mode mode
        {
            get { return _mode; }
            set
            {
                // Setting the same mode again returns here, so the live messenger and its
                // connection are kept.
                if (_mode == value)
                    return;
                // Destroy takes effect at the end of the frame, but current is cleared at once, so
                // nothing reaches the old component through here.
                if (current != null)
                    Destroy((MonoBehaviour)current);
                current = null;
                _mode = value;
                // NONE matches no case, so current stays null and Messenger.IsConnected returns
                // false.
                switch (value)
                {
                    case Mode.LOCAL: current = gameObject.AddComponent<LocalMessenger>(); break;
                    case Mode.ENET: current = gameObject.AddComponent<ENetMessenger>(); break;
                    case Mode.TCP: current = gameObject.AddComponent<TcpMessenger>(); break;
                }
            }
        }

        public bool IsLocal { get { return _mode == Mode.LOCAL; } }
        public bool IsNet { get { return _mode == Mode.ENET || _mode == Mode.TCP; } }

        void Awake()
        {
            // A manager placed in a scene becomes the instance only if none exists yet.
            if (instance == null)
                instance = this;
        }
    }
}
