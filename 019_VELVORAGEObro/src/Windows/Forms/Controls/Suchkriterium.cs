/*
 * Pairs a control name with a value of any type, set through the constructor or later through the
 * properties.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class Suchkriterium {
        /// <summary>
        /// Leaves both properties null until they are set.
        /// </summary>
        public Suchkriterium() { }
        public Suchkriterium(string controlName, object controlValue) {
            ControlName = controlName;
            ControlValue = controlValue;
        }

        #region Eigenschaften
        public string ControlName { get; set; }
        public object ControlValue { get; set; }
        #endregion
    }
}
