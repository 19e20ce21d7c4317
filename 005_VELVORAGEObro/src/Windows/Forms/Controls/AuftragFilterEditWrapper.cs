/*
 * Wraps a toolbar combo box whose items are order lists, address lists and projects, loaded by one
 * UNION query. It turns the selected item, together with the "all orders" toggle, into SQL WHERE
 * fragments that filter either order IDs or address IDs. Callers pass a column such as
 * "GBAuftrag.ID". GetTableName lowercases it and splits it into a table prefix and a column name,
 * and a helper for each filter type builds an "x in (subquery)" condition; several conditions are
 * joined with AND through ConditionBuilder. Selection changes are forwarded as
 * AuftragFilterChanged, and toggling ShowAlleAufträge re-runs the same selection-changed
 * notification. A context menu offers edit, delete and mail actions for lists, and Settings stores
 * the selection as an object array and restores it by matching items.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Rechtegruppe.Enums;
using VELVORA.GEObüro.ML;

using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.Auftragsliste;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Forms;
using Autofac;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.ComponentModel;

#endregion

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Implements both filter interfaces, so one selection can yield order-ID conditions
    /// (GetAuftragFilterExpression, GetListenFilterExpression) or address-ID conditions
    /// (GetAdressFilterExpression).
    /// </summary>
    public class AuftragFilterEditWrapper : ComboBoxEditWrapper, IAuftragFilter, IAdressFilter
	{
		#region Constructor & init

        public AuftragFilterEditWrapper(BarEditItem barEditItem)
            : base(barEditItem)
		{
            // The manager is built lazily: none of its collaborators, and not GBDB.Instance, are
            // created until Value is first read.
            auftragslisteManager = new Lazy<AuftragsfilterManager>(() =>
            {
                var userCommunicator = new Lazy<VELVORA.Core.Contracts.IUserCommunicator>(()=> VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(null));
                var technischeDatenVerifier = new Func<ITechnischeDatenVerifier>(() => new TechnischeDatenVerifier());
                var technischeDatenProgramme = GEObüroMain.GBEinstellungen;

                IAuftragsfilterUserCommunication kommunkation = new AuftragsfilterUserCommunication(userCommunicator);
                IAuftragsfilterChangePermission permission = new AuftragsfilterChangePermission();
                VELVORA.Core.Contracts.Data.IQueryWhere filter = new AuftragUndDerenAbschnitteFilterQuery();
                // Archiving and deleting share the same permission, filter query and communication
                // objects created just above.
                var auftraegeUndAdressenArchivieren = new Lazy<AufträgeUndAdressenArchivieren >(() => new AufträgeUndAdressenArchivieren ( GBDB.Instance, technischeDatenVerifier, technischeDatenProgramme, permission, filter,kommunkation));
                var auftragsfilterAufträgeUndAdressenLöschen = new Lazy<AuftragsfilterAufträgeUndAdressenLöschen>(() => new AuftragsfilterAufträgeUndAdressenLöschen(VELVORA.GEObüro.Data.OleDb.GBDB.Instance, permission, kommunkation, filter));

                return new AuftragsfilterManager(auftraegeUndAdressenArchivieren, auftragsfilterAufträgeUndAdressenLöschen, kommunkation);
            });

            // Every selection change is forwarded to AuftragFilterChanged through this handler.
            SelectedIndexChanged += new System.EventHandler(AuftragFilterEditWrapper_SelectedIndexChanged);
		}

        /// <summary>
        /// Built either from a row of the buildSelect query or directly from name, value and type;
        /// the image index follows from the type and must match the image list order set up in
        /// init.
        /// </summary>
        public class AuftragsFilterItem : SQLComboItem
        {
            public int ID
            {
                get { return id; }
            }

            public Filtertyp Typ
            {
                get { return typ; }
            }

            /// <summary>
            /// Only the data reader constructor sets the ID, so items created from name, value and
            /// type keep -1.
            /// </summary>
            private int id = -1;
            private Filtertyp typ;

            public AuftragsFilterItem(OleDbDataReader dr)
                : base(dr)
            {
                // Underscore names reach the list only as the current user's own search list
                // (buildSelect keeps just '_' + UserName), so they get a localized caption.
                if (this.Name.Length > 0 && this.Name[0] == '_')
                    this.Description = VELVORA.GEObüro.ML.ml.ml_string(2785, "<Suchergebnis>");

                // The reader's typ column is an integer literal from buildSelect; unboxing it into
                // the int-based enum works, and ID must be an int column or the cast throws.
                this.typ = (Filtertyp) dr["typ"];
                this.id = (int)dr["ID"];

                this.ImageIndex = this.getImageIndex(this.typ);
            }

            public AuftragsFilterItem(string name, object wert, Filtertyp typ)
                : base(name, wert, -1)
            {
                this.typ = typ;
                this.ImageIndex = this.getImageIndex(typ);
            }

            /// <summary>
            /// Auftragsliste gives 0, Adressliste 1 and Projekt 2, matching the three icons added
            /// in init; Auftrag and any other value give -1, meaning no image.
            /// </summary>
            private int getImageIndex(Filtertyp typ)
            {
                int cidx = -1;

                switch (typ)
                {
                    case Filtertyp.Auftragsliste:
                        cidx = 0;
                        break;

                    case Filtertyp.Adressliste:
                        cidx = 1;
                        break;
                        
                    case Filtertyp.Projekt:
                        cidx = 2;
                        break;
                }

                return cidx;
            }
        }
        
        /// <summary>
        /// False means only non-archived orders are used; see GetAuftragsfilter.
        /// </summary>
        private bool showAlleAufträge;
        private Lazy<AuftragsfilterManager> auftragslisteManager;

        /// <summary>
        /// Always reports an empty type, and assigned values are discarded.
        /// </summary>
        public override string Typ
        {
            get { return ""; }
            set { }
        }

        /// <summary>
        /// Gibt ein Filterausdruck zurück, der auch auf die Tabelle bzw. Spalte zur AdresseId angepasst ist.
        /// C#.Net: Aufruf GetAdressFilterForAdressliste("GBAdresse.ID").
        /// VB.NET : Aufruf GetAdressFilterForAdressliste("GBAdresse.ID").
        /// </summary>
        /// <param name="adressIdName">Soll-tabelle.Soll-Spaltennamen. Für GBAdresse.ID = GBAdresse.ID</param>
        /// <returns></returns>
        public string GetAdressFilterForAdressliste(string adressIdName)
        {
            //wenn gbadresse.id angegeben wurde dann ist table = gbadresse und adressIdName = id ist alles gsplittet
            //wenn adressIdName = id dann ist table string.empty.
            string table = GetTableName(ref adressIdName);

            // Any selection other than an address list, including no selection, returns "1=1",
            // which matches every row; for "GBAdresse.ID" with address list 4 the result is
            // "gbadresse.id in (select #Adresse from GBAdresseAdressliste ... where
            // #Adressliste=4)".
            AuftragsFilterItem item = this.SelectedItem as AuftragsFilterItem;
            if (item?.Typ != Filtertyp.Adressliste)
                return "1=1";

            return GetAdressFilterForAdressliste(table, adressIdName, item);
        }

        public string GetSelectedFilterName()
        {
            var item = this.GetAuftragsFilterItem();
            return item?.Name;
        }

        public Filtertyp? GetSelectedFilterTyp()
        {
            var item = this.GetAuftragsFilterItem();
            return item?.Typ;
        }

        private AuftragsFilterItem GetAuftragsFilterItem()
        {
            return this.SelectedItem as AuftragsFilterItem;
        }

        public string GetAdressFilterExpression(string adressIdName)
        {
            //wenn gbadresse.id angegeben wurde dann ist table = gbadresse und adressIdName = id ist alles gsplittet
            //wenn adressIdName = id dann ist table string.empty.
            string table = GetTableName(ref adressIdName);

            //SQl mit Where bereitstellen.
            var expressionBuilder = new ConditionBuilder();
            // A missing selection is treated as Filtertyp.Auftrag below, so the archive toggle
            // alone decides the condition.
            AuftragsFilterItem item = this.SelectedItem as AuftragsFilterItem;
            var auftragsfilter = this.GetAuftragsfilter();

            Filtertyp typ = (item != null) ? item.Typ : Filtertyp.Auftrag;

            // With no list selected and archived orders included, no restriction is needed, so a
            // condition that matches everything is returned.
            if (typ == Filtertyp.Auftrag && auftragsfilter == Auftragsfilter.Alle)
            {
                expressionBuilder.AddBedingung("1=1");
                return expressionBuilder.ToConditionWithAND();
            }
            
            // Only the Auftrag branch can run with a null item, because typ falls back to Auftrag
            // only when item is null; the other helpers read item.ID and rely on a real selection.
            switch (typ)
            {
            case Filtertyp.Auftrag:
                expressionBuilder.AddBedingung(GetAdressFilterForAuftrag(table, adressIdName, item));
                break;
            case Filtertyp.Auftragsliste:
                expressionBuilder.AddBedingung(GetAdressFilterForAuftragsliste(table, adressIdName, item));
                break;
            case Filtertyp.Adressliste:
                expressionBuilder.AddBedingung(GetAdressFilterForAdressliste(table, adressIdName, item));
                break;
            case Filtertyp.Projekt:
                expressionBuilder.AddBedingung(GetAdressFilterForProjekt(table, adressIdName, item));
                break;    
            }
                    
            return expressionBuilder.ToConditionWithAND();
        }

        #region ShowAlleAufträge

        /// <summary>
        /// Über das weitere ComboBox-Feld kann der Anwender noch einstellen ob er alle Aufträge (archiviert und nicht archiviert) angezeigt bekommen möchte.
        /// </summary>
        public bool ShowAlleAufträge
        {
            get 
	        { 
		        return showAlleAufträge;
	        }
            set 
	        { 
		        // Only a real change triggers the notification, which makes listeners rebuild
		        // their filters even though the selected item itself stays the same.
		        if (showAlleAufträge != value)
		        {
		            showAlleAufträge = value;
		            this.OnSelectedIndexChanged();		
		        }
	        }
        }

        /// <summary>
        /// Only Alle or NichtArchiviert come from here; the Archiviert branches in the helpers are
        /// reached only through other values.
        /// </summary>
        public Auftragsfilter GetAuftragsfilter()
        {
            if (ShowAlleAufträge)
                return Auftragsfilter.Alle;
            else
                return Auftragsfilter.NichtArchiviert;
        }

        /// <summary>
        /// Selects the addresses linked to orders through GBAuftragAdresse. With NichtArchiviert
        /// the subquery keeps only orders with archiviert=0; with Alle it has no where clause and
        /// takes addresses of every order.
        /// </summary>
        private string GetAdressFilterForAuftrag(string table, string adressIdName, AuftragsFilterItem item)
        {
            Auftragsfilter auftragsfilter = GetAuftragsfilter();

            string auftragsFilter = string.Empty;
            switch (auftragsfilter)
            {
                case Auftragsfilter.NichtArchiviert:
                    auftragsFilter = "where GBAuftrag.archiviert=0";
                    break;

                case Auftragsfilter.Archiviert:
                    auftragsFilter = "where GBAuftrag.archiviert=1";
                    break;

                case Auftragsfilter.Alle:
                    break;
            }


            string where;
            where = table + adressIdName + @" in (
select GBAuftragAdresse.#Adresse
from GBAuftrag WITH (NOLOCK)
inner join GBAuftragAdresse WITH (NOLOCK) on GBAuftragAdresse.#Auftrag = GBAuftrag.ID
" + auftragsFilter + @"
)";

            return where;
        }

        /// <summary>
        /// Addresses of all orders that belong to the selected order list, joined through the
        /// shared #Auftrag column.
        /// </summary>
        private string GetAdressFilterForAuftragsliste(string table, string adressIdName, AuftragsFilterItem item)
        {
            string where;
            where = string.Format(
@"{0}{1} in (
select #Adresse
from GBAuftragAuftragsliste WITH (NOLOCK)
inner join GBAuftragAdresse WITH (NOLOCK) on GBAuftragAuftragsliste.#Auftrag=GBAuftragAdresse.#Auftrag
where #Auftragsliste={2})", table, adressIdName, item.ID);

            return where;
        }

        /// <summary>
        /// Addresses that are directly members of the selected address list.
        /// </summary>
        private string GetAdressFilterForAdressliste(string table, string adressIdName, AuftragsFilterItem item)
        {
            string where;
            where = string.Format(
@"{0}{1} in (
select #Adresse
from GBAdresseAdressliste WITH (NOLOCK)
where #Adressliste={2})", table, adressIdName, item.ID);

            return where;
        }

        /// <summary>
        /// Addresses of all orders assigned to the selected project.
        /// </summary>
        private string GetAdressFilterForProjekt(string table, string adressIdName, AuftragsFilterItem item)
        {
            string where;
            where = string.Format(
@"{0}{1} in (
select GBAuftragAdresse.#Adresse
from GBAuftrag WITH (NOLOCK)
inner join GBAuftragAdresse WITH (NOLOCK) on GBAuftragAdresse.#Auftrag = GBAuftrag.ID
where #Projekt={2})", table, adressIdName, item.ID);

            return where;
        }

        #endregion

        private void AuftragFilterEditWrapper_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            AuftragFilterChanged?.Invoke();
        }

        /// <summary>
        /// Restricts orders by the current user's order rights. When table is null the column is
        /// split here; a caller that passes a table must pass a column that is already split,
        /// because splitting "id" again would yield an empty table.
        /// </summary>
        public string GetAuftragFirmaFilterExpression(string auftragIDName, string table = null)
        {
            if (table == null)
                table = GetTableName(ref auftragIDName);

            string where = null;

            
            switch (GEObüroMain.meineRechte.AuftragsRechte)
            {
                case Auftrags_Rechte.alle:
                case Auftrags_Rechte.nur_eigene_Firma:
                    // The firm combo's selected value must be an int. A value below zero adds no
                    // condition, and so do rights values not listed here; in both cases null is
                    // returned.
                    int myfid = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
                    if (myfid >= 0)
                        where = string.Format(@"{0}{1} in (select GBAuftrag.id from GBAuftrag WITH (NOLOCK) where #Firma={2})", table, auftragIDName, myfid);
                    break;

                case Auftrags_Rechte.nur_eigene_Abteilung:
                    where = table + auftragIDName + " in (select id from GBAuftrag WITH (NOLOCK) where #Mitarbeiter#verantwortlich in (" + GEObüroMain.AbteilungsMitarbeiter + "))";
                    break;

                case Auftrags_Rechte.nur_eigene_Aufträge:
                    where = string.Format(@"{0}{1} in (select id from GBAuftrag WITH (NOLOCK) where #Mitarbeiter#verantwortlich={2})", table, auftragIDName, GEObüroMain.MitarbeiterID);
                    break;
            }

            return where;
        }


        /// <summary>
        /// Joins the optional firm condition and the list condition with AND; for example,
        /// "GBAuftrag.ID" with firm 5 and the toggle off gives the #Firma=5 subquery AND
        /// "gbauftrag.id in (select ID from GBAuftrag WITH (NOLOCK) where GBAuftrag.archiviert=0)".
        /// </summary>
        public string GetAuftragFilterExpression(string auftragIDName, bool firmaFilterActive = true, bool forceAuchArchivierte = false)
        {
            //wenn gbauftrag.id angegeben wurde dann ist table = gbauftrag und auftragIDName = id ist alles gsplittet
            //wenn auftragiDName = id dann ist table string.empty.
            string table = GetTableName(ref auftragIDName);

            var conditionBuilder = new ConditionBuilder();

            AddFirmaFilterExpressionToConditions(conditionBuilder, firmaFilterActive, auftragIDName, table);

            AddListenFilterExpressionToConditions(conditionBuilder, auftragIDName, forceAuchArchivierte, table);

            return conditionBuilder.ToConditionWithAND();
        }

        private void AddListenFilterExpressionToConditions(ConditionBuilder conditionBuilder, string auftragIDName, bool forceAuchArchivierte, string table)
        {
            string filterExpression = GetListenFilterExpression(auftragIDName, forceAuchArchivierte, table);

            conditionBuilder.AddBedingung(filterExpression);
        }

        /// <summary>
        /// Gibt nur den FilterExpression zurück ohne Firmenfilter. Zb im AuftragsCollectionlDataprovider wird dies verwendet.
        /// </summary>
        public string GetListenFilterExpression(string auftragIDName, bool forceAuchArchivierte, string table = null)
        {
            // Same rule as the firm filter: a supplied table means the column must already be
            // split.
            if (table == null)
                table = GetTableName(ref auftragIDName);
            
            string where = null;
            AuftragsFilterItem item = this.SelectedItem as AuftragsFilterItem;

            var auftragsfilter = GetAuftragsfilter();
            // The second test is true only when the item's value is the Auftragsfilter.Alle enum
            // value itself, because Equals on a boxed enum also compares the type, so a plain int
            // -2 would not match.
            if ( (item == null && auftragsfilter == Auftragsfilter.Alle) || (item != null && item.Wert.Equals(Auftragsfilter.Alle)) )
            {
                where = "1=1";
            }
            else
            {
                // No selection falls back to the plain order filter, which honours the archive
                // toggle.
                Filtertyp typ = (item != null) ? item.Typ : Filtertyp.Auftrag;

                switch (typ)
                {
                    case Filtertyp.Auftrag:
                        where = this.GetAuftragFilterForAuftrag(table, auftragIDName, item, forceAuchArchivierte);
                        break;

                    case Filtertyp.Auftragsliste:
                        where = this.GetAuftragFilterForAuftragsliste(table, auftragIDName, item);
                        break;
                    case Filtertyp.Adressliste:
                        where = this.GetAuftragFilterForAdressliste(table, auftragIDName, item);
                        break;
                    case Filtertyp.Projekt:
                        where = this.GetAuftragFilterForProjekt(table, auftragIDName, item);
                        break;
                }
            }


            return where;
        }

        /// <summary>
        /// When the firm filter is off, no firm condition is added at all.
        /// </summary>
        private void AddFirmaFilterExpressionToConditions(ConditionBuilder conditionBuilder, bool firmaFilterActive, string auftragIDName,string table)
        {
            //Firmenfilter
            if (!firmaFilterActive)
                return;

            string where = GetAuftragFirmaFilterExpression(auftragIDName,table);
            AddConditionIfNotEmpty(conditionBuilder, where);
        }

        /// <summary>
        /// The firm helper returns null for some rights or a negative firm, so nothing is added in
        /// those cases.
        /// </summary>
        private void AddConditionIfNotEmpty(ConditionBuilder conditionBuilder, string condition)
        {
            if (string.IsNullOrEmpty(condition))
                return;

            conditionBuilder.AddBedingung(condition);
        }

        /// <summary>
        /// forceAuchArchivierte widens NichtArchiviert to Alle, so with the toggle off the result
        /// is "... in (select ID from GBAuftrag WITH (NOLOCK) )" and archived orders are included
        /// too.
        /// </summary>
        private string GetAuftragFilterForAuftrag(string table, string auftragIDName, AuftragsFilterItem item, bool forceAuchArchivierte)
        {
            Auftragsfilter auftragsfilter = GetAuftragsfilter();

            if (forceAuchArchivierte)
            {
                if (auftragsfilter == Auftragsfilter.NichtArchiviert)
                    auftragsfilter = Auftragsfilter.Alle;
            }

            string auftragsFilter = string.Empty;
            switch (auftragsfilter)
            {
                case Auftragsfilter.NichtArchiviert:
                    auftragsFilter = "where GBAuftrag.archiviert=0";
                    break;

                case Auftragsfilter.Archiviert:
                    auftragsFilter = "where GBAuftrag.archiviert=1";
                    break;

                case Auftragsfilter.Alle:
                    break;
            }

            string where;
            where = table + auftragIDName + " in (select ID from GBAuftrag WITH (NOLOCK) " + auftragsFilter + ")";

            return where;
        }

        /// <summary>
        /// Orders that are members of the selected order list.
        /// </summary>
        private string GetAuftragFilterForAuftragsliste(string table, string auftragIDName, AuftragsFilterItem item)
        {
            string where;
            where = string.Format(
@"{0}{1} in (
select #Auftrag
from GBAuftragAuftragsliste WITH (NOLOCK)
where #Auftragsliste={2}
)", table, auftragIDName, item.ID);

        return where;
        }

        /// <summary>
        /// Orders linked to any address in the selected address list; an order found through
        /// several addresses only repeats inside IN, which does not change the result.
        /// </summary>
        private string GetAuftragFilterForAdressliste(string table, string auftragIDName, AuftragsFilterItem item)
        {
            string where;
            where = string.Format(
@"{0}{1} in (
select #Auftrag
from GBAdresseAdressliste WITH (NOLOCK)
inner join GBAuftragAdresse WITH (NOLOCK) on GBAdresseAdressliste.#Adresse=GBAuftragAdresse.#Adresse
where #Adressliste={2})", table, auftragIDName, item.ID);

            return where;
        }

        /// <summary>
        /// Orders assigned to the selected project.
        /// </summary>
        private string GetAuftragFilterForProjekt(string table, string auftragIDName, AuftragsFilterItem item)
        {
            string where;
            where = string.Format(
@"{0}{1} in (select ID from GBAuftrag WITH (NOLOCK) where #Projekt={2})", table, auftragIDName, item.ID);

            return where;
        }
        
        /// <summary>
	    /// Zerlegt das DB-Columnfeld in den Tabellennamen und Columnnamen.
	    /// Wenn kein Tabellenname im Columnnamen gefunden wird ist der Tabellename=string.empty.
	    /// </summary>
	    /// <param name="columnIdName">Zb: GBAdresse.ID </param>
	    /// <returns>Tabellenname ist Rückgabewert wenn gefunden wird ansonsten leer. Der übergebene gesplittete Columnname ist der Rückgabewert.</returns>
	    private static string GetTableName(ref string columnIdName)
	    {
            // The column is lowercased even when it has no dot, and the table part keeps its
            // trailing dot. For example, "GBAdresse.ID" gives "gbadresse." and "id", "where a.ID"
            // gives "a." after cutting at the last space, and "ID" gives an empty table and "id".
            columnIdName = columnIdName.ToLower();
		    string table = string.Empty;
		    int getIDIdx = columnIdName.IndexOf('.') + 1;

		    if (getIDIdx >= 1)
		    {
			    table = columnIdName.Substring(0,getIDIdx);
			    columnIdName = columnIdName.Substring(getIDIdx);
                int leer = table.LastIndexOf(' ');
                if (leer >= 0)
                    table = table.Substring(leer + 1);
		    }

		    return table;
	    }

        #endregion

        /// <summary>
        /// Values shown to the user through GenericEnumConverter with localized descriptions; Where
        /// casts an Auftrag item's value to this enum.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum Auftragsfilter
        {
            [ml_Description(4510, "Alle")]
            Alle = -2,

            [ml_Description(4511, "Archiviert")]
            Archiviert = -3,

            [ml_Description(4512, "Nicht Archiviert")]
            NichtArchiviert = -4,
        }

        /// <summary>
        /// With a selection, list, address list and project items all give "GBAuftrag.ID=" plus the
        /// item ID (ID 12 gives "GBAuftrag.ID=12"); Auftrag items map their enum value.
        /// </summary>
        public string Where
        {
            get
            {

                string where = "";

                AuftragsFilterItem item = this.SelectedItem as AuftragsFilterItem;
                if (item != null)
                {
                    switch (item.Typ)
                    {
                        case Filtertyp.Auftrag:
                            // The item value must hold an Auftragsfilter, or a boxed int, or the
                            // unboxing cast throws.
                            Auftragsfilter auftragsfilter = (Auftragsfilter)item.Wert;

                            where = GetWhereForAuftragsfilter(where, auftragsfilter);
                            break;

                        case Filtertyp.Auftragsliste:
                            where = "GBAuftrag.ID=" + item.ID.ToString();
                            break;

                        case Filtertyp.Adressliste:
                            where = "GBAuftrag.ID=" + item.ID.ToString();
                            break;

                        case Filtertyp.Projekt:
                            where = "GBAuftrag.ID=" + item.ID.ToString();
                            break;
                    }
                }
                else
                {
                    // Without a selection the archive toggle decides, as in the other filter
                    // methods.
                    Auftragsfilter auftragsfilter = GetAuftragsfilter();

                    where = GetWhereForAuftragsfilter(where, auftragsfilter);
                }

                return where;
            }
        }

        /// <summary>
        /// For Alle the passed-in string is returned unchanged, and callers pass "", so Alle yields
        /// an empty string here rather than "1=1".
        /// </summary>
        private string GetWhereForAuftragsfilter(string @where, Auftragsfilter auftragsfilter)
        {
            switch (auftragsfilter)
            {
                case Auftragsfilter.NichtArchiviert:
                    @where = "GBAuftrag.id in (select ID from GBAuftrag WITH (NOLOCK) where GBAuftrag.archiviert=0)";
                    break;

                case Auftragsfilter.Archiviert:
                    @where = "GBAuftrag.id in (select ID from GBAuftrag WITH (NOLOCK) where GBAuftrag.archiviert=1)";
                    break;
            }
            return @where;
        }
        
		#region Data
        private void SetDefaultItem(AuftragsFilterItem item)
        {
            this.SelectedItem = item;
        }

        /// <summary>
        /// Raised from the selection-changed handler; with no subscribers the null-conditional call
        /// does nothing.
        /// </summary>
        public event Action AuftragFilterChanged;

		protected override void init()
		{
            // At design time the SQL item loading is not switched on, so only the editor's
            // appearance is set up.
            if (!GEObüroMain.DesignTime)
            {
                COUNT = Int32.MaxValue;
                this.comboItemClass = typeof(AuftragsFilterItem);
                this.sqlActive = true;
            }

            // The icon order must stay Auftragsliste, Adressliste, Projekt to match getImageIndex.
            ImageList imgl = new ImageList();
            imgl.Images.AddRange(new System.Drawing.Image[] {  
                VELVORA.Ressource.Icons16.Folder_Details_16x16, 
                VELVORA.Ressource.Icons16.Business_Cards_16x16,
                VELVORA.Ressource.Icons16.Folder_Closed_red_16x16});

            editRepos.SmallImages = imgl;
            editRepos.BestFitWidth = 300;
            // Sorting is off, so the combo does not re-sort the items it is given.
            editRepos.Sorted = false;
            

            //einen Edit-Button zum deaktivieren
            editRepos.ContextMenu = new ContextMenu();
            editRepos.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);

            EditorButton deaktivieren = new EditorButton(ButtonPredefines.Delete);
            deaktivieren.ToolTip = "Deaktivieren der Auftragsfilterung";
            editRepos.Buttons.Add(deaktivieren);
            new VELVORA.Core.Forms.Initializer.RepositoryItemDeleteButtonInitializer(editRepos, ButtonPredefines.Delete,null);

            // Null input is not allowed, and the prompt text is also used as NullText so an empty
            // editor shows the same hint.
            editRepos.AllowNullInput = DefaultBoolean.False;
            editRepos.NullValuePrompt = "<Auftragsfilter wählen>";
            this.editRepos.NullText = this.editRepos.NullValuePrompt;

            

            base.init();

            // Cleared after base.init so the editor starts without a selection and shows the
            // prompt.
            this.BarEditItem.EditValue = null;
		}
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            AuftragsFilterItem item = this.SelectedItem as AuftragsFilterItem;
            // Clearing first stops entries from piling up across openings. Only order lists and
            // address lists get edit and delete entries, whose captions use the enum name (for
            // example "Adressliste bearbeiten"), and only address lists also get the mail entry.
            this.editRepos.ContextMenu.MenuItems.Clear();

            if (item != null)
            {
                if (item.Typ == Filtertyp.Adressliste || item.Typ == Filtertyp.Auftragsliste)
                {
                    string tableName = item.Typ.ToString();

                    MenuItem bearb = new MenuItem(tableName+ " bearbeiten");
                    this.editRepos.ContextMenu.MenuItems.Add(bearb);
                    bearb.Click += new EventHandler(this.bearbeitenMenuItem_Click);

                    MenuItem lösch = new MenuItem(tableName + " löschen");
                    lösch.Click += new EventHandler(this.löschenMenuItem_Click);
                    this.editRepos.ContextMenu.MenuItems.Add(lösch);

                    if (item.Typ == Filtertyp.Adressliste)
                    {
                        MenuItem mail = new MenuItem(VELVORA.GEObüro.ML.ml.ml_string(1993, "E-Mails senden"));
                        this.editRepos.ContextMenu.MenuItems.Add(mail);
                        mail.Click += new EventHandler(mailSendenItem_Click);
                    }
                }
            }
        }
        /// <summary>
        /// Collects the k.wert values of rows with k.typ=3 for the members of the selected address
        /// list, joins them as "x; y; " with a trailing separator, and hands a mailto: URI to the
        /// shell. The cast assumes a selected item, which holds because the entry only appears for
        /// address lists.
        /// </summary>
        private void mailSendenItem_Click(object sender, EventArgs e)
        {
            int adrListeId = (this.SelectedItem as AuftragsFilterItem).ID;

            string sql = string.Format(
    @"
select k.wert as Mail
from gbadressekommunikation k WITH (NOLOCK)
inner join gbadresseadressliste al WITH (NOLOCK) on k.#Adresse=al.#Adresse
join gbadresse a WITH (NOLOCK) on a.id=al.#adresse
where al.#Adressliste={0} and k.typ=3", adrListeId);


            string alleMail = string.Empty;
            using (OleDbDataReader dr = GBDB.Instance.CreateCommand(sql).ExecuteReader())
            {
                while (dr.Read())
                {
                    alleMail += dr[0].ToString() + "; ";
                }
            }


            Process.Start("mailto:" + alleMail);
        }
        private void bearbeitenMenuItem_Click(object sender, EventArgs e)
        {
            AuftragsFilterItem item = this.SelectedItem as AuftragsFilterItem;
            if (item != null)
            {
                // The selected type decides which MDI form opens, and the item ID is passed to it.
                string typeStr = (item.Typ == Filtertyp.Adressliste) ? "Adressliste" : "Auftragsliste";
                VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.ShowMdiForm(typeStr, item.ID);
            }
        }

        private void löschenMenuItem_Click(object sender, EventArgs e)
        {
            var item = this.SelectedItem as AuftragsFilterItem;
            if (item == null)
                return;

            // The enum name drives everything that follows. "Auftragsliste" is used for the rights
            // lookup and the prompt, for the #Auftragsliste column in GBAuftragAuftragsliste and
            // for the main table GBAuftragsliste; "Adressliste" does the same for
            // GBAdresseAdressliste and GBAdressliste.
            string typeStr = System.Enum.GetName(item.Typ.GetType(), item.Typ);

            var recht = GEObüroMain.getZugriffsRecht(typeStr, true).Löschen.Erlaubt;
            // Without delete permission the method returns silently.
            if (!recht)
                return;

            // Button2 ("No") is the default, so pressing Enter does not delete.
            var answer = MessageBox.Show(this.BarEditItem.Manager.Form,
                    string.Format(VELVORA.GEObüro.ML.ml.ml_string(2791, "{0} {1} wirklich löschen?"), typeStr, item.Name),
                    VELVORA.GEObüro.ML.ml.ml_string(2254, "Bestätigung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (answer != DialogResult.Yes)
                return;

            string tableWithAdresseAdresslisteOrAuftragAuftragsliste;
            tableWithAdresseAdresslisteOrAuftragAuftragsliste = (item.Typ == Filtertyp.Adressliste) ? "GBAdresseAdressliste" : "GBAuftragAuftragsliste";

            try
            {
                // Membership rows are deleted before the list row itself, both in one transaction.
                // Any exception rolls back both deletes and is not passed on.
                GBDB.Instance.BeginTransaction();

                string itemID = item.ID.ToString();

                string sql = @"/* AuftragsFilterEdit->löschenMenuItem_Click */
delete from " + tableWithAdresseAdresslisteOrAuftragAuftragsliste + @"
where #" + typeStr + "=" + itemID + @"
";
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
			
                //auch die Adressliste- bzw Auftragsliste löschen
                sql = @"/* AuftragsFilterEdit->löschenMenuItem_Click */
delete from GB" + typeStr + @"
where ID=" + itemID + @"
";
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();


                GBDB.Instance.CommitTransaction();
            }
            catch 
            {
                GBDB.Instance.RollbackTransaction();
            }

            // The items are reloaded and the first entry selected whether or not the delete
            // succeeded.
            this.Requery();
            this.SelectedIndex=0;

        }

        public override string buildSelect(string idauswahl)
        {
            // The search text is used as a name prefix in LIKE, with single quotes doubled; "Ab'c"
            // becomes " name like 'Ab''c%' ".
            string where = " name like '" + (this.search ?? string.Empty).Replace("'", "''") + "%' ";
            string userName = (GEObüroMain.UserName ?? string.Empty).Replace("'", "''");
            // Unions three sources, each tagged with its Filtertyp as an integer typ column. Order
            // lists return the current user's underscore list whatever the search text, plus lists
            // without a leading underscore that match the prefix. Projects must have ausblenden =
            // 0 and match the prefix, and address lists must match the prefix.
            string  sql = string.Format(
@"/* AuftragsFilterEdit->buildSelect */
select name,id, {0} typ
from gbauftragsliste WITH (NOLOCK)
where name='_{1}' or (substring(name,1,1)<>'_'  and {2})

union

select name,id, {3} typ
from gbprojekt WITH (NOLOCK)
where
	ausblenden = 0
	AND {4}

union

select name,id, {5} typ
from gbadressliste WITH (NOLOCK)
where{6}
", (int) Filtertyp.Auftragsliste, userName, where, (int) Filtertyp.Projekt, where, (int) Filtertyp.Adressliste, where);

            // Wraps the union so every row gets a row number in order of typ then name, which puts
            // order lists (0) first, then address lists (1), then projects (2).
            sql =
@"
SELECT ROW_NUMBER() OVER(ORDER BY typ, name) AS RowNumber,a.*
FROM (
" + sql + @"
) a;";

            return sql;
        }
        
		#endregion

        /// <summary>
        /// Auftrag (-2) is the fallback when nothing is selected; the list types 0 to 2 are the typ
        /// values that buildSelect writes and the image indexes used by getImageIndex.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum Filtertyp
        {
            [ml_Description(958, "Auftrag")]
            Auftrag = -2,

            [ml_Description(4, "Auftragsliste")]
            Auftragsliste = 0,

            [ml_Description(7, "Adressliste")]
            Adressliste = 1,

            [ml_Description(1171, "Projekt")]
            Projekt = 2
        }

        #region Settings

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override object Settings
        {
		        get
		        {
                    // Stored as [value text, ID, type, base settings]; with no selection it is
                    // [null, null, -2, base settings], where -2 equals Filtertyp.Auftrag.
                    var wert = this.SelectedItem as AuftragsFilterItem;
                    if (wert == null)
                        return new object[] { null, null, -2, base.Settings };
                    else
                        return new object[] { wert.Wert.ToString(), wert.ID, (int) wert.Typ, base.Settings };
		        }
		        set
		        {
                    var settings = value as object[];
                    // Values that are not object arrays are ignored. Each repository item is cast
                    // to AuftragsFilterItem, and the first match is selected; with no match the
                    // current selection stays.
                    if (settings == null)
                        return;
                        
                    foreach(AuftragsFilterItem item in this.editRepos.Items)
                    {
                        if (IsEqual(item, settings))
                        {
                            this.SetDefaultItem(item);
                            break;
                        }
                        
                    }

                    // The base part is restored only when the array has a fourth element.
                    if (settings.Length > 3)
                        base.Settings = settings[3];
		        }
        }

        /// <summary>
        /// A positive stored ID is matched by type and ID, so a saved project 7 with type 2 selects
        /// the Projekt item with ID 7. Otherwise an Int32 in the first slot is compared with
        /// item.Value, and a string is compared with item.Wert.ToString(). The array needs at least
        /// three elements, or indexing it throws.
        /// </summary>
        private bool IsEqual(AuftragsFilterItem item, object[] itemDaten)
        {
            //für neue ProjektFilter
            if (itemDaten[1] is int && (int)itemDaten[1] > 0)
            {
                if ((int)item.Typ == (int)itemDaten[2] && item.ID == (int)itemDaten[1])
                    return true;
            }
            else
            {
                //ansonsten der bisherige Wert (1,2,3,...).
                if (itemDaten[0] is Int32)
                {
                    if ((Int32)item.Value == (Int32)itemDaten[0])
                        return true;
                }
                else
                {
                    //str Value --> bei AuftragsFilter
                    var idStr = itemDaten[0] as string;
                    if (idStr != null)
                    {
                        if (item.Wert?.ToString() == idStr)
                            return true;
                    }
                }
            }
            return false;
        }

        #endregion

        
    }
}
