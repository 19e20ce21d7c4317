/*
 * Computes Tagegeld amounts for a day table and reports the tax-free and taxable parts through two
 * events. Init does something only when automatic mode was on when the object was built. It then
 * attaches a DataTableChangedTrigger on three columns and calculates once, and later edits to
 * those columns recalculate. BeginUpdate and EndUpdate form a nesting counter that suppresses the
 * change-driven runs while it is positive, but not the run inside Init. An empty table raises both
 * events with null instead of calculating.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Tagegelder;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.BL.Behaviors
{
    public class ÖsterreichTagegeldBehavior
    {
        //--------------------------------------------------------------------------
        // Ereignisse

        public event Action<decimal?> SetSteuerfrei;

        public event Action<decimal?> SetSteuerpflichtig;

        //-----------------------------------------------------------------------------
        // Felder

        private int update;
        /// <summary>
        /// Read once in the constructor, so later changes to the parameter do not switch Init on or
        /// off.
        /// </summary>
        private readonly bool isTagegeldAutomatikAktiv;
        private DataTableChangedTrigger dataTableChangedTrigger;
        private TagegeldCalculator tagegeldCalculator;
        /// <summary>
        /// Called on each Init to fetch the current list of Tätigkeitsart ids that is handed to the
        /// calculator.
        /// </summary>
        private readonly Func<List<int>> außenTätigkeitsartenIds;
        private readonly ITagegeldAutomatikParameter tagegeldAutomatikParameter;

        //----------------------------------------------------------------------------
        // Ctor

        public ÖsterreichTagegeldBehavior(ITagegeldAutomatikParameter tagegeldAutomatikParameter, Func<List<int>> außenTätigkeitsartenIds)
        {
            this.tagegeldAutomatikParameter = tagegeldAutomatikParameter;
            this.außenTätigkeitsartenIds = außenTätigkeitsartenIds;
            tagegeldCalculator = new TagegeldCalculator(tagegeldAutomatikParameter);

            isTagegeldAutomatikAktiv = tagegeldAutomatikParameter.IsTagegeldAutomatikAktiv();
        }

        //----------------------------------------------------------------------------

        public void BeginUpdate()
        {
            update++;
        }

        public void EndUpdate()
        {
            update--;

            // Clamping at zero lets an unmatched EndUpdate pass without driving the counter
            // negative. A later single BeginUpdate therefore still suppresses recalculation.
            if (update < 0)
            {
                update = 0;
            }
        }

        /// <summary>
        /// Öffentliche Methode zum Initialisieren:
        /// </summary>
        public void Init(DataTable dataTable)
        {
            if (isTagegeldAutomatikAktiv)
            {
                InitÖstereichTagegeldAutomatik(dataTable);
            }
        }

        private bool IsUpdating()
        {
            return update > 0;
        }

        private void InitÖstereichTagegeldAutomatik(DataTable dataTable)
        {
            // Falls DataTable null ist, Trigger entfernen
            if (dataTable == null)
            {
                // With the field null, a handler still subscribed on an earlier trigger skips its
                // work through the null check in DataChanged.
                dataTableChangedTrigger = null;
                return;
            }

            // New rows get false in außerorts. The indexer returns null for a missing column, so
            // the table must contain it.
            dataTable.Columns["außerorts"].DefaultValue = false;

            List<int> außenTätigkeitsartenId = außenTätigkeitsartenIds();

            // Nur einmalig: Trigger erstellen
            if (dataTableChangedTrigger == null || dataTableChangedTrigger.DataTable != dataTable)
            {
                dataTableChangedTrigger = new DataTableChangedTrigger(dataTable, new List<string>()
                {
                    "_Ist#Dauer",
                    "#Tätigkeitsart",
                    "außerorts"
                });

                // The id list fetched in this Init call is captured by the handler. Change-driven
                // runs reuse it until Init builds a new trigger.
                dataTableChangedTrigger.DataChanged += () =>
                {
                    if (!IsUpdating() && dataTableChangedTrigger != null)
                    {
                        // Berechnung mit übergebenen AußenTätigkeit ids:
                        Calculate(außenTätigkeitsartenId);
                    }
                };
            }

            // Berechnung mit übergebenen AußenTätigkeit ids:
            Calculate(außenTätigkeitsartenId);
        }

        private void Calculate(List<int> list)
        {
            if (SindTagezeilenVorhanden())
            {
                // Berechnung mit übergebenen AußenTätigkeit ids:
                tagegeldCalculator.Calculate(dataTableChangedTrigger.DataTable, list);
                SetTagegelder();
            }
            else
            {
                ClearTagegelder();
            }
        }

        /// <summary>
        /// Reads the trigger's table, so Calculate needs a trigger. It is reached only from Init
        /// after the trigger is set, or from the trigger's own handler.
        /// </summary>
        private bool SindTagezeilenVorhanden()
        {
            return dataTableChangedTrigger.DataTable.Rows.Count > 0;
        }

        /// <summary>
        /// Leert die Tagegeldfelder im MainControl
        /// </summary>
        private void ClearTagegelder()
        {
            // Null empties both displayed values. With no subscriber, the null-conditional makes
            // each call a no-op.
            SetSteuerfrei?.Invoke(null);
            SetSteuerpflichtig?.Invoke(null);
        }

        /// <summary>
        /// Setzt die TagegaldSteuerfrei + Steuerpflichtig im MainControl
        /// </summary>
        private void SetTagegelder()
        {
            // Both values come from the calculator's last Calculate run, which happened just
            // before this call.
            SetSteuerfrei?.Invoke(tagegeldCalculator.Steuerfrei);
            SetSteuerpflichtig?.Invoke(tagegeldCalculator.Steuerpflichtig);
        }
    }
}
