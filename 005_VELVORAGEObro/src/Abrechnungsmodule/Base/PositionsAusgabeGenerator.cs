using System.Collections.Generic;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    /// <summary>
    /// Base class for generators that build output positions, with helpers for clone and first/last
    /// flags.
    /// </summary>
    public abstract class PositionsAusgabeGenerator<T> : IPositionsAusgabeGenerator<T> where T : AbrechnungsartBerechnung
    {
        public abstract T[] Generate();
        
        /// <summary>
        /// Call this before adding position. Only the first element is First; the previous tail
        /// stops being Last and the new position becomes Last, so an only element is both.
        /// </summary>
        protected void SetFirstAndLast(List<T> list, T position)
        {
            position.First = list.Count == 0;
            if (list.Count > 0)
            {
                list[list.Count - 1].Last = false;
            }
            position.Last = true;
        }

        /// <summary>
        /// The clone uses the original as its parent.
        /// </summary>
        protected T ClonePosition(T position)
        {
            return (T)this.Clone(position, position);
        }

        /// <summary>
        /// The clone gets no calculator and no first/last flags, so the caller must set them again.
        /// </summary>
        public AbrechnungsartBerechnung Clone(AbrechnungsartBerechnung berechnungToClone, AbrechnungsartBerechnung parent)
        {
            AbrechnungsartBerechnung newPosition = (AbrechnungsartBerechnung)berechnungToClone.Clone();
            newPosition.Parent = parent;
            newPosition.First = false;
            newPosition.Last = false;
            newPosition.Calculator = null;
            return newPosition;
        }
    }
}
