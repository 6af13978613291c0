/*
 * Defines a protobuf-net message holding two required uint character ids, postupcharID and
 * stepbackcharID, with PropertyChanged on every set and one Copy routine behind Clone, CopyTo and
 * CopyFrom.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"StepBack")]
    public class StepBack : IExtensible, INotifyPropertyChanged
    {
	    private uint _postupcharID;
        /// <summary>
        /// Tag numbers 1 and 2 fix the wire layout. Fields are matched by these numbers when
        /// reading, so the Name strings and property names can differ from the peer's without
        /// breaking decoding.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"postupcharID", DataFormat = DataFormat.TwosComplement)]
        public uint postupcharID
        {
            get { return _postupcharID; }
            set { _postupcharID = value; OnPropertyChanged("postupcharID"); }
        }
        
        private uint _stepbackcharID;
        [ProtoMember(2, IsRequired = true, Name = @"stepbackcharID", DataFormat = DataFormat.TwosComplement)]
        public uint stepbackcharID
        {
            get { return _stepbackcharID; }
            set { _stepbackcharID = value; OnPropertyChanged("stepbackcharID"); }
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
        /// These are plain value copies, so source and target stay independent. The extension store
        /// is left behind, so unknown tags read into the source do not appear in a clone.
        /// </summary>
        public static void Copy(StepBack from, StepBack to)
        {
            to.postupcharID = from.postupcharID;
            to.stepbackcharID = from.stepbackcharID;
        }
    
        public static StepBack Copy(StepBack from)
        {
            StepBack to = new StepBack();
            Copy(from, to);
            return to;
        }

        public StepBack Clone() { return Copy(this); }
    
        public void CopyTo(StepBack to) { Copy(this, to); }
    
        public void CopyFrom(StepBack from) { Copy(from, this); }
    }

}
