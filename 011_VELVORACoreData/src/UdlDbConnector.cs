/*
 * Opens OLE DB connections whose connection string comes from a UDL file, read on first use and
 * then cached. The file name is either given directly or produced by a delegate on first access to
 * UDLFile. A connection string passed to the constructor means the file is never read.
 * CreateConnection returns a connection that is already open, and the caller owns it.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace VELVORA.Core.Data
{
    public class UdlDbConnector : DbConnectorBase
    {
        private string uDLFile;
        public override string UDLFile
        {
            get
            {
                // The delegate's result is cached; if it returns null, it is asked again on the
                // next access.
                if (this.uDLFile == null && udlFileName != null)
                {
                    this.uDLFile = udlFileName();
                }
                return this.uDLFile;
            }
            set { this.uDLFile = value; }
        }

        public override void ResetPasswort()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Raised with the raw text read from the file, before the normalized string is stored.
        /// </summary>
        public event Action<string> ReadConnectionString;

        public string ConnectionString { get { return GetConnectionString(); } }

        private string connectionString;
        private readonly Func<string> udlFileName;

        private string GetConnectionString()
        {
            if (this.connectionString == null)
                ReadConnectionStringFrom(UDLFile);
            return connectionString;
        }

        private void ReadConnectionStringFrom(string udlFile)
        {
            var connectionText = Read(udlFile);
            // The builder is created before the event is raised, so text it cannot parse throws
            // before any subscriber sees it.
            var oleDbConnectionStringBuilder = new OleDbConnectionStringBuilder(connectionText);

            if (this.ReadConnectionString != null)
                this.ReadConnectionString(connectionText);

            this.connectionString = oleDbConnectionStringBuilder.ConnectionString;
        }

        private string Read(string udlFile)
        {
            string connectionText = null;
            using (StreamReader sr = new StreamReader(udlFile))
            {
                // The first two lines of the file are skipped, and everything after them is taken
                // as the connection text.
                sr.ReadLine();
                sr.ReadLine();
                connectionText = sr.ReadToEnd();
            }
            return connectionText;
        }

        public override void ReplaceForeignKeyValue(string tableName, int oldId, int newId)
        {
            throw new NotImplementedException();
        }

        public UdlDbConnector(string udlFileName, string connectionString = null)
        {
            this.connectionString = connectionString;
            this.UDLFile = udlFileName;
        }

        public UdlDbConnector(Func<string> getUdlFileName)
        {
            this.udlFileName = getUdlFileName;
        }

        ~UdlDbConnector()
        {
            this.Dispose(disposing: false);
        }

        public override OleDbConnection CreateConnection()
        {
            OleDbConnection ole = new OleDbConnection(this.ConnectionString);
            // A newly constructed connection starts closed, so Open runs on every call.
            if (ole.State != ConnectionState.Open)
            {
                ole.Open();
            }

            return ole;
        }
    }
}
