/*
 * Holds a two-float vector that protobuf-net serializes as required fixed-size fields 1 and 2,
 * raises PropertyChanged on each set, and converts implicitly to and from Unity's Vector2. Every
 * copy helper goes through Copy(from, to), which assigns through the properties, so listeners on
 * the target see an x change and then a y change.
 */
namespace FB
{
    using System;
    using System.ComponentModel;
    using UnityEngine;

    [Serializable, ProtoBuf.ProtoContract(Name=@"Vec2")]
    public class Vec2 : ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        private float _x;
        [ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"x", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float x
        {
            get { return _x; }
            // Fires even when the new value equals the old one, because no equality check is made.
            set { _x = value; OnPropertyChanged("x"); }
        }
        private float _y;
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"y", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float y
        {
            get { return _y; }
            set { _y = value; OnPropertyChanged("y"); }
        }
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

        /// <summary>
        /// Passes the lazily created extension store to protobuf-net, which keeps unknown fields
        /// read during deserialization there.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion

        /// <summary>
        /// A null argument throws NullReferenceException.
        /// </summary>
        public static void Copy(Vec2 from, Vec2 to)
        {
            to.x = from.x;
            to.y = from.y;
        }

        public static Vec2 Copy(Vec2 from)
        {
            Vec2 ret = new Vec2();
            Copy(from, ret);
            return ret;
        }

        public Vec2 Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Vec2 to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Vec2 from)
        {
            Copy(from, this);
        }

		public Vec2() { }
		
		public Vec2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		
		public static implicit operator Vec2(Vector2 v)
		{
			return new Vec2(v.x, v.y);
		}
		
		/// <summary>
		/// A null Vec2 throws here because v.x is read.
		/// </summary>
		public static implicit operator Vector2(Vec2 v)
		{
			return new Vector2(v.x, v.y);
		}
	}
}
