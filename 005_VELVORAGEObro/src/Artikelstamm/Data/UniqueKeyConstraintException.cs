/*
 * An exception for a unique-key violation that can carry the conflicting column values.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
  public class UniqueKeyConstraintException : Exception
  {
    public Dictionary<string, object> Values { get; protected set; }
    /// <summary>
    /// With this constructor Values stays null, so readers must handle a missing dictionary.
    /// </summary>
    public UniqueKeyConstraintException(string message) : base(message)
    {
    }
    public UniqueKeyConstraintException(string message, Dictionary<string, object> values) : base(message)
    {
      Values = values;
    }
  }
}
