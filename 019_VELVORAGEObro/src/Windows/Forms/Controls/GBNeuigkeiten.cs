/*
 * Shows a web page in an embedded Chromium browser. The constructor takes the address from the
 * update-check settings and falls back to a fixed address when that is empty. It adds a browser
 * started on about:blank and registers a script that appends the controller's license exclusion
 * CSS as a style element once a page has loaded. Only then does it load the address, so the script
 * applies to that page.
 */
using System;
using CefSharp;
using CefSharp.WinForms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBNeuigkeiten : GBControl
	{
		#region Instance Fields

		private ChromiumWebBrowser browser;
		private readonly StartpageController startPageController;

		#endregion

		#region Class Constructors / Destructor

		public GBNeuigkeiten( StartpageController startPageController, UpdateCheckIni ini )
		{
			this.startPageController = startPageController;
			string url = ini.InfoURL;

			InitializeComponent();

			if (String.IsNullOrEmpty(url))
			{
				url = "https://www.vendor.example";
			}

			AddBrowser();
			HideNichtLizenzierteModule(startPageController);
			browser?.Load(url);
		}

		#endregion Class Constructors / Destructor

		#region Methods

		private void AddBrowser()
		{
			browser = ChromiumWebBrowserFactory.Create("about:blank");
			this.Controls.Add(browser);
		}

		/// <summary>
		/// Selection is ignored; the page does not depend on a selected element.
		/// </summary>
		public override void SetSelect(SelectEventArgs e){}

		private void HideNichtLizenzierteModule(StartpageController startPageController)
		{
			string css = startPageController.GetLicenseExclusionCSSToHTML();

			browser.ExecuteScriptAsyncWhenPageLoaded($"var node = document.createElement('style'); node.innerHTML = '{css}'; document.body.appendChild(node);" , true);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GBNeuigkeiten
            // 
            this.Name = "GBNeuigkeiten";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
