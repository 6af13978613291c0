/*
 * Holds one value/needExp pair belonging to a training-level record; Read decodes it from two
 * little-endian Int32s, eight bytes, in that order.
 */
using System.IO;

namespace Config
{
    /// <summary>
    /// 训练等级
    /// </summary>
    public class TrainingLevelValue
    {
        public TrainingLevelValue(
			int value,
			int needExp)
        {
			this.value = value;
			this.needExp = needExp;
        }
        public int value { get; private set; }
        public int needExp { get; private set; }

        internal static TrainingLevelValue Read(BinaryReader reader)
        {
			int _value = reader.ReadInt32();
			int _needExp = reader.ReadInt32();
			return new TrainingLevelValue(
					_value, 
					_needExp);
        }
    }
}
