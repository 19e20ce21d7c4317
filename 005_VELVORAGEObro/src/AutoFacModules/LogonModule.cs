/*
 * Registers the login form, its controller and the fingerprint enrolment and verification parts.
 * None of them has a lifetime setting, so each resolve creates a new instance.
 */
using Autofac;
using VELVORA.Biometrics;
using VELVORA.Biometrics.Fingerprint;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Text;

namespace VELVORA.GEObüro.AutoFacModules
{
    public class LogonModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<WinBioRepository>().As<IWinBioRepository>();
            builder.RegisterType<Fingerprint>();
            builder.RegisterType<FingerprintForm>().As<IFingerprintUi>();
            builder.RegisterType<FingerAuswähler>().As<IFingerAuswähler>();
            builder.RegisterType<FingerprintController>();

            builder.RegisterType<UserLogin>().AsSelf();

            // The controller is reachable both as its concrete type and through ILogonController.
            builder.RegisterType<LogonController>().AsSelf().As<ILogonController>();
            builder.RegisterType<LogonForm>().AsSelf();
        }
    }
}
