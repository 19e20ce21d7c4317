/*
 * Builds a bindable list of tree nodes for the search paths of one program within one Auftrag.
 * Load clears the list; if nodeItem has a program, it gets that program's search paths from the
 * TechnischeDatenPfadBuilder, converts each one for the AuftragId and lets NodeGenerator turn the
 * path strings into nodes. The same builder also supplies new file paths and the converted form of
 * the first general data path from the global settings. nodeItem is kept as a reference, so
 * changes to its AuftragId or Programm apply at the next Load or path call.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Models
{
    using VELVORA.GEObüro.Collections;
    using VELVORA.GEObüro.IO;
    using VELVORA.GEObüro.Windows.Forms;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using VELVORA.Core.Collections.Extensions;

    public class TechnischeDatenpfadNodeRepository
    {
        private readonly TechnischeDatenPfadBuilder technischeDatenpfadBuilder;
        /// <summary>
        /// Read again on every call, so its current Programm and AuftragId always apply.
        /// </summary>
        private readonly TechnischesProgrammNodeItem nodeItem;
        private NodeGenerator nodeGenerator = new NodeGenerator();

        public BindingList<TechnischeDatenpfadNode> DataSource { get; } = new BindingList<TechnischeDatenpfadNode>();

        public TechnischeDatenpfadNodeRepository(TechnischeDatenPfadBuilder technischeDatenpfadBuilder,
                                                 TechnischesProgrammNodeItem nodeItem)
        {
            this.technischeDatenpfadBuilder = technischeDatenpfadBuilder;
            this.nodeItem = nodeItem;
        }

        public void Load()
        {
            ClearNodes();

            // Without a program, the list stays empty after the clear.
            if (ExistProgramm())
            {
                IEnumerable<string> paths = GetKonvertierteSuchPfade();
                IEnumerable<TechnischeDatenpfadNode> notes = nodeGenerator.Generate(paths);
                DataSource.AddRange(notes);
            }
        }

        private void ClearNodes()
        {
            DataSource.Clear();
        }

        private bool ExistProgramm()
        {
            return nodeItem.Programm != null;
        }

        public string GetNewFilePath(TechnischesProgramm programm, string path)
        {
            // The Auftrag comes from nodeItem, while the program is the one passed in and may
            // differ from nodeItem.Programm.
            return technischeDatenpfadBuilder.GetNeueDateiPfad(programm, nodeItem.AuftragId, path);
        }

        private IEnumerable<string> GetKonvertierteSuchPfade()
        {
            var suchpfade = GetSuchpfade(nodeItem.AuftragId, nodeItem.Programm);
            return KonvertiereSuchpfade(suchpfade, nodeItem.AuftragId);
        }

        private IEnumerable<string> KonvertiereSuchpfade(IEnumerable<PfadInfo> suchpfade, int auftragsId)
        {
            // ToArray runs the conversion once now, so it is not repeated each time the result is
            // enumerated.
            return suchpfade.Select(suchPfad => technischeDatenpfadBuilder.GetKonvertiertenPfad(suchPfad.Pfad, auftragsId)).ToArray();
        }

        private IEnumerable<PfadInfo> GetSuchpfade(int auftragsId, TechnischesProgramm technischeProgamm)
        {
            // The builder takes a collection of programs, so the single program is wrapped in a
            // one-element array.
            var programs = new TechnischesProgramm[] { technischeProgamm };
            return technischeDatenpfadBuilder.GetSuchPfade(programs, auftragsId);
        }

        /// <summary>
        /// Uses the auftragsId passed in, not nodeItem's, and reads the data paths from the global
        /// settings on each call.
        /// </summary>
        public string GetAllgemeinenTechnischenDatenpfad(int auftragsId)
        {
            var datenpfade = GetDatenpfade();
            return GetAllgemeinenTechnischenDatenpfad(auftragsId, datenpfade);
        }

        private TechnischeDatenPfadCollection GetDatenpfade()
        {
            return GEObüroMain.GBEinstellungen.DatenPfad;
        }

        private string GetAllgemeinenTechnischenDatenpfad(int auftragsId, TechnischeDatenPfadCollection datenpfade)
        {
            if (!ExistDatenpfade(datenpfade))
            {
                // Returns null when no general data path is configured, so callers must handle
                // null.
                return null;
            }
            var pfad = GetFirstPfad(datenpfade);
            return GetKonvertiertenPfad(auftragsId, pfad);
        }

        private bool ExistDatenpfade(TechnischeDatenPfadCollection datenpfade)
        {
            return datenpfade.Count > 0;
        }

        private string GetKonvertiertenPfad(int auftragsId, string pfad)
        {
            return technischeDatenpfadBuilder.GetKonvertiertenPfad(pfad, auftragsId);
        }

        private string GetFirstPfad(TechnischeDatenPfadCollection datenpfade)
        {
            // Only the first configured entry is used; with three paths set, index 0 decides.
            return datenpfade[0].Pfad;
        }
    }
}
