/*
 * Holds a single permission flag, Erlaubt, which is cloned by value and printed as its boolean
 * text.
 */
using System;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Repräsentiert ein Objekt welches benutzt wird um Berechtigungen zuzuweisen.
    /// </summary>
	[Serializable]
    public class RechteObjekt: IRechteObjekt, ICloneable
    {
        public RechteObjekt()
        {
        }

        public RechteObjekt(Boolean erlaubt)
        {
            this.Erlaubt = erlaubt;
        }

        #region IRechteObjekt Members

		public bool Erlaubt
		{
			get;
			set;
		}

		#endregion

        #region Overrides

        /// <summary>
        /// Gives "True" or "False".
        /// </summary>
        public override string ToString()
        {
            return this.Erlaubt.ToString();
        }

        

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a new object with the same flag, so later changes to one do not reach the other.
        /// </summary>
        public object Clone()
        {
            return new RechteObjekt(this.Erlaubt);
        }

        #endregion
    }//end class RechteObjekt
}
