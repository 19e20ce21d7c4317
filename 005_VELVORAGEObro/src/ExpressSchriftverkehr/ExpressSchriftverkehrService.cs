/*
 * Shows FormExpressSchriftverkehr modally for the given list of int, int, string tuples, passing
 * along the connector and parameter object supplied to the constructor.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.ExpressSchriftverkehr
{
    public class ExpressSchriftverkehrService : IExpressSchriftverkehrService
    {
        private readonly IDbConnector connector;
        private readonly IGEObüroParameter parameter;

        public ExpressSchriftverkehrService(IDbConnector connector, IGEObüroParameter parameter)
        {
            this.connector = connector;
            this.parameter = parameter;
        }

        public void Show(List<Tuple<int, int, string>> auftragAdresseAdresstypElemente)
        {
            // ShowDialog blocks until the form closes, and the using block then disposes the form.
            using (var frm = new FormExpressSchriftverkehr(auftragAdresseAdresstypElemente, connector, parameter) )
            {
                frm.ShowDialog();
                frm.BringToFront();
            }
        }
    }
}
