/*
 * A dialog that hosts the AbrechnungsmodulExport control, which is resolved from an Autofac
 * container built per form instance. The constructor registers the repository, the control and a
 * user communicator owned by this form, then docks the resolved control to fill the window.
 * ShowDialogForModul opens the dialog modally and selects the given module once it appears.
 * Dispose releases the container together with what it created.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
  using System;
  using System.Windows.Forms;
  using Autofac;
  using DevExpress.XtraEditors;
  using VELVORA.Core;
  using VELVORA.Core.Forms;
  using VELVORA.GEObüro.Data;
  using VELVORA.GEObüro.Editors;
  using VELVORA.GEObüro.Windows.Forms.Controls;

  internal class AbrechnungsmodulExportForm : XtraForm
  {
    private AbrechnungsmodulExport abrechnungsmodulExport;
    private Lazy<IContainer> context;
    private System.ComponentModel.IContainer components = null;


    private IContainer Context => context.Value;

    public AbrechnungsmodulExportForm()
    {
      InitializeComponent();

      // In the designer no container is built and no control is added.
      if (Designer.DesignMode)
        return;

      InitExportControl();
      SetIcon();
    }

    private void SetIcon()
    {
      Icon = ImageConverter.ConvertToIcon(Ressource.Icons16.Datenbank_Export_16x16, 16);
    }

    public void ShowDialogForModul(int id)
    {
      // The selection is deferred to Shown, so it applies after the control is loaded; each call
      // adds another handler.
      Shown += (sender, e) => abrechnungsmodulExport.SelectedModul = id;
      ShowDialog();
    }

    private void InitExportControl()
    {
      // Autofac
      var container = new ContainerBuilder();

      IoC.Register(container, true);
      container.RegisterType<GEObüroRepositoryItemAdapter>().As<VELVORA.Core.Forms.Editors.IRepositoryItemAdapter>();
      container.RegisterType<AbrechnungsmodulExportRepository>();
      container.RegisterType<AbrechnungsmodulExport>();
      // The factory captures this form, so messages to the user are owned by this dialog.
      container.Register<VELVORA.Core.Contracts.IUserCommunicator>(c => CoreFactory.CreateUserCommunicator(this));

      // Although wrapped in Lazy, the container is built at once, because Context is read on the
      // next line.
      context = new Lazy<IContainer>(() => container.Build());
      
      abrechnungsmodulExport = Context.Resolve<AbrechnungsmodulExport>();
      abrechnungsmodulExport.Dock = DockStyle.Fill;
      Controls.Add(abrechnungsmodulExport);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      // Disposes the container only if it was built, which also disposes the disposable instances
      // it created.
      if (context != null && context.IsValueCreated)
        context.Value.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsmodulExportForm));
      SuspendLayout();
      // 
      // AbrechnungsmodulExportForm
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Name = "AbrechnungsmodulExportForm";
      ResumeLayout(false);
    }

  }
}
