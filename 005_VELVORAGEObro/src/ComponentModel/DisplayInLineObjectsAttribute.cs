using VELVORA.Core.Collections;
using VELVORA.GEObüro.Collections;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ComponentModel
{
	/// <summary>
	/// Attribute used anywhere where the property should be
	/// displayed inline with other properties
	/// not as a sub-object that has to be expanded
	/// </summary>
	public class DisplayInLineObjectsAttribute : Attribute { }

}
