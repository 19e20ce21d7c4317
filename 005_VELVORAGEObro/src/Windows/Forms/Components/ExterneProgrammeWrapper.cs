/*
 * Fills a toolbar submenu with external programs: the user-configured entries from the settings,
 * plus built-in entries that depend on installed tools and licensed modules. Every entry becomes
 * an ExternProgrammMenuItem tied to the base licence. Entries are identified by the concatenation
 * of name, command and parameters.
 */
using System;

using DevExpress.XtraBars;

using VELVORA.GEObüro;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class ExterneProgrammeWrapper : BarSubItemWrapper
    {
        public ExterneProgrammeWrapper(BarSubItem item)
            : base(item, GEObüroMain.GBEinstellungen.ExterneProgrammeEx, 2)
        {
        }

        public override void RebuildItems()
        {
            // Re-reads the settings collection before rebuilding, so programs changed since
            // construction appear.
            tagCollection = GEObüroMain.GBEinstellungen.ExterneProgrammeEx;
            base.RebuildItems();
        }

        public override void CreateStandardItems()
        {
            if (KividNasImporter.Exist())
            {
                // The NAS importer is added only when it is installed, and it uses its own
                // parameter string instead of the default.
                AddMenuEintrag(KividNasImporter.RelativePath, "NAS", "-p $a -flurstücke");
            }

            if (GEObüroMain.LizenzManager.Module.BSALB)
            {
                //alter Pfad - von der internen Version kann man nicht alt nach neu bei veralteten Registrierungsschlüssel wechseln
                AddMenuEintrag(@"bsalb\bsalb.exe", VELVORA.GEObüro.ML.ml.ml_string(1853, "ALB Import"), null);
            }

            if (GEObüroMain.LizenzManager.Module.BSNAS)
            {
                AddMenuEintrag(@"bsnas\bsnas.exe", VELVORA.GEObüro.ML.ml.ml_string(5043, "ALKIS®-NAS Import"), null);
            }

            if (GEObüroMain.LizenzManager.Module.BSAMT)
            {
                // The base path and the $udl placeholder are each wrapped in quotes, so paths with
                // spaces arrive as single arguments.
                AddMenuEintrag(@"bsamt\bsamt.bat", VELVORA.GEObüro.ML.ml.ml_string(1854, "Statistik für Ämter"),
                    @"""" + GEObüroMain.GBEinstellungen.Basispfad + @""" ""$udl""");
            }

            //startbeschleunigung
            AddMenuEintrag("AppBeschleuniger.exe", "Startbeschleunigung (nach Update)", null);

            base.CreateStandardItems();
        }

        protected override BarItem CreateBarItem(object o)
        {
            ExternProgrammMenuItem item = new ExternProgrammMenuItem((ExternesProgramm)o);
            // Every item created here, configured or built-in, requires the base licence module.
            GEObüroMain.gbform.modulExtender.SetLizenzOnce(item, LizenzControllerExtender.Modul.BSGRUND);
            return item;
        }

        private void AddMenuEintrag(string befehl, string menueintrag, string parameter)
        {
            // A null parameter selects the default string with the $udl, $i and $user
            // placeholders, which the button replaces when clicked.
            ExternesProgramm programm = new ExternesProgramm()
            {
                Befehl = befehl,
                MenuName = menueintrag,
                Parameter = parameter != null ? parameter : @"/UDL=""$udl"" /AuftragsID=$i /Benutzername=""$user"""
            };

            ExternProgrammMenuItem item = (ExternProgrammMenuItem)CreateBarItem(programm);
            InitBarItem(item, befehl);
            // Built-in entries are linked into the submenu directly and kept in defaultItems,
            // apart from the settings collection.
            BarSubItem.LinksPersistInfo.Add(new LinkPersistInfo(item));
            defaultItems.Add(item);
        }

        protected override object GetTagValue(object o)
        {
            ExternesProgramm programm = o as ExternesProgramm;
            if (programm != null)
            {
                // Two programs with equal name, command and parameters produce the same tag value,
                // for example "NAS" + path + "-p $a -flurstücke". A null parameter adds nothing to
                // the string.
                o = programm.MenuName + programm.Befehl + programm.Parameter;
            }

            return base.GetTagValue(o);
        }
    }
}
