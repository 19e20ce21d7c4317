/*
 * Builds an XML export of billing orders. BuchePosten gathers the rows of one invoice into an
 * Anordnung, FlushRechnung appends that Anordnung to the HHFinanzdaten document, and CloseBuchFile
 * serializes the whole document into the inherited stream writer when the run succeeded. Along the
 * way, rows without a customer number are given one from hhData. The document header's sender and
 * recipient are filled once, in the constructor.
 */
using Enums = VELVORA.Globals.Enums.SFibu.IO;
using VELVORA.Globals;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using ES = VELVORA.Globals.Enums.SFibu.IO.SFibuHHBelegkreisschluessel;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SFibuHH : SFibu
    {
        public Dictionary<int, string> TitelHash { get; private set; }
        public Dictionary<int, string> LandHash { get; set; }
        public IVariablenErsetzer Konverter { get; private set; }

        private readonly IHhData hhData;
        public IHHEinstellungen Einstellungen { get; private set; }
        private HHFinanzdaten finanzdaten;
        private HHFinanzdaten._Anordnung anordnung;

        public SFibuHH(ISFibuParameter parameter, IHHEinstellungen hh,
            ISFibuData fibuData, IHhData hhData, IAdressDataManager adressDataManager, IVariablenErsetzer variablenErsetzer)
            : base(parameter, fibuData, adressDataManager)
        {
            this.hhData = hhData;
            this.Konverter = variablenErsetzer;
            this.Einstellungen = hh;
            this.finanzdaten = new HHFinanzdaten(parameter, hhData);
            this.encoding = Encoding.Default;
            this.fakTab = new int[11] {2, 7, 6, 0, 5, 0, 4, 3, 2, 0, 0};
            this.format = "xxx-x-xxx-p";
            this.TitelHash = this.hhData.CreateTitelHash();
            this.LandHash = this.hhData.CreateLandHash();
            // The header is filled from the parameters and settings as they are at construction
            // time, not at export time.
            this.finanzdaten.Kopf.Absender.SetData(this.parameter.BüroAdresse);
            this.finanzdaten.Kopf.Empfaenger.SetData(Einstellungen.Empfänger);
        }

        /// <summary>
        /// This fills the row's customer number from hhData.GetKnr when it is null, and first makes
        /// the column writable, because writing to a ReadOnly DataColumn throws. It returns a
        /// single space whatever the row holds.
        /// </summary>
        public string GetBuchzeichen(DataRow row)
        {
            if (row.IsNull(Enums.SFibuFeldname.Kundennummer))
            {
                row.Table.Columns[Enums.SFibuFeldname.Kundennummer].ReadOnly = false;

                var knr = this.hhData.GetKnr((int) row[Enums.SFibuFeldname.ID]);
                row[Enums.SFibuFeldname.Kundennummer] = knr;
            }
            return " ";
        }

        /// <summary>
        /// ChangeExtension replaces only the last extension, so export.123 becomes export.xfi, and
        /// a name with no extension gets .xfi appended.
        /// </summary>
        protected override void OpenBuchFile(string fname)
        {
            // Erweiterung ".mmY" abschneiden
            fname = global::System.IO.Path.ChangeExtension(fname, ".xfi");
            base.OpenBuchFile(fname);
        }

        protected override void CloseBuchFile(bool ok)
        {
            // If ok is false, nothing is serialized and the collected orders are dropped; the base
            // close runs in either case.
            if (ok)
            {
                XmlSerializer s = Serializer.CreateXmlSerializer<HHFinanzdaten>();
                // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding
                // the xsi and xsd declarations to the root element.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                s.Serialize(this.streamWriter, this.finanzdaten, ns);
            }
            base.CloseBuchFile(ok);
        }

        protected override void BuchePosten(DataRow fibuRow)
        {
            // A new number is drawn once and copied to every row with the same ID, so later rows
            // with that ID skip this branch and share the number.
            if (fibuRow.IsNull(Enums.SFibuFeldname.Kundennummer))
            {
                fibuRow.Table.Columns[Enums.SFibuFeldname.Kundennummer].ReadOnly = false;
                var kundennummer = this.hhData.SetNextKundenNummer((int)fibuRow[Enums.SFibuFeldname.ID]);
                foreach (DataRow row in fibuRow.Table.Rows)
                {
                    if (fibuRow[Enums.SFibuFeldname.ID].Equals(row[Enums.SFibuFeldname.ID]))
                    {
                        row[Enums.SFibuFeldname.Kundennummer] = kundennummer;
                    }
                }
            }

            // The first posting after a flush opens a new Anordnung and fills its header from that
            // row; later rows only add positions.
            if (this.anordnung == null)
            {
                this.anordnung = new HHFinanzdaten._Anordnung();
                this.anordnung.SetData(this, fibuRow);
            }

            var position = new HHFinanzdaten._Anordnung._Anordnung_Position();
            position.SetData(this, fibuRow);
            // Positions are numbered from 1 in posting order, so the third row of an invoice gets
            // APNummer 3.
            position.APNummer = anordnung.anordnung_Position.Count + 1;

            anordnung.anordnung_Position.Add(position);
        }

        /// <summary>
        /// This hands the current Anordnung to the document and clears it, so the next BuchePosten
        /// starts a new one; fibuRow is not read.
        /// </summary>
        protected override void FlushRechnung(DataRow fibuRow)
        {
            this.finanzdaten.anordnung.Add(this.anordnung);
            this.anordnung = null;
        }
    }
}
