/*
 * Option holder for day-line items, with settable callbacks and values and a night-start time that
 * is read from the supplied parameter factory.
 */
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using System;

namespace VELVORA.GEObüro.Tagebuch.Models
{
    public class TagezeilenItemOptions : ITagezeilenItemOptions
    {
        private readonly Func<ITagebuchParameter> tagebuchParameter;

        public TagezeilenItemOptions(Func<ITagebuchParameter> tagebuchParameter)
        {
            this.tagebuchParameter = tagebuchParameter;
        }

        public Func<int, Boolean> IsInfoTätigkeitsart { get; set; }

        /// <summary>
        /// The factory is invoked on every read. Nothing is cached, so each read reflects the
        /// parameter object the factory currently returns.
        /// </summary>
        public float? NachtzeitStart => tagebuchParameter().NachtzeitVon;
        public float? SollStunden { get; set; }
        public decimal? KostenProStunde { get; set; }
    }
}
