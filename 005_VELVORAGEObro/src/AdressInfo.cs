/*
 * Wraps one address row with its ID and parent-address reference; a database null parent becomes
 * -1, so -1 means the address has no parent.
 */
using System;
using System.Data;

namespace VELVORA.GEObüro
{
    public class AdressInfo
    {
        public int ID { get; private set; }
        public int Übergeordnet { get; private set; }
        public DataRow Row { get; private set; }

        public AdressInfo(DataRow r)
        {
            ID = (int)r["ID"];
            Row = r;

            object parent = r["#Adresse#übergeordnet"];
            if (parent is DBNull)
            {
                Übergeordnet = -1;
            }
            else
            {
                Übergeordnet = (int)parent;
            }
        }
    }
}
