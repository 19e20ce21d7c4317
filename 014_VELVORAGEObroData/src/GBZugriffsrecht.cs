/*
 * Holds one screen's access rights as seven rights objects: Aufrufen, Neu, Speichern, Löschen,
 * Ansicht, Drucken and Verschmelzen. The constructors fill them from a seven-entry array in that
 * fixed order. The Aufrufen setter keeps one rule: once calling the screen is disallowed, every
 * other right that is present is switched off. getRechteObjekt maps action names and their aliases
 * onto these properties. Clone gives each copy its own rights objects, so changes to a copy do not
 * reach the original.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Data
{
    [Serializable]
    public class GBZugriffsrecht : IGBZugriffsrecht, IZugriffsrecht, ICloneable
    {
        #region Properties

        /// <summary>
        /// Name and Caption are left out of XML serialization, so a deserialized instance carries
        /// only ClassName and the rights objects.
        /// </summary>
        [XmlIgnore]
        public string Caption { get; set; }

        [XmlIgnore]
        public string Name { get; set; }

        public string ClassName { get; set; }

        private RechteObjekt _aufrufen;
        public RechteObjekt Aufrufen
        {
            get { return _aufrufen; }
            // The cascade only turns rights off. Setting an allowed Aufrufen does not turn the
            // other rights back on, and a null value leaves them unchanged.
            set
            {
                _aufrufen = value;
                if (_aufrufen != null)
                {
                    // Ist der Aufruf der Maske nicht erlaubt, dann ist keine weitere Berechtigung möglich!
                    if (!_aufrufen.Erlaubt)
                    {
                        if (Neu != null) { Neu.Erlaubt = false; }
                        if (Speichern != null) { Speichern.Erlaubt = false; }
                        if (Löschen != null) { Löschen.Erlaubt = false; }
                        if (Ansicht != null) { Ansicht.Erlaubt = false; }
                        if (Drucken != null) { Drucken.Erlaubt = false; }
                        if (Verschmelzen != null) { Verschmelzen.Erlaubt = false; }
                    }
                }
            }
        }

        public RechteObjekt Neu { get; set; }

        public RechteObjekt Speichern { get; set; }

        public RechteObjekt Löschen { get; set; }

        public RechteObjekt Ansicht { get; set; }

        public RechteObjekt Drucken { get; set; }

        public RechteObjekt Verschmelzen { get; set; }

        /// <summary>
        /// Each explicit interface setter casts to RechteObjekt, so assigning any other
        /// IRechteObjekt implementation throws InvalidCastException.
        /// </summary>
        IRechteObjekt IZugriffsrecht.Ansicht
        {
            get => Ansicht;

            set => Ansicht = (RechteObjekt)value;
        }

        IRechteObjekt IZugriffsrecht.Aufrufen
        {
            get => Aufrufen;

            set => Aufrufen = (RechteObjekt)value;
        }

        IRechteObjekt IZugriffsrecht.Drucken
        {
            get => Drucken;

            set => Drucken = (RechteObjekt)value;
        }

        IRechteObjekt IZugriffsrecht.Löschen
        {
            get => Löschen;

            set => Löschen = (RechteObjekt)value;
        }

        IRechteObjekt IZugriffsrecht.Neu
        {
            get => Neu;

            set => Neu = (RechteObjekt)value;
        }

        IRechteObjekt IZugriffsrecht.Speichern
        {
            get => Speichern;

            set => Speichern = (RechteObjekt)value;
        }

        /// <summary>
        /// Verschmelzen is exposed through IGBZugriffsrecht rather than IZugriffsrecht.
        /// </summary>
        IRechteObjekt IGBZugriffsrecht.Verschmelzen
        {
            get => Verschmelzen;

            set => Verschmelzen = (RechteObjekt)value;
        }
        #endregion

        public GBZugriffsrecht()
        {
        }

        public GBZugriffsrecht(string name)
            : this(name, name == null ? new RechteObjektHelper().getRechteObjektArray(false, false, false, false, false, false, false) : null, (string)null)
        { }

        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, Zugriffsrechte recht)
            : this(name: name, basicFunctions: basicFunctions, classname: TypeDescriptor.GetConverter(recht).ConvertToString(recht))
        { }

        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, Zugriffsrechte recht, string caption)
            : this(name: name, basicFunctions: basicFunctions, className: TypeDescriptor.GetConverter(recht).ConvertToString(recht), caption: caption)
        { }

        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions)
            : this(name: name, basicFunctions: basicFunctions, classname: name)
        { }

        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, string classname)
            : this(name: name, basicFunctions: basicFunctions, className: classname, caption: name)
        { }

        /// <summary>
        /// basicFunctions must have at least seven entries, in the order Aufrufen, Neu, Speichern,
        /// Löschen, Ansicht, Drucken, Verschmelzen. A shorter array throws
        /// IndexOutOfRangeException. When the array is null, only Name and Caption are set and
        /// ClassName stays null. A null caption falls back to name.
        /// </summary>
        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, string className, string caption)
        {
            Name = name;
            Caption = caption ?? name;
            if (basicFunctions != null)
            {
                ClassName = className;

                // This assigns the backing field, so the Aufrufen setter's cascade does not run
                // while the object is being built.
                _aufrufen = basicFunctions[0];
                Neu = basicFunctions[1];
                Speichern = basicFunctions[2];
                Löschen = basicFunctions[3];
                Ansicht = basicFunctions[4];
                Drucken = basicFunctions[5];
                Verschmelzen = basicFunctions[6];
            }
        }

        /// <summary>
        /// Several UI action names share one right. For example, "Dokument erzeugen" returns
        /// Drucken and "Aktualisieren" returns Aufrufen. An unknown name returns null without
        /// touching z.
        /// </summary>
        public static IRechteObjekt getRechteObjekt(string name, GBZugriffsrecht z)
        {
            switch (name)
            {
                case "Aktualisieren":
                case "Aufrufen":
                    return z.Aufrufen;

                case "Neu":
                    return z.Neu;

                case "Speichern":
                    return z.Speichern;

                case "Löschen":
                    return z.Löschen;

                case "Ansicht":
                case "Dokumentvorschau":
                    return z.Ansicht;

                case "Drucken":
                case "Dokument erzeugen":
                    return z.Drucken;

                case "Verschmelzen":
                    return z.Verschmelzen;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Changes Erlaubt on the existing objects instead of replacing them, so the Aufrufen
        /// setter and its cascade are not involved. Null entries are skipped.
        /// </summary>
        public void SetAll(bool erlaubt)
        {
            if (Aufrufen != null) { Aufrufen.Erlaubt = erlaubt; }
            if (Neu != null) { Neu.Erlaubt = erlaubt; }
            if (Speichern != null) { Speichern.Erlaubt = erlaubt; }
            if (Löschen != null) { Löschen.Erlaubt = erlaubt; }
            if (Ansicht != null) { Ansicht.Erlaubt = erlaubt; }
            if (Drucken != null) { Drucken.Erlaubt = erlaubt; }
            if (Verschmelzen != null) { Verschmelzen.Erlaubt = erlaubt; }
        }

        public object Clone()
        {
            // MemberwiseClone copies only the references, so each rights object is then replaced
            // by its own clone.
            GBZugriffsrecht recht = (GBZugriffsrecht)MemberwiseClone();
            recht.Neu = (RechteObjekt)recht.Neu?.Clone();
            recht.Speichern = (RechteObjekt)recht.Speichern?.Clone();
            recht.Löschen = (RechteObjekt)recht.Löschen?.Clone();
            recht.Ansicht = (RechteObjekt)recht.Ansicht?.Clone();
            recht.Drucken = (RechteObjekt)recht.Drucken?.Clone();
            recht.Verschmelzen = (RechteObjekt)recht.Verschmelzen?.Clone();
            // Aufrufen is cloned last because its setter may switch the other rights off. By this
            // point those rights are already the copy's clones, so the original's objects stay
            // untouched.
            recht.Aufrufen = (RechteObjekt)recht.Aufrufen?.Clone();
            return recht;
        }
    }
}
