/*
 * Defines the AutoMapper mappings from local billing objects to the web domain types. Shared
 * fields are set up once on the base-type map and pulled into each derived map with IncludeBase.
 * Four small converters split a time-expense object into separate outside and inside hour
 * breakdowns and two single figures. Every converter reads one Zeitaufwand member of the source,
 * Stunden on most maps or StundenAbgerechnet on the Grenzauskunft map.
 */
using AutoMapper;
using KoStat.Data;
using KoStatNs.Abrechnungsarten;
using BaseLeistung = KostatNsWeb.Domain.BaseLeistung;
using Zeitabrechnung = KostatNsWeb.Domain.Zeitabrechnung;

namespace VELVORA.GEObüro.Abrechnungsmodule.KoStat
{
    public class KoStatNsProfile : Profile
    {
        public KoStatNsProfile()
        {
            CreateMap<Gebäudedaten, global::KostatNsWeb.Domain.Gebäudewert>();
            CreateMap<Gebäudedaten2, global::KostatNsWeb.Domain.Gebäude2012>();

            // Every conversion in this map reads the same Stunden object; each converter picks out
            // a different part of it.
            CreateMap<AbrechungsartBase, global::KostatNsWeb.Domain.BaseLeistung>()
                .ForMember(d => d.Fodis, opt =>
                {
                    opt.ConvertUsing(new FodisConverter(), s => s.Stunden);
                })
                .ForMember(d => d.Übernahmeerfassung, opt =>
                {
                    opt.ConvertUsing(new ÜbernahmeerfassungConverter(), s => s.Stunden);
                })
                .ForMember(z => z.Id, opt =>
                {
                    // The target Id is never copied from the source, so mapping leaves it at its
                    // default.
                    opt.Ignore();
                })
                .ForMember(d => d.Zeitaufwand_außen, opt =>
                {
                    opt.ConvertUsing(new ZeitaufwandAußenConverter(), s => s.Stunden);
                })
                .ForMember(d => d.Zeitaufwand_innen, opt =>
                {
                    opt.ConvertUsing(new ZeitaufwandInnenConverter(), s => s.Stunden);
                });
            CreateMap<Zerlegung, global::KostatNsWeb.Domain.Zerlegung>()
                .ForMember(z => z.Differenz_aus_alten_und_neuen_Flurstücken, opt =>
                {
                    // The "new parcels formed" count is mapped onto the target's difference field;
                    // the same pairing is repeated for Sonderung and Langgestreckte_Anlage.
                    opt.MapFrom(s => s.neu_gebildete_Flurstücke);
                })
                .ForMember(d => d.Katasteramtsnachweis_liegt_vor_in, opt =>
                {
                    opt.ConvertUsing(new Art_KatasterConverter(), s => s.Katasternachweis_liegt_vor_in);
                }).IncludeBase<AbrechungsartBase, BaseLeistung>();
            CreateMap<Sonderung, global::KostatNsWeb.Domain.Sonderung>()
                .ForMember(z => z.Differenz_aus_alten_und_neuen_Flurstücken, opt =>
                {
                    opt.MapFrom(s => s.neu_gebildete_Flurstücke);
                }).IncludeBase<AbrechungsartBase, BaseLeistung>();
            CreateMap<Langgestreckte_Anlage, global::KostatNsWeb.Domain.LanggestreckteAnlage>()
                .ForMember(z => z.Differenz_aus_alten_und_neuen_Flurstücken, opt =>
                {
                    opt.MapFrom(s => s.neu_gebildete_Flurstücke);
                })
                .ForMember(d => d.Katasteramtsnachweis_liegt_vor_in, opt =>
                {
                    opt.ConvertUsing(new Art_KatasterConverter(), s => s.Katasternachweis_liegt_vor_in);
                }).IncludeBase<AbrechungsartBase, BaseLeistung>();
            CreateMap<Lageplan, global::KostatNsWeb.Domain.Lageplan>()
                .ForMember(z => z.Gebäudewerte, opt =>
                {
                    // The building list is mapped member by member using the Gebäudedaten map
                    // defined at the top.
                    opt.MapFrom(s => s.Gebäudeliste);
                }).IncludeBase<AbrechungsartBase, BaseLeistung>();
            CreateMap<Grenzfeststellung, global::KostatNsWeb.Domain.Grenzfeststellung>()
                .ForMember(d => d.Katasteramtsnachweis_liegt_vor_in, opt =>
                {
                    opt.ConvertUsing(new Art_KatasterConverter(), s => s.Katasternachweis_liegt_vor_in);
                })
                .ForMember(d => d.Grenzpunkte_abgerechnet, opt =>
                {
                    opt.MapFrom(s => s.Grenzpunkte);
                }).IncludeBase<AbrechungsartBase, BaseLeistung>();
            // For Grenzauskunft, the "not billed" time fields are filled from StundenAbgerechnet,
            // while the inherited time fields still come from Stunden.
            CreateMap<Grenzauskunft, global::KostatNsWeb.Domain.Grenzauskunft>()
                .ForMember(d => d.Zusätzlich_nicht_abgerechneter_Zeitaufwand_außen, opt =>
                {
                    opt.ConvertUsing(new ZeitaufwandAußenConverter(), s => s.StundenAbgerechnet);
                })
                .ForMember(d => d.Zusätzlich_nicht_abgerechneter_Zeitaufwand_innen, opt =>
                {
                    opt.ConvertUsing(new ZeitaufwandInnenConverter(), s => s.StundenAbgerechnet);
                })
                .IncludeBase<AbrechungsartBase, BaseLeistung>();
            CreateMap<Gebäudevermessung, global::KostatNsWeb.Domain.Gebäudevermessung>()
                .ForMember(z => z.GebäudeSet, opt =>
                {
                    opt.MapFrom(s => s.Gebäudeliste);
                })
                .IncludeBase<AbrechungsartBase, BaseLeistung>();
        }
    }

    /// <summary>
    /// Copies the four "_aussen" hour values of a Zeitaufwand into a Zeitabrechnung.
    /// </summary>
    public class ZeitaufwandAußenConverter : IValueConverter<Zeitaufwand, Zeitabrechnung>
    {
        public Zeitabrechnung Convert(Zeitaufwand sourceMember, ResolutionContext context)
        {
            return new Zeitabrechnung
            {
                Ingenieur = sourceMember.Ingenieur_aussen,
                Messgehilfe = sourceMember.Messgehilfe_aussen,
                Techniker = sourceMember.Techniker_aussen,
                ÖbVI = sourceMember.ÖbVI_aussen,
            };
        }
    }

    /// <summary>
    /// Copies the four "_innen" counterparts into a Zeitabrechnung in the same way.
    /// </summary>
    public class ZeitaufwandInnenConverter : IValueConverter<Zeitaufwand, Zeitabrechnung>
    {
        public Zeitabrechnung Convert(Zeitaufwand sourceMember, ResolutionContext context)
        {
            return new Zeitabrechnung
            {
                Ingenieur = sourceMember.Ingenieur_innen,
                Messgehilfe = sourceMember.Messgehilfe_innen,
                Techniker = sourceMember.Techniker_innen,
                ÖbVI = sourceMember.ÖbVI_innen,
            };
        }
    }

    /// <summary>
    /// Extracts one float from the Zeitaufwand so a single scalar member can be filled through
    /// ConvertUsing.
    /// </summary>
    public class FodisConverter : IValueConverter<Zeitaufwand, float>
    {
        public float Convert(Zeitaufwand sourceMember, ResolutionContext context)
        {
            return sourceMember.Fodis;
        }
    }

    public class ÜbernahmeerfassungConverter : IValueConverter<Zeitaufwand, float>
    {
        public float Convert(Zeitaufwand sourceMember, ResolutionContext context)
        {
            return sourceMember.Übernahmeerfassung;
        }
    }
}
