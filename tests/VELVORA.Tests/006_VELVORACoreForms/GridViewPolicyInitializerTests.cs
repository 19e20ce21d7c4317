/*
 * Hooks a GridViewPolicyInitializer to a view whose policy manager returns null for every row,
 * deletes the single row and checks that it is still in the bound list.
 */
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A row is deleted only when its policy allows it; a row with no policy is kept.
    /// </summary>
    public class GridViewPolicyInitializerTests
    {
        private sealed class Row
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// GetPolicyBy answers null for any value, which is the case of a row with no policy.
        /// </summary>
        private sealed class NoPolicyManager : IPolicyManager
        {
            public IPolicy GetPolicyBy(object value) => null;
        }

        [Fact]
        public void ARowWithoutPolicyIsKeptWhenDeleted()
        {
            var view = new GridView();
            var rows = new BindingList<Row> { new Row { Name = "Müller" } };
            using (var grid = new GridControl { MainView = view, DataSource = rows })
            {
                // The initializer is not kept in a variable, so the test relies on its constructor
                // hooking the view.
                new GridViewPolicyInitializer(view, new NoPolicyManager());

                view.DeleteRow(0);

                Assert.Single(rows);
            }
        }
    }
}
