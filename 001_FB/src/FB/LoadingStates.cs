/*
 * Wraps a repeated LoadingState field in a protobuf-net message. The list is created once per
 * instance and never replaced, and copying rebuilds the target's list from per-entry clones.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"LoadingStates")]
    public class LoadingStates : IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// The field is readonly and the property is get-only, so protobuf-net fills the list
        /// through the getter while reading. Adding or removing entries raises no PropertyChanged,
        /// because only setters call OnPropertyChanged.
        /// </summary>
        private readonly List<LoadingState> _loadingState = new List<LoadingState>();
    
        [ProtoMember(1, Name = @"loadingState", DataFormat = DataFormat.Default)]
        public List<LoadingState> loadingState
        {
            get { return _loadingState; }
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
        /// Clears `to`, then fills it with clones, so entries already there go. Copying an object
        /// onto itself changes nothing.
        /// </summary>
        public static void Copy(LoadingStates from, LoadingStates to)
        {
            // Here from and to share one list, so the Clear below would empty the source before
            // the loop read it, leaving an empty list.
            if (ReferenceEquals(from, to))
            {
                return;
            }
            to.loadingState.Clear();
            for(int i=0; i<from.loadingState.Count; i++)
            {
                // A null entry in the source list throws NullReferenceException here, after the
                // target has already been cleared.
                to.loadingState.Add(from.loadingState[i].Clone());
            }
        }
    
        public static LoadingStates Copy(LoadingStates from)
        {
            LoadingStates to = new LoadingStates();
            Copy(from, to);
            return to;
        }

        public LoadingStates Clone() { return Copy(this); }
    
        public void CopyTo(LoadingStates to) { Copy(this, to); }
    
        public void CopyFrom(LoadingStates from) { Copy(from, this); }
    }

}
