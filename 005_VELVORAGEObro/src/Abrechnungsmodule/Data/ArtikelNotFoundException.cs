/*
 * Exception that carries the GUID of an article that could not be found, so callers can report it
 * or skip the article.
 */
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data {
  public class ArtikelNotFoundException : Exception {

    public Guid ArtikelGuid {
      get;
      set;
    }

    public ArtikelNotFoundException(string message, Guid artikelGuid)
      : base(message) {
      ArtikelGuid = artikelGuid;
    }
  }
}
