/*
 * Defines a two-field protobuf-net message pairing a uint charID with a string Calculog, with
 * change notification on each setter and one Copy routine shared by Clone, CopyTo and CopyFrom.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"DebugCalculog")]
    public class DebugCalculog : IExtensible, INotifyPropertyChanged
    {
	    private uint _charID;
        [ProtoMember(1, IsRequired = true, Name = @"charID", DataFormat = DataFormat.TwosComplement)]
        public uint charID
        {
            get { return _charID; }
            set { _charID = value; OnPropertyChanged("charID"); }
        }
        
        private string _Calculog;
        /// <summary>
        /// A string tag is length-prefixed UTF-8 on the wire, so its size grows with the text.
        /// Being required, the tag is written on every serialization.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"Calculog", DataFormat = DataFormat.Default)]
        public string Calculog
        {
            get { return _Calculog; }
            set { _Calculog = value; OnPropertyChanged("Calculog"); }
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
        /// The string reference is shared, not duplicated. Because strings are immutable, a later
        /// assignment on either object does not affect the other. Each setter raises
        /// PropertyChanged on the target, first for charID and then for Calculog.
        /// </summary>
        public static void Copy(DebugCalculog from, DebugCalculog to)
        {
            to.charID = from.charID;
            to.Calculog = from.Calculog;
        }
    
        public static DebugCalculog Copy(DebugCalculog from)
        {
            DebugCalculog to = new DebugCalculog();
            Copy(from, to);
            return to;
        }

        public DebugCalculog Clone() { return Copy(this); }
    
        public void CopyTo(DebugCalculog to) { Copy(this, to); }
    
        public void CopyFrom(DebugCalculog from) { Copy(from, this); }
    }

}
