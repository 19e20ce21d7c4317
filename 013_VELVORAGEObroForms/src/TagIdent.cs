/*
 * Serializable pair of two arbitrary objects, Tag and Ident, whose Equals and GetHashCode compare
 * both members by value.
 */
namespace VELVORA.GEObüro.Forms
{
    using System;

    /// <summary>
    /// TagIdent Klasse.
    /// </summary>
    [Serializable]
    public class TagIdent
    {
        /// <summary>
        /// Tag.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Ident.
        /// </summary>
        public object Ident { get; set; }

        /// <summary>
        /// Конструктор TagIdent.
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <param name="ident">Идент.</param>
        public TagIdent(object tag, object ident)
        {
            Tag = tag;
            Ident = ident;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is TagIdent)
            {
                TagIdent typedObj = (TagIdent)obj;
                // Each member matches if both references are equal, including both null, or if
                // Equals returns true.
                return (typedObj.Ident == Ident || (typedObj.Ident != null && typedObj.Ident.Equals(Ident))) && (typedObj.Tag == Tag || (typedObj.Tag != null && typedObj.Tag.Equals(Tag)));
            }
            // For a non-TagIdent argument this falls back to reference equality, which yields
            // false.
            return base.Equals(obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Ident is weighted by 2 so that swapping values usually changes the hash: Tag hash 3
            // and Ident hash 5 give 13, while swapped they give 11.
            return (Tag != null ? Tag.GetHashCode() : 0) + (Ident != null ? Ident.GetHashCode() : 0) * 2;
        }
    }
}
