/*
 * Builds a modal dialog for entering a new Gemarkung: a name, a key, four numeric fields and its
 * Land, Bezirk, Kreis and Gemeinde. The constructor discards every initializer object it creates,
 * so their whole effect lies in what their constructors do to the form and the controls passed in.
 * One GemarkungLocation built from the controller's table is shared by the filter and context-menu
 * initializers.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Gemarkungen.Forms
{
  public partial class GemarkungNewForm : ModalForm
  {
    public GemarkungNewForm(IGemarkungController gController)
    {
      // Must run first, because every control passed to the initializers below is created here and
      // would otherwise be null.
      InitializeComponent();

      // Each level's lookup editor is paired with that level's button editor; the same four pairs
      // are passed again to the visibility initializer.
      _ = new ControlTagInitializer(BaseGemarkungsRepository.Typen.Land, lookUpEditLand, buttonEditLand);
      _ = new ControlTagInitializer(BaseGemarkungsRepository.Typen.Bezirk, lookUpEditBezirk, buttonEditBezirk);
      _ = new ControlTagInitializer(BaseGemarkungsRepository.Typen.Kreis, lookUpEditKreis, buttonEditKreis);
      _ = new ControlTagInitializer(BaseGemarkungsRepository.Typen.Gemeinde, lookUpEditGemeinde, buttonEditGemeinde);

      GemarkungLocation gemarkungLocation = new(gController.DataTableGemarkung);

      _ = new DoubleTextEditInitializer(textEditBodenrichtwert);
      _ = new DoubleTextEditInitializer(textEditHochwert);
      _ = new DoubleTextEditInitializer(textEditEntfernung);
      _ = new DoubleTextEditInitializer(textEditRechtswert);

      _ = new AddGemarkungInitializer(gController.AddGemarkungCommand, this, lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde, buttonEditLand, buttonEditBezirk, buttonEditKreis, buttonEditGemeinde, textEditName, textEditSchlüssel, textEditBodenrichtwert, textEditHochwert, textEditRechtswert, textEditEntfernung);
      // The lambdas read Text only when they run, so each check sees the current input and not the
      // empty text present at construction.
      _ = new FormValidationInitializer(this, () => gController.CanInsertGemarkungsschlüssel(textEditSchlüssel.Text));
      _ = new FormValidationInitializer(this, () => gController.CanInsertGemarkungsnamen(textEditName.Text));
      _ = new EditLayoutControlVisibilityInitializer(
      new KeyValuePair<LookUpEdit, ButtonEdit>(lookUpEditLand,buttonEditLand),
      new KeyValuePair<LookUpEdit, ButtonEdit>(lookUpEditBezirk, buttonEditBezirk),
      new KeyValuePair<LookUpEdit, ButtonEdit>(lookUpEditKreis, buttonEditKreis),
      new KeyValuePair<LookUpEdit, ButtonEdit>(lookUpEditGemeinde, buttonEditGemeinde));

      _ = new GemarkungsLookUpEditFilterInitializer(gemarkungLocation, gController, lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde);
      _ = new GemarkungsNewContextMenuInitializer(gemarkungLocation, lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde);

      _ = new FormSizeInitializer(this, layoutControl1);
    }


    #region IDisposable Support
    /// <summary>
    /// The designer's components container is disposed only when disposing is true; on the
    /// finalizer path only the base class runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
  }
}
