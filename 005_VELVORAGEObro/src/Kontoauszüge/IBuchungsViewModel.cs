/*
 * Gives a booking view the statement amount, the amount already booked and a difference amount. It
 * also exposes data sources, a save command and a policy manager for binding.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Kontoauszüge
{
    public interface IBuchungsViewModel
    {
        decimal KontoauszugsBetrag { get; }

        /// <summary>
        /// Amount already booked before this assignment.
        /// </summary>
        decimal BestehenderBuchungsBetrag { get; }

        decimal DiffBetrag { get; }

        object VorgangsDataSource { get; }

        object DataSource { get; }

        DefaultCommand SaveCommand { get; }
        IPolicyManager PolicyManager { get; }
    }
}
