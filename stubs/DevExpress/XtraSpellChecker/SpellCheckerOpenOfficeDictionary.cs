// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraSpellChecker;

public class SpellCheckerOpenOfficeDictionary : SpellCheckerDictionaryBase {
    public string GrammarPath { get; set; }
}
