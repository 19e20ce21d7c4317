/*
 * Fills an RTF template once for each address ID inside one shown GBSchriftverkehrAssistent,
 * through a single lazily created instance. Generate clears the abort flag and runs the loop. Stop
 * sets the flag, which the loop reads only after DoRtfFile returns, so the address being processed
 * is finished first. The template is looked up in the Adressen subfolder of the template path,
 * with the template root as the fallback, and ExistAdressaufkleber checks the same two locations.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.IO;

namespace VELVORA.GEObüro.Drucken
{
    public class AdressAufkleberGenerator : IAdressAufkleberGenerator
    {
        public static IAdressAufkleberGenerator Instance => instance.Value;
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode creates the single instance on the first
        /// access to Instance, and the private constructor leaves that as the only way to get one.
        /// </summary>
        private static readonly Lazy<IAdressAufkleberGenerator> instance = new Lazy<IAdressAufkleberGenerator>(() => new AdressAufkleberGenerator());

        private string adressAufkleberDatei = "Adressaufkleber.rtf";
        private bool abort;


        private AdressAufkleberGenerator()
        {
        }

        public void Stop()
        {
            abort = true;
        }

        private void StartAdressaufkleber(int[] adressIds)
        {
            using (var schriftverkehrAssistent = new GBSchriftverkehrAssistent(true))
            {
                schriftverkehrAssistent.Show();
                foreach (int id in adressIds)
                {
                    schriftverkehrAssistent.Adresse.ID = id;

                    string vorlage = GEObüroMain.GBEinstellungen.Vorlagenpfad + "Adressen\\" + adressAufkleberDatei;
                    if (!File.Exists(vorlage))
                    {
                        vorlage = GEObüroMain.GBEinstellungen.Vorlagenpfad + "\\" + adressAufkleberDatei;
                    }
                    schriftverkehrAssistent.DoRtfFile(vorlage, false);
                    // The flag is reset at the start of each Generate, so a Stop only ends the
                    // current run.
                    if (abort)
                    {
                        break;
                    }
                }
            }
        }

        public void Generate(int[] ids)
        {
            abort = false;
            StartAdressaufkleber(ids);
        }

        public bool ExistAdressaufkleber()
        {
            return File.Exists(GEObüroMain.GBEinstellungen.Vorlagenpfad + "Adressen\\" + adressAufkleberDatei) ||
                File.Exists(GEObüroMain.GBEinstellungen.Vorlagenpfad + "\\" + adressAufkleberDatei);
        }
    }
}
