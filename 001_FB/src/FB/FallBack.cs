/*
 * Defines a protobuf-net message carrying two required, varint-encoded uint character ids,
 * MikancharID and FallBackcharID. Each setter raises PropertyChanged, and one Copy routine sits
 * behind Clone, CopyTo and CopyFrom.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"FallBack")]
    public class FallBack : IExtensible, INotifyPropertyChanged
    {
	    private uint _MikancharID;
        /// <summary>
        /// TwosComplement on a uint is a plain varint: an id below 128 takes one byte after the
        /// key, and an id of 300 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"MikancharID", DataFormat = DataFormat.TwosComplement)]
        public uint MikancharID
        {
            get { return _MikancharID; }
            set { _MikancharID = value; OnPropertyChanged("MikancharID"); }
        }
        
        private uint _FallBackcharID;
        [ProtoMember(2, IsRequired = true, Name = @"FallBackcharID", DataFormat = DataFormat.TwosComplement)]
        public uint FallBackcharID
        {
            get { return _FallBackcharID; }
            set { _FallBackcharID = value; OnPropertyChanged("FallBackcharID"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// Both fields are value copies, so the two objects stay independent. The extension store
        /// and any PropertyChanged subscribers stay with the source.
        /// </summary>
        public static void Copy(FallBack from, FallBack to)
        {
            to.MikancharID = from.MikancharID;
            to.FallBackcharID = from.FallBackcharID;
        }
    
        public static FallBack Copy(FallBack from)
        {
            FallBack to = new FallBack();
            Copy(from, to);
            return to;
        }

        public FallBack Clone() { return Copy(this); }
    
        public void CopyTo(FallBack to) { Copy(this, to); }
    
        public void CopyFrom(FallBack from) { Copy(from, this); }
    }

}
