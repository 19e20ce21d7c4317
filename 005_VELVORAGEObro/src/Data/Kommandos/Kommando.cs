/*
 * Base for report placeholder commands. It holds the command Name used as the lookup key and the
 * AuftragsID and Parameter set before each call. Its GetWerte returns an empty string, which
 * subclasses append to.
 */
using System;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class Kommando
	{
		public int AuftragsID { get; set; } = -1;

		public string Name { get; set; } = "";

		public Kommando(string name)
		{
			Name = name;
		}

		public virtual string[] Parameter { get; set; }

		public virtual string GetWerte()
		{
			return "";
		}

		protected bool isOption(char c)
		{
			if (Char.IsDigit(c)) return true;
			switch (c)
			{
				case '!': case '-': case '<': case '>': case '+':
					return true;
				default:
					return false;
			}
		}
	}
}
