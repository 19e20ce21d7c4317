/*
 * Holds a join string, a where string and two flags in readonly fields, so an instance cannot
 * change after construction.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class SuchInfo {
        public readonly string join;
        public readonly string where;
        public readonly bool obligatorisch;
        public readonly bool invers;

        /// <summary>
        /// The shorter overloads chain to the four-argument constructor and default obligatorisch
        /// and invers to false.
        /// </summary>
        public SuchInfo(string join, string where) : this(join, where, false) { }
        public SuchInfo(string join, string where, bool obligatorisch) : this(join, where, obligatorisch, false) { }
        public SuchInfo(string join, string where, bool obligatorisch, bool invers) {
            this.join = join;
            this.where = where;
            this.obligatorisch = obligatorisch;
            this.invers = invers;
        }
    }
}
