/*
 * Base form that every derived form uses to reach the shared database instance and one parameter
 * object for the application. The parameter object comes from DefaultValues when that is set.
 * Otherwise it is built once, on first use, through a Lazy field. In design mode the property
 * returns null and the constructor skips the icon and drag setup, so the designer never creates
 * the parameter object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Collections;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class GBForm : StoreSettingsForm
	{
        #region Properties

        public static VELVORA.GEObüro.Contracts.IGEObüroParameter GEObüroParameter
        {
            get
            {
                if (Designer.DesignMode)
                {
                    return null;
                }
                // A non-null DefaultValues parameter wins, and in that case the lazy instance is
                // never created.
                return
                    VELVORA.GEObüro.Data.DefaultValues.GEObüroParameter ??
                        geobüroParameter.Value;
            }
        }


        public static int UserID
        {
            get { return GEObüroParameter.UserID; }
            set { GEObüroParameter.UserID = value; }
        }

        #endregion

        #region Initialization

        #region Constructors

        /// <summary>
        /// Lazy with its default mode builds one shared instance even when several threads ask for
        /// it. The settings are passed as a delegate, not as the current settings object.
        /// </summary>
        private static readonly Lazy<VELVORA.GEObüro.Contracts.IGEObüroParameter> geobüroParameter
        = new Lazy<VELVORA.GEObüro.Contracts.IGEObüroParameter>(() =>
        {
            return new VELVORA.GEObüro.GEObüroParameter(
                CoreFactory.CreateUserCommunicator(),
                () => GEObüroMain.GBEinstellungen
                );
        });
        
        // the empty name: Mono's Control.Name keeps a null (.NET's reads it back as ""), and FormName reads the name
        public GBForm()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// The base constructor receives whatever GEObüroParameter resolves to at the moment this
        /// form is created.
        /// </summary>
        public GBForm(string name)
            : base(name, Data.OleDb.GBDB.Instance, GEObüroParameter)
        {
            if (Designer.DesignMode)
            {
                return;
            }
            Icon = new Icon(System.Reflection.Assembly.GetAssembly(typeof(GBForm)).GetManifestResourceStream(
                             "VELVORA.GEObüro.GEObüro.ico"), 16, 16);
            AllowDrop = true;
        }

        /// <summary>
        /// Raises the form when a drag enters it, so the drop lands on a visible window.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            BringToFront();
        }
        #endregion

        #endregion

        /// <summary>
        /// Daten laden
        /// </summary>
        public virtual void LoadData()
		{

		}
	}
}
