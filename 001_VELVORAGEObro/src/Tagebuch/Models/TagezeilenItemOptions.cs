using System;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;

namespace VELVORA.GEObüro.Tagebuch.Models
{
    public class TagezeilenItemOptions : ITagezeilenItemOptions
    {
        private readonly Func<ITagebuchParameter> tagebuchParameter;

        public TagezeilenItemOptions(Func<ITagebuchParameter> tagebuchParameter)
        {
            this.tagebuchParameter = tagebuchParameter;
        }

        /// <summary>
        /// Set by the caller; it stays null until assigned.
        /// </summary>
        public Func<int, bool> IsInfoTätigkeitsart { get; set; }

        /// <summary>
        /// Um die Nachtzeit herausfinden zu können muss bekannt sein, ab wann genau in der Nacht sie beginnt
        /// Zeiten zwischen dieser Nachtzeit und Mitternacht werden als Nachtzeiten gezählt, alle anderen nicht
        /// Wenn der Wert NULL ist, wird nicht geprüft, ob es eine Nachtzeit ist, und es wird auch keine zurückgegeben
        /// </summary>
        public float? NachtzeitStart => tagebuchParameter().NachtzeitVon;

        /// <summary>
        /// Soll-Tätigkeitszeit. Wenn gesetzt, wird bei der Überschreitung ein Umsatzwarnung in Tagebuch gesetzt.
        /// </summary>
        public float? SollStunden { get; set; }

        /// <summary>
        /// Wer kostenlose Stunden anlegen kann, setzt diese Property im Programm, anhand einer Einstellung in der Benutzerlogin
        /// </summary>
        public decimal? KostenProStunde { get; set; }
    }
}
