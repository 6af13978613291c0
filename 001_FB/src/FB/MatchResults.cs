/*
 * Wraps a repeated list of MatchResult in a protobuf-net message. The list instance lives as long
 * as the object, and Copy rebuilds a target's list from clones of each source entry.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"MatchResults")]
    public class MatchResults : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The list is never reassigned, so a reference taken from the getter stays valid.
        /// Deserialization adds entries through the getter, so reading into an instance that
        /// already holds entries appends to them.
        /// </summary>
        private readonly List<MatchResult> _matchresult = new List<MatchResult>();
    
        [ProtoMember(1, Name = @"matchresult", DataFormat = DataFormat.Default)]
        public List<MatchResult> matchresult
        {
            get { return _matchresult; }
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
        /// Clears `to`, then adds a clone of each entry, so CopyFrom on a filled instance replaces
        /// its entries. Copying an object onto itself changes nothing.
        /// </summary>
        public static void Copy(MatchResults from, MatchResults to)
        {
            // Without this check, Clear would empty the shared list before the loop ran, so a
            // self-copy would lose every entry.
            if (ReferenceEquals(from, to))
            {
                return;
            }
            to.matchresult.Clear();
            for(int i=0; i<from.matchresult.Count; i++)
            {
                // Each clone is a new MatchResult, so editing an entry in one list leaves the
                // other unchanged. A null entry throws here, after the target has already been
                // cleared.
                to.matchresult.Add(from.matchresult[i].Clone());
            }
        }
    
        public static MatchResults Copy(MatchResults from)
        {
            MatchResults to = new MatchResults();
            Copy(from, to);
            return to;
        }

        public MatchResults Clone() { return Copy(this); }
    
        public void CopyTo(MatchResults to) { Copy(this, to); }
    
        public void CopyFrom(MatchResults from) { Copy(from, this); }
    }

}
