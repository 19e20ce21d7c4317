/*
 * News panel that hosts a Chromium browser. The address comes from the update-check ini's InfoURL,
 * with a fixed vendor address used when it is empty. Before loading, it queues CSS that hides
 * unlicensed modules and arranges for the form menu to be hidden.
 */
using CefSharp;
using CefSharp.WinForms;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using System;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNeuigkeiten : GBControl
    {
        private ChromiumWebBrowser browser;
        private readonly StartpageController startPageController;

        public GBNeuigkeiten(StartpageController startPageController, VELVORA.GEObüro.IO.UpdateCheckIni ini)
        {
            this.startPageController = startPageController;

            string url = ini.InfoURL;            

            InitializeComponent();

            if(string.IsNullOrEmpty(url))
            {
                url = "https://www.vendor.example";
            }

            // AddBrowser must come first, because the module hiding dereferences browser.
            AddBrowser();
            HideNichtLizenzierteModule(startPageController);
            HideMenu();

            browser?.Load(url);
        }

        private void HideMenu()
        {
            void GBNeuigkeiten_HandleCreated_HideMenu(object sender, EventArgs e)
            {
                // The handler unsubscribes itself, so the menu is hidden only on the first handle
                // creation.
                HandleCreated -= GBNeuigkeiten_HandleCreated_HideMenu;
                
                FormDetail.MenuManager.Hide();

            }
            HandleCreated += GBNeuigkeiten_HandleCreated_HideMenu;
        }

        private void AddBrowser()
        {
            browser = ChromiumWebBrowserFactory.Create("about:blank");

            Controls.Add(browser);
        }

        /// <summary>
        /// Left empty, so selection events have no effect on this panel.
        /// </summary>
        public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
        {
        }

        

        private void HideNichtLizenzierteModule(StartpageController startPageController)
        {
            string css = startPageController.GetLicenseExclusionCSSToHTML();

            // The CSS is placed inside a single-quoted script string, so it must contain no
            // unescaped single quotes or line breaks.
            browser.ExecuteScriptAsyncWhenPageLoaded("var node = document.createElement('style'); " +
                                                                         $"node.innerHTML = '{css}'; " +
                                                                         "document.body.appendChild(node);");
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // GBNeuigkeiten
            //
            Name = "GBNeuigkeiten";
            ResumeLayout(false);
        }
    }
}
