/*
 * Pairs a display name with an integer value; ToString returns the name as list text.
 */
namespace VELVORA.GEObüro.Drawing.Design
{
	public class ValuePair
	{
		public ValuePair(string name, int value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }

		public int Value { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
