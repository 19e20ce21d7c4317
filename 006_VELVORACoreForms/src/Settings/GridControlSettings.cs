/*
 * Serializable container for one named settings entry holding an Id, a typed payload, optional
 * extra data and an auto-save flag; ToString returns Name, so lookup editors display it.
 */
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Settings
{
     [Serializable]
     public class GridControlSettings<T>
     {
          public int Id { get; set; }

          public string Name { get; set; }

          public T Data { get; set; }

          [DefaultValue(null)]
          public string Extern { get; set; }

          public object Tag { get; set; }

          [DefaultValue(false)]
          public bool AutoSave { get; set; } = false;

          public override string ToString()
          {
               return Name;
          }
     }
}
