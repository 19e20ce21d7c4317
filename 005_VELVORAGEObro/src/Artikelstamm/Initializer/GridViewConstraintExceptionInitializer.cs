/*
 * Replaces the grid's error text for duplicate-Kurzname violations with a localized message that
 * names the clashing Kurzname. Row-level errors carry the UniqueKeyConstraintException directly.
 * Cell-level errors wrap it in an EditorValueException, so both paths are handled. Any other
 * exception keeps the grid's default text.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class GridViewConstraintExceptionInitializer
    {
        public GridViewConstraintExceptionInitializer(GridView gridView)
        {
            gridView.InvalidRowException += gridView_InvalidRowException;
            gridView.InvalidValueException += gridView_InvalidValueException;
        }

        private string GetErrorText(UniqueKeyConstraintException exception)
        {
            // A missing Values dictionary, a missing "Kurzname" key or a non-string value all
            // produce an empty name in the message.
            string kurzname = exception.Values != null && exception.Values.TryGetValue("Kurzname", out var k) ? k as string : null;
            return string.Format(ml.ml_string(4920, "Im ausgewählten Leistungsverzeichnis existiert der Artikel mit dem Kurznamen \"{0}\" bereits.\nDer Kurzname muss innerhalb eines Leistungsverzeichnisses eindeutig sein.\n"),
                kurzname ?? string.Empty);
        }

        private void gridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // A cell editor wraps the constraint violation, so the inner SourceException is what
            // gets tested.
            if (e.Exception is EditorValueException && (e.Exception as EditorValueException).SourceException is UniqueKeyConstraintException)
            {
                e.ErrorText = GetErrorText((e.Exception as EditorValueException).SourceException as UniqueKeyConstraintException);
            }
        }

        private void gridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            if (e.Exception is UniqueKeyConstraintException)
            {
                e.ErrorText = GetErrorText(e.Exception as UniqueKeyConstraintException);
            }
        }
    }
}
