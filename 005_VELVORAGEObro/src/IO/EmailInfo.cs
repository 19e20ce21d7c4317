/*
 * Collects sender and recipient address lists and a subject, and formats them as text lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.IO
{
    public class EmailInfo
    {
    public List<string> Von { get; } = new List<string>();
    public List<string> An { get; } = new List<string>();
    public List<string> Cc { get; } = new List<string>();
    public List<string> Bcc { get; } = new List<string>();
    public string Subject { get; set; }

    public string GetInfo()
    {
      List<string> values = new List<string>();
      if(Von.Count > 0)
        values.Add("Von: " + string.Join(", ", Von));
      if(An.Count > 0) 
        values.Add("An: " + string.Join(", ", An));
      if (Cc.Count > 0)
        values.Add("Cc: " + string.Join(", ", Cc));
      if (Bcc.Count > 0)
        values.Add("Bcc: " + string.Join(", ", Bcc));
      if (!string.IsNullOrWhiteSpace(Subject))
        values.Add(Subject);

      return string.Join(Environment.NewLine, values);
    }
  }
}
