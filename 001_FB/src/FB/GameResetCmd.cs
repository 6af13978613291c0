/*
 * Bundles per-character resets into one protobuf-net message, with charResetList holding a
 * CharacterResetCmd for each character to reposition. The list is get-only, so serialization and
 * Copy fill it in place. Copy gives the target its own clone of every entry.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"GameResetCmd")]
    public class GameResetCmd : IExtensible, INotifyPropertyChanged
        {
            private readonly List<CharacterResetCmd> _charResetList = new List<CharacterResetCmd>();
    /// <summary>
    /// As a repeated field at tag 1, an empty list writes nothing, and reading appends entries to
    /// the existing list.
    /// </summary>
    [ProtoMember(1, Name=@"charResetList", DataFormat = DataFormat.Default)]
            public List<CharacterResetCmd> charResetList
            {
                get { return _charResetList; }
            }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        { if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        /// <summary>
        /// Clears the target list, then fills it with clones. If from and to are the same
        /// instance, nothing changes.
        /// </summary>
        public static void Copy(GameResetCmd from, GameResetCmd to)
        {
            if (ReferenceEquals(from, to))
            {
                return;
            }
            to.charResetList.Clear();
            // A null entry in from.charResetList throws at Clone after to's list has already been
            // cleared. The target is then left holding only the entries that came before it.
            for(int i = 0; i < from.charResetList.Count; ++i)
            {
                to.charResetList.Add(from.charResetList[i].Clone());
            }
        }

        /// <summary>
        /// A null from passes the self-copy check and then throws on from.charResetList.
        /// </summary>
        public static GameResetCmd Copy(GameResetCmd from)
        {
            GameResetCmd info = new GameResetCmd();
            Copy(from, info);
            return info;
        }

        public GameResetCmd Clone()
        {
            return Copy(this);
        }

        public void CopyTo(GameResetCmd to)
        {
            Copy(this, to);
        }

        public void CopyFrom(GameResetCmd from)
        {
            Copy(from, this);
        }
    }
}
