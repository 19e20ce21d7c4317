/*
 * An ApplicationException subtype that carries only a message text.
 */
using System;

namespace VELVORA.GEObüro.Data
{
   public class WartungEndeException : ApplicationException
   {
      public WartungEndeException(string message)
         : base(message)
      {
      }
   }
}
