/*
 * Autofac module that wires the money-transfer export types into the container. Most types get
 * Autofac's default lifetime, a new instance per resolve. The helper is the exception: it is a
 * single shared instance. The GeldTransferInfo is built from the control and radio button given to
 * the module's constructor, so the module must be created with the live form controls before the
 * container is built.
 */
using Autofac;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.IO;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.GeldTransfer
{
   public class GeldTransferModule : Module
  {
    private readonly GBControl gBControl;
    private readonly GBRadioButton radioButton;

    public GeldTransferModule(GBControl gBControl, GBRadioButton radioButton)
        {
      this.gBControl = gBControl;
      this.radioButton = radioButton;
    }

    protected override void Load(ContainerBuilder builder)
        {
      base.Load(builder);
      builder.RegisterType<GeldTransferController>();
      builder.RegisterType<SepaAutoCompleter>();
      builder.RegisterType<GeldTransferExport>();
      // One helper instance is shared by every component the container resolves, including the
      // GeldTransferInfo registered below.
      builder.RegisterType<GeldTransferHelper>().SingleInstance();
      builder.RegisterType<GeldTransferValidator>();
      builder.RegisterType<DtausExport>();
      // A lambda registration is used because the control and radio button come from the module's
      // own fields, not from the container. Only the helper is resolved from the container.
      builder
        .Register<IGeldTransferInfo>(context => new GeldTransferInfo(
                                       gBControl,
                                       radioButton,
                                       context.Resolve<GeldTransferHelper>()));
      builder.RegisterType<BüroKontoDaten>().As<IBüroKontoDaten>();
      builder.RegisterType<SepaTableModel>().As<ISepaTableModel>();
    }
  }
}
