/*
 * Carries one character's charID as a protobuf-net message. Each setter raises PropertyChanged,
 * and a set of Copy helpers builds or overwrites instances field by field. protobuf-net keeps
 * fields read from the wire whose tags this class does not declare in extensionObject, and Copy
 * does not carry them over.
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"BallClearReq")]
    public class BallClearReq : IExtensible, INotifyPropertyChanged
        {
            private uint _charID;
    /// <summary>
    /// Tag 1 identifies this field on the wire. IsRequired makes protobuf-net write it even when it
    /// is zero.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = DataFormat.TwosComplement)]
            public uint charID
            {
                get { return _charID; }
                set { _charID = value;
                    this.OnPropertyChanged("charID");
                }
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
        /// Throws NullReferenceException if either argument is null. Clone, CopyTo and CopyFrom all
        /// route through here.
        /// </summary>
        public static void Copy(BallClearReq from, BallClearReq to)
        {
            to.charID = from.charID;
        }

        public static BallClearReq Copy(BallClearReq from)
        {
            BallClearReq info = new BallClearReq();
            Copy(from, info);
            return info;
        }

        public BallClearReq Clone()
        {
            return Copy(this);
        }

        public void CopyTo(BallClearReq to)
        {
            Copy(this, to);
        }

        public void CopyFrom(BallClearReq from)
        {
            Copy(from, this);
        }
    }
}
