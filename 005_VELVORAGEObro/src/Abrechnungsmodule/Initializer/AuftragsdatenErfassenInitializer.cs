/*
 * A menu click opens order data entry for the order ID held in the static
 * AbrechnungsartBerechnung.BerechnungsInfo. The register name given at construction is passed
 * along with it. Afterwards the billing module is flagged to refresh its data tables.
 */
using System;
using System.Windows.Forms;

using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class AuftragsdatenErfassenInitializer
{
    private readonly string registerName;

    public AuftragsdatenErfassenInitializer(ToolStripMenuItem item, string registerName)
    {
        this.registerName = registerName;
        item.Click += item_Click;
    }

    private void item_Click(object sender, EventArgs e)
    {
        var id = AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID;
        NeueRechnungsdaten(id);
    }

    private void NeueRechnungsdaten(int id)
    {
        GEObüroMain.gbform.KostenordnungsManager.OpenAuftrag(id, registerName, null);
        // The flag is set after OpenAuftrag returns, because the tables the module shows may no
        // longer match the order data just edited.
        GBAbrechnungsmodule.Instance.ShouldRefreshDatenTables = true;
    }
}
