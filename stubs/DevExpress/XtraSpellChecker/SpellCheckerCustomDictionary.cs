// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellCheckerCustomDictionary): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraSpellChecker;

public class SpellCheckerCustomDictionary : SpellCheckerDictionaryBase {
    public string AlphabetPath { get; set; }
}
