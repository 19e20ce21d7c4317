/*
 * Checked combo box over the GBTerminart table whose edit box always shows the localized
 * "<Terminart wählen>" prompt, whatever is assigned or typed.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class TerminartCheckedComboBox : KurznameNameCheckedCombobox
    {

        /// <summary>
        /// Table name the KurznameNameCheckedCombobox base uses for this control's entries.
        /// </summary>
        protected override string table()
        {
            return "GBTerminart";
        }

        [ml_DefaultValue(2762, "<Terminart wählen>")]
        public override string Text
        {
            get
            {
                return ml.ml_string(2762, "<Terminart wählen>");
            }
            set
            {
                // The assigned value is ignored; the prompt is written instead, then
                // OnValueChanged is raised.
                m_editbox.Text = ml.ml_string(2762, "<Terminart wählen>");
                OnValueChanged();
            }
        }

        public TerminartCheckedComboBox()
        {    
            Text = null;

            // Any later text change in the edit box is overwritten with the prompt again.
            m_editbox.TextChanged += new System.EventHandler(m_editbox_TextChanged);
        }

        private void m_editbox_TextChanged(object sender, System.EventArgs e)
        {
            Text = null;
        }
    }
}
