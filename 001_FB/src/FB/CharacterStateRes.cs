/*
 * Pairs a charId with a CharacterState object as a protobuf-net message. Setters raise
 * PropertyChanged, and the Copy family passes the nested state through its Clone instead of
 * copying the reference.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"CharacterStateRes")]
    public class CharacterStateRes : IExtensible, INotifyPropertyChanged
	{
        private uint _charId;
        [ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = DataFormat.TwosComplement)]
        public uint charId
        {
            get { return _charId; }
            set { _charId = value;
                OnPropertyChanged("charId");
            }
        }

        private FB.CharacterState _state;
        /// <summary>
        /// Required field 2, encoded as a nested length-delimited message.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = DataFormat.Default)]
        public FB.CharacterState state
        {
            get { return _state; }
            set { _state = value;
                OnPropertyChanged("state");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires on every setter call, even when the new value equals the old one.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implementation of IExtensible
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion

        public static void Copy(CharacterStateRes from, CharacterStateRes to)
        {
            to.charId = from.charId;
            // When from.state is null, to.state is left as it was rather than cleared, so copying
            // into a reused instance can keep its earlier state. Otherwise `to` receives the
            // result of Clone, not the same object.
            if (from.state != null) { to.state = from.state.Clone(); }
        }
        public static CharacterStateRes Copy(CharacterStateRes from)
        {
            CharacterStateRes to = new CharacterStateRes();
            Copy(from, to);
            return to;
        }
        public CharacterStateRes Clone()
        {
            return Copy(this);
        }
        public void CopyTo(CharacterStateRes to) { Copy(this, to); }
        /// <summary>
        /// Overwrites this instance's fields from the argument; this instance keeps its own
        /// extension data and event subscribers.
        /// </summary>
        public void CopyFrom(CharacterStateRes from) { Copy(from, this); }
    }
}// namespace FB
