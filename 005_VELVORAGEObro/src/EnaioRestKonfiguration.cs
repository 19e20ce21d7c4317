/*
 * Settings object shown in a property grid: DisplayName and Description give the grid's labels and
 * help text, and DefaultValue("") matches each string initializer so an untouched value counts as
 * default. T sets the type of the two process-type properties for finished and cancelled
 * applications, and the password is handled through PasswortConverter.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro
{
	public class EnaioRestKonfiguration<T>
	{
		[DisplayName("Antrag fertig Vorgangsart")]
		[Description("Legt die Vorgangsart fest, mit der ein Vorgang am Auftrag erstellt wird, wenn ein Antrag abgeschlossen wurde.")]
		public T AntragFertigVorgangsart { get; set; }

		[DisplayName("Antrag abgebrochen Vorgangsart")]
		[Description("Legt die Vorgangsart fest, mit der ein Vorgang am Auftrag erstellt wird, wenn ein Antrag abgebrochen wurde.")]
		public T AntragAbgebrochenVorgangsart { get; set; }

		[DisplayName("Enaio URL")]
		[Description("Legt die URL des enaio-Servers fest.")]
		[DefaultValue("")]
		public string EnaioUrl { get; set; } = string.Empty;

		[DisplayName("Enaio Benutzername")]
		[Description("Legt den Benutzernamen des enaio-Anwenders fest.")]
		[DefaultValue("")]
		public string EnaioUsername { get; set; } = string.Empty;

		[DisplayName("Enaio Passwort")]
		[Description("Legt das Passwort des enaio-Anwenders fest.")]
		[DefaultValue("")]
		[TypeConverter(typeof(PasswortConverter))]
		public string EnaioPasswort { get; set; } = string.Empty;
	}
}
