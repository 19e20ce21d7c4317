/*
 * Builds an XML billing-order export using HHDoppikFinanzdaten, following the same flow as
 * SFibuHH. BuchePosten adds each row as a numbered position of the current Anordnung,
 * FlushRechnung moves that Anordnung into the document, and CloseBuchFile serializes the document
 * when the run succeeded. Unlike SFibuHH, the file gets the .xml extension, the settings come from
 * IHHDoppikEinstellungen, and each order header is filled from the configured Haushaltsjahr.
 */
using Enums = VELVORA.Globals.Enums.SFibu.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using VELVORA.Core.Xml;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SFibuHHDoppik : SFibu
    {
        public IVariablenErsetzer Konverter { get; private set; }
        public Dictionary<int, string> TitelHash { get; private set; }
        public Dictionary<int, string> LandHash { get; set; }

        private readonly IHhData hhData;
        public IHHDoppikEinstellungen Einstellungen { get; private set; }
        private HHDoppikFinanzdaten finanzdaten;
        private HHDoppikFinanzdaten._Anordnung anordnung;

        public SFibuHHDoppik(ISFibuParameter parameter, IHHDoppikEinstellungen hh,
            ISFibuData fibuData, IHhData hhData, IAdressDataManager adressDataManager, IVariablenErsetzer variablenErsetzer)
            : base(parameter, fibuData, adressDataManager)
        {
            this.hhData = hhData;
            this.Konverter = variablenErsetzer;
            this.Einstellungen = hh;
            this.finanzdaten = new HHDoppikFinanzdaten(parameter, hhData);
            this.encoding = Encoding.Default;
            this.fakTab = new int[11] { 2, 7, 6, 0, 5, 0, 4, 3, 2, 0, 0 };
            this.format = "xxx-x-xxx-p";
            this.TitelHash = this.hhData.CreateTitelHash();
            this.LandHash = this.hhData.CreateLandHash();
            this.finanzdaten.Kopf.Absender.SetData(this.parameter.BüroAdresse);
            this.finanzdaten.Kopf.Empfaenger.SetData(Einstellungen.Empfänger);
        }

        /// <summary>
        /// Only the last extension is replaced, so export.123 becomes export.xml.
        /// </summary>
        protected override void OpenBuchFile(string fname)
        {
            // Erweiterung ".mmY" abschneiden
            fname = System.IO.Path.ChangeExtension(fname, ".xml");
            base.OpenBuchFile(fname);
        }

        protected override void CloseBuchFile(bool ok)
        {
            // If ok is false, the gathered orders are not written; the base close still runs.
            if (ok)
            {
                XmlSerializer s = Serializer.CreateXmlSerializer<HHDoppikFinanzdaten>();
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                s.Serialize(this.streamWriter, this.finanzdaten, ns);
            }
            base.CloseBuchFile(ok);
        }

        protected override void BuchePosten(DataRow fibuRow)
        {
            // The number is drawn once per ID and written to every row with that ID, so later rows
            // of the same ID keep it and draw no new one.
            if (fibuRow.IsNull(Enums.SFibuFeldname.Kundennummer))
            {
                fibuRow.Table.Columns[Enums.SFibuFeldname.Kundennummer].ReadOnly = false;
                var kundennummer = this.hhData.SetNextKundenNummer((int) fibuRow[Enums.SFibuFeldname.ID]);
                foreach (DataRow row in fibuRow.Table.Rows)
                {
                    if (fibuRow[Enums.SFibuFeldname.ID].Equals(row[Enums.SFibuFeldname.ID]))
                    {
                        row[Enums.SFibuFeldname.Kundennummer] = kundennummer;
                    }
                }
            }

            // Each new Anordnung takes its header from the configured Haushaltsjahr and the first
            // row posted after the last flush.
            if (this.anordnung == null)
            {
                this.anordnung = new HHDoppikFinanzdaten._Anordnung();
                this.anordnung.SetData(this.Einstellungen.Haushaltsjahr, fibuRow);
            }

            var position = new HHDoppikFinanzdaten._Anordnung._Anordnung_Position();
            position.SetData(this, fibuRow);
            // Position numbers start at 1 and follow posting order within one Anordnung.
            position.APNummer = anordnung.anordnung_Position.Count + 1;

            anordnung.anordnung_Position.Add(position);
        }

        /// <summary>
        /// The finished Anordnung is moved into the document and the field is reset, so the next
        /// posting opens a fresh one.
        /// </summary>
        protected override void FlushRechnung(DataRow fibuRow)
        {
            this.finanzdaten.anordnung.Add(this.anordnung);
            this.anordnung = null;
        }
    }
}
