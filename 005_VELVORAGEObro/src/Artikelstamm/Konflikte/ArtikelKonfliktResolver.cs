/*
 * Asks the user through the communicator how to resolve a Kurzname conflict, and can remember that
 * answer. Once the user ticks remember, later conflicts return the stored decision without asking.
 * A null answer counts as cancellation and raises an exception. ArtikelKonfliktResult carries one
 * answer: the chosen action and the remember flag.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.ML;
using System;

namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    public class ArtikelKonfliktResolver
    {
        private readonly IArtikelKonfliktCommunicator artikelKonfliktCommunicator;

        private readonly RechnungsmoduleRepository rechnungsmodule;

        /// <summary>
        /// Holds the last answer; it is returned unchanged on every call while VorgehenMerken is
        /// true.
        /// </summary>
        public KonfliktVorgehen CurrentUserDecision { get; private set; }

        public bool VorgehenMerken { get; set; }

        public ArtikelKonfliktResolver(IArtikelKonfliktCommunicator artikelKonfliktCommunicator, RechnungsmoduleRepository rechnungsmodule)
        {
            this.rechnungsmodule = rechnungsmodule;
            this.artikelKonfliktCommunicator = artikelKonfliktCommunicator;
            this.VorgehenMerken = false;
        }

        public KonfliktVorgehen Resolve(Aktion aktion, Konflikt konflikt, string newKurzName)
        {
            if (!VorgehenMerken)
            {
                // The module name is looked up only so it can be shown to the user with the old
                // and suggested Kurzname.
                string rechnungsmodulName = rechnungsmodule.GetRechnungsmodulName(konflikt.Artikel.RechnungsmodulId);
                var result = artikelKonfliktCommunicator.AskForDecision(aktion, konflikt.Artikel.Kurzname, newKurzName, rechnungsmodulName);
                if (result != null)
                {
                    VorgehenMerken = result.VorgehenMerken;
                    CurrentUserDecision = result.Vorgehen;
                }
                else
                {
                    // In ArtikelUpdateKonfliktManager this exception is caught around the solution
                    // step, which aborts the remaining rows and throws OperationCanceledException.
                    throw new Exception(ml.ml_string(134, "Abbruch"));
                }
            }
            return CurrentUserDecision;
        }
    }

    public class ArtikelKonfliktResult
    {
        public KonfliktVorgehen Vorgehen { get; private set; }
        public bool VorgehenMerken { get; private set; }

        public ArtikelKonfliktResult(KonfliktVorgehen vorgehen, bool vorgehenMerken)
        {
            this.Vorgehen = vorgehen;
            this.VorgehenMerken = vorgehenMerken;
        }
    }
    
}
