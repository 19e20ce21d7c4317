/*
 * Holds a single permission flag. The class is serializable, has a parameterless constructor, and
 * its ToString returns "True" or "False".
 */
using System;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Data
{
	[Serializable]
	public class RechteObjekt : IRechteObjekt
    {
        public bool Erlaubt { get; set; }

        public RechteObjekt()
        {
        }

        public RechteObjekt(bool erlaubt)
        {
            Erlaubt = erlaubt;
        }

		public override string ToString()
		{
			return Erlaubt.ToString();
		}
	}
}
