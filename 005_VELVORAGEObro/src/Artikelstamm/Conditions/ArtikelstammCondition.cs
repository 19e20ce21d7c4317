/*
 * Keeps the current article-master selection, such as a billing module, an article group or a
 * module category. It turns that selection into a WHERE clause. Most setters call Reset first, so
 * only the fields of the new selection are left set. GetWhere always appends the licence filter,
 * so even the All selection limits rows to licensed module classes.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
    public class ArtikelstammCondition : Condition
    {
        private const string StandardAbrechnungsmodul = "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul";
        private const string LVAbrechnungsmodul = "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul";

        private enum Auswahl
        {
            All,
            Modul,
            AllModul,
            AllLv,
            Standard,
            Gruppe,
            AllGruppen
        }

        public Guid? ArtikelgruppeId { get; private set; }

        public int? RechnungsmodulId { get; private set; }

        public string ModulName { get; private set; }

        public string ModulKlassenname { get; private set; }

        /// <summary>
        /// This holds Auswahl.All until a setter is called, because All is the default value of the
        /// enum.
        /// </summary>
        private Auswahl auswahl;

        public void SetAllRechnungsmodule()
        {
            Reset();
            auswahl = Auswahl.AllModul;
        }

        public void SetAllLeistungsverzeichnisse()
        {
            Reset();
            auswahl = Auswahl.AllLv;
        }

        public void SetStandardModul()
        {
            Reset();
            auswahl = Auswahl.Standard;
        }

        public void SetAllArtikelgruppen()
        {
            Reset();
            auswahl = Auswahl.AllGruppen;
        }

        public void SetArtikelgruppe(Guid guid)
        {
            Reset();
            ArtikelgruppeId = guid;
            auswahl = Auswahl.Gruppe;
        }

        /// <summary>
        /// Unlike the other setters, this one does not call Reset, so ArtikelgruppeId keeps any
        /// earlier value. GetWhere ignores that value in the Modul case.
        /// </summary>
        public void SetRechnungsmodul(int? id, string name, string klassenName)
        {
            RechnungsmodulId = id;
            ModulName = name;
            ModulKlassenname = klassenName;
            auswahl = Auswahl.Modul;
        }

        private void Reset()
        {
            RechnungsmodulId = null;
            ModulName = null;
            ModulKlassenname = null;
            ArtikelgruppeId = null;
            auswahl = Auswahl.All;
        }

        protected override string GetWhere()
        {
            string s = string.Empty;

            // All matches no case, so s stays empty and only the licence clause is produced.
            switch (auswahl)
            {
                case Auswahl.Modul:
                    s = $"#Rechnungsmodul={RechnungsmodulId}";
                    break;
                // The group Guid is compared against the #Erlöskonto column. Value is safe here
                // because SetArtikelgruppe sets the Guid together with Auswahl.Gruppe.
                case Auswahl.Gruppe:
                    s = $"#Erlöskonto='{ArtikelgruppeId.Value}'";
                    break;
                case Auswahl.Standard:
                    s = $"_Klassenname='{StandardAbrechnungsmodul}'";
                    break;
                case Auswahl.AllGruppen:
                    s = $"#Erlöskonto IS NOT NULL";
                    break;
                case Auswahl.AllLv:
                    s = $"_Klassenname='{LVAbrechnungsmodul}'";
                    break;
                // This case excludes both the LV and the Standard module classes, leaving the
                // other billing modules.
                case Auswahl.AllModul:
                    s = $"_Klassenname NOT IN('{LVAbrechnungsmodul}','{StandardAbrechnungsmodul}')";
                    break;
            }

            // Example: Modul with id 7 yields "#Rechnungsmodul=7 AND _Klassenname in
            // (…licensed…)". With All, the result is only "_Klassenname in (…)".
            if (s.Length > 0)
                s = $"{s} AND ";
            string lizensierte = Abrechnungsmodul.GetLizensierteKlassennamenSql();
            s = $"{s}_Klassenname in ({lizensierte})";
            return s;
        }
    }
}
