/*
 * Groups the three D3 settings objects (connection, order mapping, address mapping) as properties,
 * with localized category, description and display-name attributes and expandable type converters
 * for editing in a property grid. Each getter creates an empty instance on first read, so callers
 * never receive null. Assigning null through a setter only lasts until the next read, which
 * replaces it with a new empty object.
 */
using System.ComponentModel;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Dokumente
{
    public class D3Konfiguration
    {
        private D3AdressMapping d3AdressMapping;
        private D3AuftragsMapping d3AuftragsMapping;
        private D3ConnectionInfo d3Connection;

        [ml_Category(479, "Dokumente")]
        [ml_Description(4567, "Konfiguration Verbindung zum codia D3 WebService")]
        [ml_DisplayName(4568, "D3-Verbindungseinstellungen")]
        [TypeConverter(typeof(Parameter.GEObüroEinstellungen.GenericExpandableObjectConverter<D3ConnectionInfo>))]
        public D3ConnectionInfo D3Connection
        {
            get
            {
                if (d3Connection == null)
                {
                    d3Connection = new D3ConnectionInfo();
                }
                return d3Connection;
            }
            set
            {
                d3Connection = value;
            }
        }

        [ml_Category(479, "Dokumente")]
        [ml_Description(4569, "Konfiguration der Parameterübergabe")]
        [ml_DisplayName(4570, "D3-Auftragsmapping")]
        [TypeConverter(typeof(Parameter.GEObüroEinstellungen.GenericExpandableObjectConverter<D3AuftragsMapping>))]
        public D3AuftragsMapping D3AuftragsMapping
        {
            get
            {
                if (d3AuftragsMapping == null)
                {
                    d3AuftragsMapping = new D3AuftragsMapping();
                }
                return d3AuftragsMapping;
            }
            set
            {
                d3AuftragsMapping = value;
            }
        }

        [ml_Category(479, "Dokumente")]
        [ml_Description(4569, "Konfiguration der Parameterübergabe")]
        [ml_DisplayName(4571, "D3-Adressmapping")]
        [TypeConverter(typeof(Parameter.GEObüroEinstellungen.GenericExpandableObjectConverter<D3AuftragsMapping>))]
        public D3AdressMapping D3AdressMapping
        {
            get
            {
                if (d3AdressMapping == null)
                {
                    d3AdressMapping = new D3AdressMapping();
                }
                return d3AdressMapping;
            }
            set
            {
                d3AdressMapping = value;
            }
        }
    }
}
