/*
 * Gives the reminders view access to three stored lists of query names: open on application start,
 * open if data exists, and notify if data exists. It also forwards Execute and Exit to callbacks
 * supplied by whoever creates it. The repository handed to the base constructor is cast back to
 * SuchAbfragenRepository on every get and set.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Erinnerungen
{
    public class ErinnerungenController : DefaultController
    {
        /// <summary>
        /// May be null; in that case Execute does nothing because of the null-conditional call.
        /// </summary>
        private readonly Action<string> executeAbfrage;
        public ErinnerungenController(
            SuchAbfragenRepository repository
            ,Action<string> executeAbfrage
            ,Action exit
            ) : base(repository)
        {
            this.exit = exit;
            this.executeAbfrage = executeAbfrage;
        }

        public void Execute(string name)
        {
            executeAbfrage?.Invoke(name);
        }

        /// <summary>
        /// The argument is ignored. The object parameter lets this method serve directly as a
        /// DefaultCommand action, as the view model does with BeendenCommand.
        /// </summary>
        public void Exit(object o)
        {
            exit?.Invoke();
        }

        /// <summary>
        /// Re-casts the base class's Repository on each use; the constructor passes a
        /// SuchAbfragenRepository to the base for this.
        /// </summary>
        private SuchAbfragenRepository SuchAbfragenRepository => (SuchAbfragenRepository)Repository;
        private readonly Action exit;

        public string[] GetAbfragenForOpenOnAppStart()
        {
            return SuchAbfragenRepository.GetOpenDuringApplicationStart();
        }

        public void SetAbfragenForOpenOnAppStart(string[] value)
        {
            SuchAbfragenRepository.SetOpenDuringApplicationStart(value);
        }

        public string[] GetAbfragenForOpenIfDataExist()
        {
            return SuchAbfragenRepository.GetOpenIfDataExist();
        }

        public void SetAbfragenForOpenIfDataExist(string[] value)
        {
            SuchAbfragenRepository.SetOpenIfDataExist(value);
        }

        public string[] GetAbfragenForNotifyIfDataExist()
        {
            return SuchAbfragenRepository.GetNotifyIfDataExist();
        }

        public void SetAbfragenForNotifyIfDataExist(string[] value)
        {
            SuchAbfragenRepository.SetNotifyIfDataExist(value);
        }
    }
}
