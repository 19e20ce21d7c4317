/*
 * Styles the three grids of a PersonalmonatslisteControl at construction. The total columns for
 * hours and allowances get the system info background colour, and the +/- and Überstundensaldo
 * columns are coloured by sign. The helper objects are not kept, so constructing this class is its
 * only effect.
 */
using System.Drawing;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.GEObüro.Personalmonatsliste.Forms;

namespace VELVORA.GEObüro.Personalmonatsliste.Behaviors
{
    public class PersonalmonatslisteColumnColorBehavior
    {
        public PersonalmonatslisteColumnColorBehavior(PersonalmonatslisteControl personalmonatslisteControl)
        {
            var infoColor = ((SolidBrush)SystemBrushes.Info).Color;

            new GridViewColorColumnBackgrounds(
                personalmonatslisteControl.GridViewStunden,
                new []{ "Gesamtstunden" },
                infoColor);

            new GridViewColorColumnBackgrounds(
                personalmonatslisteControl.GridViewBeträge,
                new[] { "Gesamtzulagen" },
                infoColor);

            new GridViewColorPositiveNegativeColumnValues(
                personalmonatslisteControl.GridViewStunden,
                new [] { "+/-" });

            new GridViewColorPositiveNegativeColumnValues(
                personalmonatslisteControl.GridViewSalden,
                new [] { "Überstundensaldo" });
        }
    }
}
