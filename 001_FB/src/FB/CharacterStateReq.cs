/*
 * Holds a single unsigned charId as a protobuf-net message. The setter raises PropertyChanged, and
 * the static and instance copy helpers all route through Copy(from, to).
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"CharacterStateReq")]
    public class CharacterStateReq : IExtensible, INotifyPropertyChanged
	{
        private uint _charId;
        /// <summary>
        /// Required field 1, written as a plain varint even when it is zero. For example, charId
        /// 300 encodes as key 0x08 followed by the bytes 0xAC 0x02.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = DataFormat.TwosComplement)]
        public uint charId
        {
            get { return _charId; }
            set { _charId = value;
                OnPropertyChanged("charId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implementation of IExtensible
        private IExtension extensionObject;
        /// <summary>
        /// Lazily holds fields the serializer did not recognise, so they survive a round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion

        /// <summary>
        /// Assigns through the setter, so `to` raises PropertyChanged; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public static void Copy(CharacterStateReq from, CharacterStateReq to)
        {
            to.charId = from.charId;
        }
        public static CharacterStateReq Copy(CharacterStateReq from)
        {
            CharacterStateReq to = new CharacterStateReq();
            Copy(from, to);
            return to;
        }
        public CharacterStateReq Clone()
        {
            return Copy(this);
        }
        public void CopyTo(CharacterStateReq to) { Copy(this, to); }
        public void CopyFrom(CharacterStateReq from) { Copy(from, this); }
    }
}// namespace FB
