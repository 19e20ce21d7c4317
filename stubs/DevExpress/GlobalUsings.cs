// Stand-in for DevExpress: the framework namespaces that the files of the stand-in use.
global using System;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Drawing;
global using System.Linq;
global using System.Windows.Forms;
