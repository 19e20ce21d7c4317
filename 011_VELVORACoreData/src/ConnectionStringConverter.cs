/*
 * Turns an OLE DB connection string into one without the Provider and datatypecompatibility
 * entries. The application name is set under both App and Application Name. Three OLE DB option
 * names are renamed, with their values reduced to yes or no, and settings with empty values are
 * removed at the end. The InternalsVisibleTo attribute applies to the whole assembly, not only
 * this class.
 */
using System;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

[assembly: InternalsVisibleToAttribute("VELVORA.Core.Data.Test")]

namespace VELVORA.Core.Data
{
    public class ConnectionStringConverter
    {
        private readonly string oleDBConnectionString;
        private readonly string appName;

        public ConnectionStringConverter(string oleDBConnectionString, string appName)
        {
            this.oleDBConnectionString = oleDBConnectionString;
            this.appName = appName;
        }

        public string ToEfConnectionString()
        {
            var builder = new OleDbConnectionStringBuilder(oleDBConnectionString);
            builder["Provider"] = null;
            builder["datatypecompatibility"] = null;
            builder["App"] = appName;
            builder["Application Name"] = appName;
            // E.g. "Use Encryption for Data=True" becomes "Encrypt=yes"; any value other than
            // "true", ignoring case, becomes "no".
            Korrigiere(builder, "use encryption for data", "Encrypt");
            Korrigiere(builder, "trust server certificate", "TrustServerCertificate");
            Korrigiere(builder, "mars connection", "MultipleActiveResultSets");

            RemoveEmptySettings(builder);
            return builder.ToString();
        }

        private void RemoveEmptySettings(OleDbConnectionStringBuilder builder)
        {
            // Keys are collected first and removed afterwards because removing entries while
            // enumerating Keys would invalidate the enumeration.
            var allKeys = new List<string>();
            foreach (string key in builder.Keys)
            {
                if (String.IsNullOrEmpty(builder[key].ToString()))
                {
                    allKeys.Add(key);
                }
            }
            foreach (var key in allKeys)
            {
                builder.Remove(key);
            }
        }

        private void Korrigiere(OleDbConnectionStringBuilder builder, string oldName, string newName)
        {
            if (builder.ContainsKey(oldName))
            {
                var oldValue = builder[oldName].ToString();
                builder.Remove(oldName);
                var boolValue = IsTrue(oldValue);
                var yesOrNo = GetYesOrNo(boolValue);
                builder.Add(newName, yesOrNo);
            }
        }

        private string GetYesOrNo(bool isTrue)
        {
            return isTrue ? "yes" : "no";
        }

        private bool IsTrue(string value)
        {
            return String.Equals(value, "true", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
