/*
 * A protobuf message for a 3D point. Its x, y and z properties raise PropertyChanged on every set.
 * It also provides copy helpers, a ground projection, and implicit conversions to and from Unity's
 * Vector3.
 */
namespace FB
{
    using System;
    using System.ComponentModel;
    using UnityEngine;

    /// <summary>
    /// Protobuf 3D point, the sibling of Vec3. All fields are required and sent as fixed 32-bit
    /// floats. It converts implicitly to and from UnityEngine.Vector3.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name=@"Vec3")]
    public class Vec3 : ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private float _x;
        [ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"x", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float x
        {
            get { return _x; }
            set { _x = value; OnPropertyChanged("x"); }
        }
        private float _y;
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"y", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float y
        {
            get { return _y; }
            set { _y = value; OnPropertyChanged("y"); }
        }
        private float _z;
        [ProtoBuf.ProtoMember(3, IsRequired=true, Name=@"z", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float z
        {
            get { return _z; }
            set { _z = value; OnPropertyChanged("z"); }
        }
        /// <summary>
        /// Holds the extension data for IExtensible. GetExtensionObject creates it on demand when
        /// asked to.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;



        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region IExtensible

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion

        /// <summary>
        /// Copies through the property setters, so the target raises three PropertyChanged events,
        /// one per axis.
        /// </summary>
        public static void Copy(Vec3 from, Vec3 to)
        {
            to.x = from.x;
            to.y = from.y;
            to.z = from.z;
        }

        /// <summary>
        /// Returns a new instance holding the same values, so later changes to one do not touch the
        /// other.
        /// </summary>
        public static Vec3 Copy(Vec3 from)
        {
            Vec3 ret = new Vec3();
            Copy(from, ret);
            return ret;
        }

        public Vec3 Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Vec3 to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Vec3 from)
        {
            Copy(from, this);
        }

		public Vec3() { }
		
		public Vec3(float x, float y, float z)
		{
			// Assigns through the properties, which runs the change notification even during
			// construction.
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Returns a new point on the ground plane and leaves this instance unchanged. For example,
		/// (1, 2, 3) becomes (1, 0, 3).
		/// </summary>
		public Vec3 YZero()
		{
			return new Vec3(x, 0f, z);
		}
		
		/// <summary>
		/// Each conversion allocates a new Vec3, so passing a Vector3 where a Vec3 is expected
		/// creates an object.
		/// </summary>
		public static implicit operator Vec3(Vector3 v)
		{
			return new Vec3(v.x, v.y, v.z);
		}
		
		/// <summary>
		/// Reads the three properties into a new Vector3, so a null Vec3 throws a
		/// NullReferenceException here.
		/// </summary>
		public static implicit operator Vector3(Vec3 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}
	}
}
