// Stands in for the domain of the KoStat web service (KostatNsWeb.Domain): the records that are sent to it as JSON.
using System;
using System.Collections.Generic;

namespace KostatNsWeb.Domain
{
    public enum Art_Kataster
    {
        Automatisierte_Liegenschaftskarte,
        Automatisiertes_Liegenschaftsbuch,
        Automatisierte_Flurkarte,
        Urkataster
    }

    public class Zeitabrechnung
    {
        public float Ingenieur { get; set; }
        public float Messgehilfe { get; set; }
        public float Techniker { get; set; }
        public float ÖbVI { get; set; }
    }

    public class Gebäudewert
    {
    }

    public class Gebäude2012
    {
    }

    public abstract class BaseLeistung
    {
        public int Id { get; set; }
        public float Fodis { get; set; }
        public float Übernahmeerfassung { get; set; }
        public Zeitabrechnung Zeitaufwand_außen { get; set; }
        public Zeitabrechnung Zeitaufwand_innen { get; set; }
    }

    public class Zerlegung : BaseLeistung
    {
        public int Differenz_aus_alten_und_neuen_Flurstücken { get; set; }
        public Art_Kataster Katasteramtsnachweis_liegt_vor_in { get; set; }
    }

    public class Sonderung : BaseLeistung
    {
        public int Differenz_aus_alten_und_neuen_Flurstücken { get; set; }
    }

    public class LanggestreckteAnlage : BaseLeistung
    {
        public int Differenz_aus_alten_und_neuen_Flurstücken { get; set; }
        public Art_Kataster Katasteramtsnachweis_liegt_vor_in { get; set; }
    }

    public class Lageplan : BaseLeistung
    {
        public List<Gebäudewert> Gebäudewerte { get; set; }
    }

    public class Grenzfeststellung : BaseLeistung
    {
        public Art_Kataster Katasteramtsnachweis_liegt_vor_in { get; set; }
        public int Grenzpunkte_abgerechnet { get; set; }
    }

    public class Grenzauskunft : BaseLeistung
    {
        public Zeitabrechnung Zusätzlich_nicht_abgerechneter_Zeitaufwand_außen { get; set; }
        public Zeitabrechnung Zusätzlich_nicht_abgerechneter_Zeitaufwand_innen { get; set; }
    }

    public class Gebäudevermessung : BaseLeistung
    {
        public List<Gebäude2012> GebäudeSet { get; set; }
    }

    /// <summary>
    /// One estimate as the web service takes it: its keys and the survey record of one line item.
    /// </summary>
    public class Ansatz
    {
        public int AnsatzId { get; set; }
        public int AnsatzNr { get; set; }
        public string Auftrag { get; set; }
        public string Login { get; set; }
        public bool Disabled { get; set; }
        public Guid Ident { get; set; }
        public Zerlegung Zerlegung { get; set; }
        public Gebäudevermessung Gebäudevermessung { get; set; }
        public Grenzauskunft Grenzauskunft { get; set; }
        public Grenzfeststellung Grenzfeststellung { get; set; }
        public Lageplan Lageplan { get; set; }
        public LanggestreckteAnlage LanggestreckteAnlage { get; set; }
        public Sonderung Sonderung { get; set; }
    }
}
