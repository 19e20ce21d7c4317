/*
 * A cadastral-district browser. It reports its focused row and moves the focus to a district id,
 * which may be null.
 */
using System.Data;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Gemarkungen.Commands;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Gemarkungen.Forms
{
    public interface IGemarkungsExplorer
    {
        DataRow GetFocusedDataRow();

        void FocusOnGemarkungId(int? id);
    }
}
