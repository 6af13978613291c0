using System.IO;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class StringPair {
		public string key { get; private set; }
		public string value { get; private set; }

		public StringPair(string key, string value)
		{
			this.key = key;
			this.value = value;
		}

		internal static StringPair Read(BinaryReader reader)
		{
			string _key = reader.ReadString();
			string _value = reader.ReadString();

			return new StringPair(_key, _value);
		}
	}
}
