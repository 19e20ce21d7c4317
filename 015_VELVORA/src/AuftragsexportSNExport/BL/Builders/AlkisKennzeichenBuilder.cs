/*
 * Builds cadastral parcel identifier strings from a parcel-area record by joining a district key,
 * a Flur, a parcel numerator, a parcel denominator and two trailing underscores. GetKennzeichen
 * works out the district key and Flur once, splits the Flurstück text into parcel tokens, and
 * formats each token behind that shared prefix. Missing parts are filled with underscores instead
 * of zeros, so null or empty parcel text still yields one identifier. The country prefix used for
 * short district keys comes from the injected Parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Config;

namespace VELVORA.AuftragsexportSNExport.BL.Builders;

public class AlkisKennzeichenBuilder
{
    private const char DefaultChar = '_';
    private readonly Parameter parameter;

    public AlkisKennzeichenBuilder(Parameter parameter)
    {
        this.parameter = parameter;
    }

    public IEnumerable<string> GetKennzeichen(IAuftragGemarkung auftragGemarkung)
    {
        var gemarkungsschlüssel = GetGemarkungsschlüssel(auftragGemarkung);
        var flur = FormatFlur(auftragGemarkung.Flur);
        var flurstücke = GetFlurstücke(auftragGemarkung);

        var kennzeichen = new List<string>();
        foreach (var flurstück in flurstücke)
        {
            var formatiertFlurstück = FormatFlurstück(gemarkungsschlüssel, flur, flurstück);
            kennzeichen.Add(formatiertFlurstück);
        }

        // Duplicate tokens collapse here, so the parcel text "12/3, 12/3" yields a single
        // identifier.
        return kennzeichen.Distinct();
    }

    private IEnumerable<string> GetFlurstücke(IAuftragGemarkung auftragGemarkung)
    {
        var flurstücke = SplitBySonderzeichenOrNull(auftragGemarkung.Flurstück);
        // A null or empty split result becomes one empty token, so every record produces at least
        // one identifier with underscore-filled numerator and denominator.
        flurstücke = KorrigiereFlurstückeIfEmpty(flurstücke);
        return flurstücke;
    }

    private IEnumerable<string> KorrigiereFlurstückeIfEmpty(IEnumerable<string> flurstücke)
    {
        if (flurstücke == null || flurstücke.Count() == 0)
            flurstücke = new[] { string.Empty };
        return flurstücke;
    }

    public IEnumerable<string> SplitBySonderzeichenOrNull(string text)
    {
        if (text == null)
            return null;
        // Splits on every character other than ASCII letters, digits and '/', then drops blank
        // pieces, so "12/3, 14" gives "12/3" and "14".
        return Regex.Split(text, @"[^0-9A-Za-z/]")
            .Where(f => !string.IsNullOrWhiteSpace(f));
    }

    private string FormatFlurstück(string gemarkungsschlüssel, string flur, string flurstück)
    {
        // The token "12/3" gives numerator "12" and denominator "3", and "12" gives an empty
        // denominator. Because empty entries are removed, "/3" gives numerator "3" and an empty
        // denominator, and any part after a second slash is ignored.
        SplitFlurstück(flurstück, out var zähler, out var nenner);

        var formatierterZähler = KorrigiereFlurstückszähler(zähler);
        var formatierterNenner = KorrigiereFlurstücksnenner(nenner);

        // With district key "141234", Flur "005" and token "12/3", the result is
        // "141234005000120003__".
        return $"{gemarkungsschlüssel}{flur}{formatierterZähler}{formatierterNenner}{DefaultChar}{DefaultChar}";
    }

    private string KorrigiereFlurstücksnenner(string nenner)
    {
        // An empty denominator is written as "____", not as "0000".
        if (nenner.Length <= 0)
            return GetDefaultFlurstücksnenner();
        return KorrigiereNennerMitFührendenNullen(nenner);
    }

    private string KorrigiereNennerMitFührendenNullen(string nenner)
    {
        // PadLeft only lengthens, so a denominator longer than four characters is kept whole.
        return nenner.PadLeft(4, '0');
    }

    private string GetDefaultFlurstücksnenner()
    {
        return new string(DefaultChar, 4);
    }

    private void SplitFlurstück(string flurstück, out string zähler, out string nenner)
    {
        var split = SplitFlurstückByTrenner(flurstück);
        zähler = GetZähler(split);
        nenner = GetNenner(split);
    }

    private string GetNenner(string[] split)
    {
        if (split == null || split.Length <= 1)
            return string.Empty;
        return split[1].Trim();
    }

    private string GetZähler(string[] split)
    {
        if (split == null || split.Length == 0)
            return string.Empty;
        return split[0].Trim();
    }

    private string[] SplitFlurstückByTrenner(string flurstück)
    {
        // A null token yields null here, which GetZähler and GetNenner both treat as empty.
        return flurstück?.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
    }

    private string KorrigiereFlurstückszähler(string zähler)
    {
        if (zähler.Length <= 0)
            return GetDefaultZähler();
        return KorrigiereZählerMitFührendenNullen(zähler);
    }

    private string KorrigiereZählerMitFührendenNullen(string zähler)
    {
        // PadLeft only lengthens, so "12" becomes "00012" and a six-character numerator stays
        // unchanged.
        return zähler.PadLeft(5, '0');
    }

    private string GetDefaultZähler()
    {
        const int flurstücksZählerLength = 5;

        return new string(DefaultChar, flurstücksZählerLength);
    }

    private string FormatFlur(string flur)
    {
        // A null Flur becomes "___", and " 5 " is trimmed and padded to "005". Longer values are
        // not cut.
        return flur?.Trim().PadLeft(3, '0') ?? "___";
    }

    private string GetGemarkungsschlüssel(IAuftragGemarkung auftragGemarkung)
    {
        // A missing district key becomes six underscores, keeping the width of a full key.
        if (auftragGemarkung.Gemarkungsschlüssel == null)
            return GetDefaultGemarkungsschlüssel();

        var gemarkungsschlüssel = AddFührendeNullenToSchlüssel(auftragGemarkung.Gemarkungsschlüssel);
        // The length test uses the key as stored, before padding. With prefix "14", the key "1234"
        // is padded to "001234" and then becomes "141234". The five-character key "12345" is only
        // padded, to "012345".
        if (IsGemarkungsschlüsselOhneLänderkennung(auftragGemarkung.Gemarkungsschlüssel))
            gemarkungsschlüssel = AddLänderPräfixToSchlüssel(gemarkungsschlüssel);
        return gemarkungsschlüssel;
    }

    private string GetDefaultGemarkungsschlüssel()
    {
        const int gemarkungsschlüsselLänge = 6;

        return new string(DefaultChar, gemarkungsschlüsselLänge);
    }

    private string AddLänderPräfixToSchlüssel(string gemarkungsschlüssel6Stellig)
    {
        // The configured prefix replaces as many leading characters of the padded key as it has.
        // It must not be longer than the padded key, or Substring throws.
        var schlüsselOhnePräfix = gemarkungsschlüssel6Stellig.Substring(parameter.GemarkungsschlüsselPräfix.Length);
        return parameter.GemarkungsschlüsselPräfix + schlüsselOhnePräfix;
    }

    private string AddFührendeNullenToSchlüssel(string gemarkungsschlüssel)
    {
        const int länderKennungslänge = 2;
        const int schlüsselLänge = 4;
        const int maxSchlüssellänge = länderKennungslänge + schlüsselLänge;
        return gemarkungsschlüssel.PadLeft(maxSchlüssellänge, '0');
    }

    private bool IsGemarkungsschlüsselOhneLänderkennung(string schlüssel)
    {
        return schlüssel.Length < 5;
    }
}
