/*
 * Describes a login as a protobuf-net message: numeric and string identity values, a GameMode, a
 * stage number and a ConnectState from the nested enum. Each setter stores the value and raises
 * PropertyChanged. All copy helpers route through Copy(from, to), which assigns the seven fields
 * in declaration order.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"LoginReq")]
    public class LoginReq : IExtensible, INotifyPropertyChanged
	{
        /// <summary>
        /// Three states with values 0 to 2; a LoginReq that never sets connectSate sends
        /// MatchStart, the zero value.
        /// </summary>
        [ProtoContract(Name=@"ConnectState")]
        public enum ConnectState
        {
            [ProtoEnum(Name=@"MatchStart", Value=0)] MatchStart = 0,
            [ProtoEnum(Name=@"Loading", Value=1)] Loading = 1,
            [ProtoEnum(Name=@"Playing", Value=2)] Playing = 2
        }

        private int _uid;
        /// <summary>
        /// An int with TwosComplement: non-negative values are ordinary varints, but a negative uid
        /// such as -1 is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value;
                OnPropertyChanged("uid");
            }
        }
        /// <summary>
        /// Field numbers jump from 2 to 4. Tag 3 is not declared, so an incoming field 3 lands in
        /// the extension store instead of a property.
        /// </summary>
        private string _id;
        [ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value;
                OnPropertyChanged("id");
            }
        }

        private string _networkKey;
        /// <summary>
        /// Required string fields are written as UTF-8 with a length prefix.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"networkKey", DataFormat = DataFormat.Default)]
        public string networkKey
        {
            get { return _networkKey; }
            set { _networkKey = value;
                OnPropertyChanged("networkKey");
            }
        }

        private string _nickName;
        [ProtoMember(5, IsRequired = true, Name=@"nickName", DataFormat = DataFormat.Default)]
        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value;
                OnPropertyChanged("nickName");
            }
        }

        private GameMode _gameMode;
        [ProtoMember(6, IsRequired = true, Name=@"gameMode", DataFormat = DataFormat.TwosComplement)]
        public GameMode gameMode
        {
            get { return _gameMode; }
            set { _gameMode = value;
                OnPropertyChanged("gameMode");
            }
        }

        private int _stage;
        /// <summary>
        /// Uses the same encoding as uid, so a negative stage number costs ten bytes.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name=@"stage", DataFormat = DataFormat.TwosComplement)]
        public int stage
        {
            get { return _stage; }
            set { _stage = value;
                OnPropertyChanged("stage");
            }
        }

        private LoginReq.ConnectState _connectSate;
        [ProtoMember(8, IsRequired = true, Name=@"connectSate", DataFormat = DataFormat.TwosComplement)]
        public LoginReq.ConnectState connectSate
        {
            get { return _connectSate; }
            set { _connectSate = value;
                OnPropertyChanged("connectSate");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after the backing field is written, so handlers that read the property see the
        /// new value.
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

        /// <summary>
        /// Strings are copied by reference, which is harmless because .NET strings are immutable.
        /// Every assignment raises PropertyChanged on `to`, seven events in all.
        /// </summary>
        public static void Copy(LoginReq from, LoginReq to)
        {
            to.uid = from.uid;
            to.id = from.id;
            to.networkKey = from.networkKey;
            to.nickName = from.nickName;
            to.gameMode = from.gameMode;
            to.stage = from.stage;
            to.connectSate = from.connectSate;
        }
        public static LoginReq Copy(LoginReq from)
        {
            LoginReq to = new LoginReq();
            Copy(from, to);
            return to;
        }
        public LoginReq Clone()
        {
            return Copy(this);
        }
        public void CopyTo(LoginReq to) { Copy(this, to); }
        public void CopyFrom(LoginReq from) { Copy(from, this); }
    }
}// namespace FB
