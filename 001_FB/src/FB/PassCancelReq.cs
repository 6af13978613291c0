/*
 * Carries a single charID at tag 1 as a protobuf-net message. It has a setter that raises
 * PropertyChanged and the Copy, Clone, CopyTo and CopyFrom helpers, all built on Copy(from, to).
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"PassCancelReq")]
    public class PassCancelReq : IExtensible, INotifyPropertyChanged
        {
            private uint _charID;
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
        /// <summary>
        /// protobuf-net calls this to keep fields with undeclared tags, so they survive a read and
        /// rewrite of the same instance. Copy does not transfer them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        /// <summary>
        /// A null from or to throws. Copying an instance onto itself just re-raises PropertyChanged
        /// for charID.
        /// </summary>
        public static void Copy(PassCancelReq from, PassCancelReq to)
        {
            to.charID = from.charID;
        }

        public static PassCancelReq Copy(PassCancelReq from)
        {
            PassCancelReq info = new PassCancelReq();
            Copy(from, info);
            return info;
        }

        public PassCancelReq Clone()
        {
            return Copy(this);
        }

        public void CopyTo(PassCancelReq to)
        {
            Copy(this, to);
        }

        public void CopyFrom(PassCancelReq from)
        {
            Copy(from, this);
        }
    }
}
