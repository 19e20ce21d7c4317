/*
 * Loads a user group's permission configuration as XML text from GBRechtegruppe, turns it into a
 * Rechtekonfiguration, and can turn one back into XML. Create finds the group of the current user,
 * stores that group id in the static Rechtekonfiguration.RechteID and deserializes the group's
 * Konfig text. CreateRechtekonfiguration does the same for a given group id but leaves the static
 * id alone. Deserialization never returns the parsed object itself. It builds a new instance,
 * enables Auskunft on it, merges in the parsed access rights by ClassName and then assigns every
 * writable property from the parsed object.
 */
namespace VELVORA.GEObüro.Rechtegruppe.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using VELVORA.Core.Contracts;
    using VELVORA.Core.Contracts.Data;
    using VELVORA.Core.Data;
    using VELVORA.Core.Extensions;
    using VELVORA.Core.Xml;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Data;

    public class RechtekonfigurationsFactory
    {
        /// <summary>
        /// Runs all SQL in this class: a reader query for the current user's group and a scalar
        /// query for a group's Konfig.
        /// </summary>
        private readonly IDbConnector connector;

        /// <summary>
        /// Lazy, so the communicator is only resolved the first time serialization fails and has to
        /// report an error.
        /// </summary>
        private readonly Lazy<IUserCommunicator> userCommunicator;

        /// <summary>
        /// Invoked on every lookup rather than stored as a value, so the user id is read at the
        /// moment Create runs.
        /// </summary>
        private readonly Func<IGEObüroParameter> parameter;

        public RechtekonfigurationsFactory(Func<IGEObüroParameter> parameter, IDbConnector connector, Lazy<IUserCommunicator> userCommunicator)
        {
            this.parameter = parameter;
            this.connector = connector;
            this.userCommunicator = userCommunicator;
        }

        /// <summary>
        /// Throws if the current user has no group row. Returns null if the group's Konfig column
        /// holds no string, but RechteID is set before that check either way.
        /// </summary>
        public Rechtekonfiguration Create()
        {
            var (rechtegruppeId, rechtekonfig) = this.GetRechtegruppeIdAndKonfigForCurrentUser();

            this.SetRechteId(rechtegruppeId);

            return this.CreateDeserializedRechtekonfiguration(rechtekonfig);
        }

        private void SetRechteId(int rechteId)
        {
            // RechteID is static, so each call to Create overwrites the value seen by every
            // Rechtekonfiguration in the process.
            Rechtekonfiguration.RechteID = rechteId;
        }

        private (int rechtegruppeId, string rechtekonfig) GetRechtegruppeIdAndKonfigForCurrentUser()
        {
            int userId = this.GetCurrentUserId();
            string sqlString = this.GetSqlRechtegruppeIdAndKonfigForUser(userId);
            var (rechtegruppeId, rechtekonfig) = this.GetRechtegruppeIdAndKonfig(sqlString);

            return (rechtegruppeId, rechtekonfig);
        }

        private (int RechtegruppeId, string Konfig) GetRechtegruppeIdAndKonfig(string sql)
        {
            using OleDbCommand cmd = this.connector.CreateCommand(sql);
            using OleDbDataReader reader = cmd.ExecuteReader();

            // Only the first row is read; the join yields at most one group per user only if
            // GBBenutzer.ID is unique.
            if (!reader.Read())
            {
                throw new ApplicationException("Zugriffsrechte nicht gefunden");
            }

            var rechtegruppeId = reader.GetInt32(0);
            // The "as string" cast turns a DBNull or non-string Konfig into null, which
            // CreateDeserializedRechtekonfiguration then returns as null.
            var rechtekonfig = reader.GetValue(1) as string;

            return (rechtegruppeId, rechtekonfig);
        }

        private string GetSqlRechtegruppeIdAndKonfigForUser(int userId)
        {
            // The user id is an int, so the interpolated text is always a plain number.
            return $@"
/* Rechtekonfiguration Create() */

select GBRechtegruppe.ID, Konfig
from GBRechtegruppe
join GBBenutzer on GBBenutzer.#Rechtegruppe=GBRechtegruppe.ID
where GBBenutzer.ID={userId}
";
        }

        private int GetCurrentUserId()
        {
            return this.parameter().UserID;
        }

        public string CreateRechtekonfigString(Rechtekonfiguration rech)
        {
            return this.SerializeRechtekonfiguration(rech);
        }

        private string SerializeRechtekonfiguration(Rechtekonfiguration rechtekonfiguration)
        {
            try
            {
                // Any failure inside the serializer is caught below and does not reach the caller.
                return Serializer.ToXml(rechtekonfiguration, false, Encoding.Default, Encoding.UTF8, true);
            }
            catch (Exception e)
            {
                // After reporting the error, the method falls through and the caller receives null
                // instead of XML.
                this.userCommunicator.Value.Error("Rechtekonfiguration laden", e);
            }

            return null;
        }

        public Rechtekonfiguration CreateRechtekonfiguration(int rechtegruppeId)
        {
            var konfig = this.GetKonfigFromDb(rechtegruppeId);

            return this.CreateDeserializedRechtekonfiguration(konfig);
        }

        private string GetKonfigFromDb(int rechtegruppeId)
        {
            string sqlString = $@"
SELECT Konfig
FROM GBRechtegruppe
WHERE ID = {rechtegruppeId}
";
            return this.connector.ExecuteScalar<string>(sqlString);
        }

        public Rechtekonfiguration CreateNewRechtekonfiguration()
        {
            return new Rechtekonfiguration();
        }

        /// <summary>
        /// Null input gives null output. Any other text must parse as a Rechtekonfiguration, or the
        /// XmlSerializer's exception goes to the caller.
        /// </summary>
        public Rechtekonfiguration CreateDeserializedRechtekonfiguration(string xmlKonfig)
        {
            if (xmlKonfig == null)
            {
                return null;
            }

            // Replaces the text everywhere in the raw XML, in element names and values alike,
            // before parsing. For example, a tag containing "Erlöse" is read as if it contained
            // "Umsätze".
            xmlKonfig = xmlKonfig.Replace("Erlöse", "Umsätze");

            var rechtekonfigurationAlt = this.DeserializeKonfig(xmlKonfig);
            var rechtekonfigurationNeu = this.GetUpdatedRechtekonfigurationBy(rechtekonfigurationAlt);

            return rechtekonfigurationNeu;
        }

        private Rechtekonfiguration DeserializeKonfig(string xmlString)
        {
            using XmlTextReader reader = new XmlTextReader(xmlString, XmlNodeType.Document, null);
            // With no resolver, external entities or DTDs referenced by the stored text are not
            // fetched while parsing.
            reader.XmlResolver = null;
            var xmlSerializer = Serializer.CreateXmlSerializer<Rechtekonfiguration>();

            return (Rechtekonfiguration)xmlSerializer.Deserialize(reader);
        }

        private Rechtekonfiguration GetUpdatedRechtekonfigurationBy(Rechtekonfiguration rechtekonfigurationAlt)
        {
            // The result starts from a fresh instance, so access-right entries missing from the
            // stored XML keep the defaults of a new Rechtekonfiguration.
            var rechtekonfiguration = this.GetRechtekonfigurationForUpdate();
            var zugriffsrechteDict = this.GetZugriffsrechteFrom(rechtekonfigurationAlt);
            this.UpdateRechtekonfigurationZugriffsrechte(rechtekonfiguration, zugriffsrechteDict);
            // Runs after the access-right merge, so any writable property, including one the merge
            // touched, ends up holding the parsed object's value.
            this.UpdateRechtekonfigurationZusatzrechteUndDokumente(rechtekonfiguration, rechtekonfigurationAlt);
            return rechtekonfiguration;
        }

        private Rechtekonfiguration GetRechtekonfigurationForUpdate()
        {
            Rechtekonfiguration rechteNeu = this.CreateNewRechtekonfiguration();

            this.SetAuskunftEnabled(rechteNeu);

            return rechteNeu;
        }

        private void SetAuskunftEnabled(Rechtekonfiguration rechteKonfiguration)
        {
            rechteKonfiguration.EnableAuskunft();
        }

        private void UpdateRechtekonfigurationZugriffsrechte(
            Rechtekonfiguration rechtekonfiguration,
            Dictionary<string, GBZugriffsrecht> zugriffsrechteDict)
        {
            foreach (var zugriffsrechtNeu in rechtekonfiguration.Zugriffsrechte)
            {
                string zugriffsrechtName = zugriffsrechtNeu.ClassName;
                // Target entries whose ClassName is null, or has no match in the parsed data, keep
                // their defaults.
                if (zugriffsrechtName != null && zugriffsrechteDict.TryGetValue(zugriffsrechtName, out var zugriffsrechtAlt))
                {
                    this.UpdateZugriffsrecht(zugriffsrechtNeu, zugriffsrechtAlt);
                }
            }
        }

        private void UpdateZugriffsrecht(GBZugriffsrecht zugriffsrechtTarget, GBZugriffsrecht zugriffsrechtSource)
        {
            // A flag is taken over only if it is set on both sides. For example, a target Drucken
            // of true becomes false when the source has false, but stays true when the source's
            // Drucken is null.
            if (zugriffsrechtTarget.Aufrufen != null && zugriffsrechtSource.Aufrufen != null)
            {
                zugriffsrechtTarget.Aufrufen = zugriffsrechtSource.Aufrufen;
            }

            if (zugriffsrechtTarget.Drucken != null && zugriffsrechtSource.Drucken != null)
            {
                zugriffsrechtTarget.Drucken = zugriffsrechtSource.Drucken;
            }

            if (zugriffsrechtTarget.Löschen != null && zugriffsrechtSource.Löschen != null)
            {
                zugriffsrechtTarget.Löschen = zugriffsrechtSource.Löschen;
            }

            if (zugriffsrechtTarget.Neu != null && zugriffsrechtSource.Neu != null)
            {
                zugriffsrechtTarget.Neu = zugriffsrechtSource.Neu;
            }

            if (zugriffsrechtTarget.Speichern != null && zugriffsrechtSource.Speichern != null)
            {
                zugriffsrechtTarget.Speichern = zugriffsrechtSource.Speichern;
            }

            if (zugriffsrechtTarget.Verschmelzen != null && zugriffsrechtSource.Verschmelzen != null)
            {
                zugriffsrechtTarget.Verschmelzen = zugriffsrechtSource.Verschmelzen;
            }

            if (zugriffsrechtTarget.Ansicht != null && zugriffsrechtSource.Ansicht != null)
            {
                zugriffsrechtTarget.Ansicht = zugriffsrechtSource.Ansicht;
            }
        }

        private void UpdateRechtekonfigurationZusatzrechteUndDokumente(
            Rechtekonfiguration rechtekonfigurationTarget,
            Rechtekonfiguration rechtekonfigurationSource)
        {
            // Only public properties with a setter on the target's runtime type are included.
            // Properties without a setter keep the fresh instance's values.
            var propertyInfos = rechtekonfigurationTarget
                .GetType()
                .GetProperties()
                .Where(o => o.CanWrite);

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                object sourceValue = propertyInfo.GetValue(rechtekonfigurationSource, null);

                // Assigns the source value directly, so reference-type properties end up shared
                // between the parsed object and the result.
                propertyInfo.SetValue(rechtekonfigurationTarget, sourceValue, null);
            }
        }

        private Dictionary<string, GBZugriffsrecht> GetZugriffsrechteFrom(Rechtekonfiguration rechtegruppe)
        {
            // Entries with a null or empty ClassName are dropped. Two entries with the same
            // ClassName make ToDictionary throw an ArgumentException.
            return rechtegruppe.Zugriffsrechte
                .Where(zugriffsrecht => !string.IsNullOrEmpty(zugriffsrecht.ClassName))
                .ToDictionary(zugriffsrecht => zugriffsrecht.ClassName, zugriffsrecht => zugriffsrecht);
        }
    }
}
