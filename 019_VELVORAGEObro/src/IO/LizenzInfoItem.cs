/*
 * Wraps one Win32API Modul entry as a display row for the license view and derives a status and an
 * expiry text from its flags and dates. An unlimited module reports Unbegrenzt with the text
 * "unbegrenzt". Otherwise the module reports Demo while LizenzBis is today or later, and
 * Lizenziert once that date has passed, with the date shown in the current culture's short format.
 * InBenutzung is the only writable value.
 */
using System;
using VELVORA.GEObüro.Contracts;
using VELVORA.Win32API;

namespace VELVORA.GEObüro.IO {
    public class LizenzInfoItem : ILizenzInfoItem {
        public LizenzStatus Status {
            get {
                if(IsUnbegrenzt) {
                    return LizenzStatus.Unbegrenzt;
                }
                else if(IsDemo) {
                    return LizenzStatus.Demo;
                }
                return LizenzStatus.Lizenziert;
            }
        }

        public Modul Modul { get; private set; }

        public string Name {
            get {
                return Modul.Name;
            }
        }

        public string Bezeichnung {
            get {
                return Modul.Bezeichnung;
            }
        }

        public string LizenzBis {
            get {
                if(IsUnbegrenzt) {
                    return "unbegrenzt";
                }

                return Modul.LizenzBis.ToShortDateString();
            }
        }

        public DateTime WartungBis {
            get { return Modul.WartungBis; }
        }

        public string InBenutzung { get; set; }


        public LizenzInfoItem(Modul modul) {

            Modul = modul;
        }

        private bool IsUnbegrenzt {
            get { return Modul.IsUnbegrenztZugelassen; }
        }

        /// <summary>
        /// Unlimited modules are never Demo. For example, with LizenzBis at noon today, the .Date
        /// comparison still counts today, so the status is Demo.
        /// </summary>
        private bool IsDemo {
            get {
                if(IsUnbegrenzt) {
                    return false;
                }

                return Modul.LizenzBis.Date >= DateTime.Today;
            }
        }
    }
}
