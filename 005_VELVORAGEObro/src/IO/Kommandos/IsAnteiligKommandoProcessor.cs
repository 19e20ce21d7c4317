/*
 * Template command that answers whether the current billing type of the letter's table reader is
 * output as a split share. It is true only when the global AufteilungsManager mode is Einzeln.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using static VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrAssistent;
    using VELVORA.KommandoParser;
    using VELVORA.GEObüro.Abrechnungsmodule.Base;
    using VELVORA.GEObüro.Abrechnungsmodule.Standard;

    internal class IsAnteiligKommandoProcessor : IKommandoProcessor
    {
        private readonly KommandoProcessor processor;

        public IsAnteiligKommandoProcessor(KommandoProcessor processor)
        {
            this.processor = processor;
        }
        public object Process(Kommando kommando)
        {
            // The cast to SchriftTableHandler requires that handler type; a reader of another type
            // gives null and then false.
            AbrechnungsTableDataReader reader = ((SchriftTableHandler)this.processor.TableHandler).Reader as AbrechnungsTableDataReader;
            AufteilbareBerechnung aufteilbareBerechnung = reader?.CurrentAbrechnungsart as AufteilbareBerechnung;

            // An ErlösRabattBerechnung counts as split without any IsAufgeteilt flag.
            return aufteilbareBerechnung != null ? aufteilbareBerechnung.IsAufgeteilt && AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Einzeln 
                : reader?.CurrentAbrechnungsart is ErlösRabattBerechnung && AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Einzeln;
        }
    }
}
