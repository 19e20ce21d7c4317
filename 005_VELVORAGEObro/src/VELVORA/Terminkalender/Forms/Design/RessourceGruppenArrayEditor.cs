/*
 * Edits resource-group arrays with the standard collection dialog, changing only the dialog's
 * title to the string ml.ml_string returns for 359 and "Ressourcengruppen".
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms;
using MultiLang;

namespace VELVORA.Terminkalender.Forms.Design
{
    public class RessourceGruppenArrayEditor : ArrayEditor
    {
        public RessourceGruppenArrayEditor(System.Type type) : base(type) { }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm res = base.CreateCollectionForm();
            res.Text = ml.ml_string(359, "Ressourcengruppen");
            return res;
        }
    }
}
