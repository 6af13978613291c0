/*
 * Defines two protobuf-net messages for character position sync. ServerCharPos holds one
 * character's id, x and z position and yaw angle, and S2CSyncCharPos groups a list of those
 * entries with a Vec3 ball position. S2CSyncCharPos copies its list by cloning each ServerCharPos
 * through that class's own Copy, so copying a sync message raises PropertyChanged on every new
 * entry as its four fields are set. Both classes offer the same Copy, Clone, CopyTo and CopyFrom,
 * all resting on the two-argument Copy.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerCharPos")]
    public class ServerCharPos : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        private uint _CharID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint CharID
        {
            get { return _CharID; }
            set { _CharID = value; OnPropertyChanged("CharID"); }
        }
        /// <summary>
        /// x and z are the only position components carried. The floats use fixed 4-byte encoding,
        /// so the three floats in each entry take 12 bytes plus their tags.
        /// </summary>
        private float _x;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float x
        {
            get { return _x; }
            set { _x = value; OnPropertyChanged("x"); }
        }
        private float _z;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float z
        {
            get { return _z; }
            set { _z = value; OnPropertyChanged("z"); }
        }
        private float _yaw;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; OnPropertyChanged("yaw"); }
        }
        #region INotifyPropertyChanged Members

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Assigns through the setters, so the target raises four PropertyChanged events. There is
        /// no self-copy check, and none is needed because no list is cleared.
        /// </summary>
        public static void Copy(ServerCharPos from, ServerCharPos to)
        {
            to.CharID = from.CharID;
            to.x = from.x;
            to.z = from.z;
            to.yaw = from.yaw;
        }

        public static ServerCharPos Copy(ServerCharPos from)
        {
            ServerCharPos cloned = new ServerCharPos();
            Copy(from, cloned);
            return cloned;
        }

        public ServerCharPos Clone()
        {
            return Copy(this);
        }

        public void CopyTo(ServerCharPos to)
        {
            Copy(this, to);
        }

        public void CopyFrom(ServerCharPos from)
        {
            Copy(from, this);
        }
    }

    /// <summary>
    /// Owns its serverCharPos list for its whole lifetime, so Copy and deserialization fill that
    /// list instead of replacing it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CSyncCharPos")]
    public class S2CSyncCharPos : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {
        private readonly global::System.Collections.Generic.List<ServerCharPos> _serverCharPos = new global::System.Collections.Generic.List<ServerCharPos>();
        [global::ProtoBuf.ProtoMember(1, Name=@"serverCharPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ServerCharPos> serverCharPos
        {
            get { return _serverCharPos; }
        }
  
        /// <summary>
        /// Null on a new instance. The setter replaces the reference and raises PropertyChanged.
        /// </summary>
        private Vec3 _ballPos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ballPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vec3 ballPos
        {
            get { return _ballPos; }
            set { _ballPos = value; OnPropertyChanged("ballPos"); }
        }
        #region INotifyPropertyChanged Members

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Clears the target's list, then fills it. Copying 3 entries into a target that already
        /// holds 2 leaves 3. Copying an object onto itself changes nothing.
        /// </summary>
        public static void Copy(S2CSyncCharPos from, S2CSyncCharPos to)
        {
            // Without this return, Clear on the shared list would wipe the entries before the loop
            // could read them, leaving an empty list.
            if (ReferenceEquals(from, to))
            {
                return;
            }
            to.serverCharPos.Clear();
            for (int i = 0; i < from.serverCharPos.Count; i++)
            {
                // Each entry becomes a new ServerCharPos built by ServerCharPos.Copy through
                // Clone. A null entry throws here after the target list was cleared, leaving it
                // partly filled.
                to.serverCharPos.Add(from.serverCharPos[i].Clone());
            }
            // A null source ballPos leaves the target's ballPos unchanged, so copying onto a
            // target that already has a ball position keeps the old one. A fresh copy of such a
            // source has a null ballPos.
            if (from.ballPos != null)
            {
                to.ballPos = from.ballPos.Clone();
            }
        }

        /// <summary>
        /// Builds a new message whose list and ServerCharPos entries are separate objects from the
        /// source's.
        /// </summary>
        public static S2CSyncCharPos Copy(S2CSyncCharPos from)
        {
            S2CSyncCharPos cloned = new S2CSyncCharPos();
            Copy(from, cloned);
            return cloned;
        }

        public S2CSyncCharPos Clone()
        {
            return Copy(this);
        }

        public void CopyTo(S2CSyncCharPos to)
        {
            Copy(this, to);
        }

        public void CopyFrom(S2CSyncCharPos from)
        {
            Copy(from, this);
        }
    }
}
