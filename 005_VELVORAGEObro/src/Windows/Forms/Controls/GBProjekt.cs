/*
 * Builds a grid view from a GridViewModel and a DefaultGridControl, both resolved by Autofac key
 * filter on ViewTypes.Projekt, and passes them with a fixed identifier string to
 * DefaultGridControlView.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBProjekt : DefaultGridControlView
{
    public GBProjekt( [KeyFilter( ViewTypes.Projekt )] GridViewModel viewModel, [KeyFilter( ViewTypes.Projekt )] DefaultGridControl control )
        : base( viewModel, control, "C8599D42-017F-457E-B227-FD477C2BD28E" ) { }
}
