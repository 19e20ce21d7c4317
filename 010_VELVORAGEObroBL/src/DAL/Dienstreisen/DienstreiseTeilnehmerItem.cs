/*
 * Gives a typed view over one participant row of a trip and maps properties to columns as
 * DienstreiseItem does. The participant repository creates, fills and copies these rows. Column
 * names are spelled out where they differ from the property, so KmPrivat reads km_privat and
 * BeginnOrtId reads #BeginnEndeOrt#BeginnOrt.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using System.Data;

namespace VELVORA.GEObüro.DAL.Dienstreisen
{
    public class DienstreiseTeilnehmerItem : DataRowItem, IDienstreiseTeilnehmerItem
    {
        /// <summary>
        /// CreateTeilnehmerDetached keeps the new row's value here when it copies another row's
        /// values over it.
        /// </summary>
        public int ID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? DienstreiseId
        {
            // This gets its default on load from the query's Id, and SaveDienstreise overwrites it
            // on every item before saving.
            get => GetValue<int?>("#Dienstreise");
            set => SetValue("#Dienstreise", value);
        }

        public int? MitarbeiterId
        {
            get => GetValue<int?>("#Mitarbeiter");
            set => SetValue("#Mitarbeiter", value);
        }

        /// <summary>
        /// Start and end place both default to place 1 on new rows through the repository's load
        /// defaults.
        /// </summary>
        public int? BeginnOrtId
        {
            get => GetValue<int?>("#BeginnEndeOrt#BeginnOrt");
            set => SetValue("#BeginnEndeOrt#BeginnOrt", value);
        }

        public int? EndeOrtId
        {
            get => GetValue<int?>("#BeginnEndeOrt#EndeOrt");
            set => SetValue("#BeginnEndeOrt#EndeOrt", value);
        }

        /// <summary>
        /// This is set to true on rows built by GetDefaultFahrer.
        /// </summary>
        public bool Fahrer
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public float? Unterbrechung
        {
            get => GetValue<float?>();
            set => SetValue(value);
        }

        public decimal? Auslagen
        {
            get => GetValue<decimal?>();
            set => SetValue(value);
        }

        public int? AuslagenartId
        {
            get => GetValue<int?>("#Auslagenart");
            set => SetValue("#Auslagenart", value);
        }

        public float? Beginn
        {
            get => GetValue<float?>();
            set => SetValue(value);
        }

        public float? Ende
        {
            get => GetValue<float?>();
            set => SetValue(value);
        }


        public int? KmPrivat
        {
            get => GetValue<int>("km_privat");
            set => SetValue("km_privat", value);
        }

        public string Bemerkung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public int? KmUnbefestigteStraßen
        {
            get => GetValue<int?>("km_unbefestigte_Straßen");
            set => SetValue("km_unbefestigte_Straßen", value);
        }

        public DienstreiseTeilnehmerItem(DataRow row) : base(row)
        {
        }
    }
}
