using System;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Contracts.Controller
{
    /// <summary>
    /// This controller adds verification, reporting and error state on top of IController.
    /// </summary>
    public interface IDefaultController : IController
    {
        IVerifier Verifier { get; }

        object DataSource { get; }
        IBaseRepository Repository { get; }
        /// <summary>
        /// Gets or sets the report generator.
        /// </summary>
        /// <value>
        /// The report generator.
        /// </value>
        Lazy<IReportGenerator> ReportGenerator { get; set; }

        /// <summary>
        /// Determines whether this instance has changes.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance has changes; otherwise, <c>false</c>.
        /// </returns>
        bool HasChanges();

        /// <summary>
        /// This runs validation, and its results are read back through HasErrors.
        /// </summary>
        void VerifyInputs();
        void CreateReport(bool createDruckItem);

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
        bool HasErrors();

        void ResetErrors();

    }
}
