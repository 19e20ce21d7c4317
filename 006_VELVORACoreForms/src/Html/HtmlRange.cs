using mshtml;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Html
{
	/// <summary>
	/// An HTML ranger that allows for easy reading and writing of properties
	/// or executing of commands against a text range.
	/// This is basically a very small subset of what
	/// HTML Ranger offers.
	/// </summary>
	public class HtmlRange {
		#region Command constants
		/// <summary>
		/// Bitwise bold command
		/// </summary>
		public const string CMD_BOLD = "bold";

		/// <summary>
		/// Bitwise italic command
		/// </summary>
		public const string CMD_ITALIC = "italic";

		/// <summary>
		/// Bitwise underline command
		/// </summary>
		public const string CMD_UNDERLINE = "underline";
		public const string CMD_FONT_NAME = "FontName";
		public const string CMD_FONT_SIZE = "FontSize";
		public const string CMD_FORECOLOR = "ForeColor";
		#endregion Command constants

		#region Private fields
		private readonly IHTMLTxtRange range;
		#endregion Private fields

		#region Caching fields
		/// <summary>
		/// Per-range cache of the three "all characters" states. Null means not yet queried. One
		/// query always fills all three.
		/// </summary>
		private bool? allBold;
		private bool? allItalic;
		private bool? allUnderlined;
		#endregion
		#region Public properties
		/// <summary>
		/// Is every character of the range bold.
		/// </summary>
		public bool AllBold {
			// A single QueryFormatting call walks the whole range once and fills all three caches.
			get {
				if(this.allBold == null)
					this.QueryFormatting();
				return (bool)this.allBold;
			}
			set {
				// While the cache is still null, value never equals it, so the setter always goes
				// through SetAllFormatting. The cache is written only when the command produced
				// the requested state.
				if(value != this.allBold)
					if(this.SetAllFormatting(CMD_BOLD, value))
						this.allBold = value;
			}
		}

		/// <summary>
		/// Is every character of the range italic.
		/// </summary>
		public bool AllItalic {
			get {
				if(this.allItalic == null)
					this.QueryFormatting();
				return (bool)this.allItalic;
			}
			set {
				if(value != this.allItalic)
					if(this.SetAllFormatting(CMD_ITALIC, value))
						this.allItalic = value;
			}
		}

		/// <summary>
		/// Is every character of the range underlined.
		/// </summary>
		public bool AllUnderlined {
			get {
				if(this.allUnderlined == null)
					this.QueryFormatting();
				return (bool)this.allUnderlined;
			}
			set {
				if(value != this.allUnderlined)
					if(this.SetAllFormatting(CMD_UNDERLINE, value))
						this.allUnderlined = value;
			}
		}
		/// <summary>
		/// Get the inner range of this HTML range.
		/// </summary>
		public IHTMLTxtRange InnerRange {
			get {
				return this.range;
			}
		}
		public string Text {
			get {
				return range.text;
			}
		}
		public string Html {
			get {
				return range.htmlText;
			}
		}
		#endregion Public properties
		/// <summary>
		/// Construct a new instance of the HtmlRange
		/// </summary>
		/// <param name="range">The IHTMLTxtRange to of this HtmlRange</param>
		private HtmlRange(IHTMLTxtRange range) {
			this.range = range;
		}
		#region Public static method
		/// <summary>
		/// Create a HTML ranger given an IHTMLTxtRange
		/// </summary>
		/// <param name="range">An instance of IHTMLTxtRange</param>
		/// <returns>anew instance of HtmlRange</returns>
		public static HtmlRange FromRange(IHTMLTxtRange range) {
			if(range == null)
				throw new ArgumentNullException("range");
			// The wrapper keeps its own duplicate, so the caller's range object and this one stay
			// independent.
			return new HtmlRange((IHTMLTxtRange)range.duplicate());
		}
		/// <summary>
		/// Create a HTML ranger given the document
		/// </summary>
		/// <param name="doc">The HTML document to create this range from</param>
		/// <returns>A new instance of the HtmlRange class</returns>
		public static HtmlRange FromDocumentSelection(IHTMLDocument2 doc) {
			//  Get the  current selection.
			IHTMLSelectionObject currentSelection;
			IHTMLTxtRange currentRange = null;
			try {
				// Get the currently selected range.
				currentSelection = doc.selection;
				// A "None" selection still yields a caret range. Any other type leaves
				// currentRange null, so FromRange throws ArgumentNullException.
				if(currentSelection.type == "Text" || currentSelection.type == "None") {
					// Get the range.
					currentRange = (IHTMLTxtRange)currentSelection.createRange();
				}
				else if(currentSelection.type == "Control") {
					return null;
				}
			}
			catch {
				throw;
			}
			return FromRange(currentRange);
		}
		#endregion
		#region Public methods
		/* the following methods are wrapper methods for operations
		 * availble in IHTMLTxtRange.
		*/


		/// <summary>
		/// Executes the specified command with the
		/// optionally specified parameters on this range.
		/// </summary>
		/// <param name="command">The command to execute</param>
		/// <param name="data">Data object relevant to the command specified</param>
		public void ExecuteCommand(string command, object data) {
			HtmlRange.ExecuteCommandRange(this.range, command, data);
		}
		/// <summary>
		/// Executes the specified command with the
		/// optionally specified parameters on the given range,
		/// if the command is supported and enabled.
		/// </summary>
		/// <param name="range">The IHTMLTxtRange to use</param>
		/// <param name="command">The command to execute</param>
		/// <param name="data">Data object relevant to the command specified</param>
		public static void ExecuteCommandRange(IHTMLTxtRange range, string command, object data) {
			// Unsupported or disabled commands are skipped without notice. The false argument runs
			// the command without showing any UI.
			if(range.queryCommandSupported(command) && range.queryCommandEnabled(command)) {
				range.execCommand(command, false, data);
			}
		}

		/// <summary>
		/// Shares the same underlying interop range with this
		/// HtmlRange object and queries the range for the specified
		/// command.
		/// </summary>
		/// <param name="command">The command to query</param>
		/// <returns>The value of the command, or null if it is not available.</returns>
		public object QueryCommand(string command) {
			return QueryCommandRange(this.range, command);
		}

		/// <summary>
		/// Queries the given range for the specified command.
		/// </summary>
		/// <param name="command">The command to query</param>
		/// <returns>The value of the command, or null if it is not available.</returns>
		public static object QueryCommandRange(IHTMLTxtRange range, string command) {
			// used to set the parameter to be returned
			object myReturn = null;
			// make sure the command is supported and enabled on the range
			if(range != null && range.queryCommandSupported(command) && range.queryCommandEnabled(command)) {
				myReturn = range.queryCommandValue(command);
			}
			// return the value
			return myReturn;
		}

		/// <summary>
		/// Queries the given range for the specified
		/// command.
		/// </summary>
		/// <param name="command">The command to query</param>
		/// <returns>All formatting as either true or false.</returns>
		public static bool QueryBoolCommandRange(IHTMLTxtRange range, string command) {
			// Null and non-bool results both count as false.
			return (QueryCommandRange(range, command) as bool?) ?? false;
		}
		/// <summary>
		/// Get the foreground color of range.
		/// </summary>
		/// <returns>the foreground color of range, or Color.Empty if the query failed.</returns>
		public Color GetForeColor() {
			object result = this.QueryCommand(HtmlRange.CMD_FORECOLOR);
			// The value is read with its low byte as red, so 0x0000FF gives pure red (255, 0, 0).
			if(result is int) {
				int r = (int)result;
				return Color.FromArgb(r & 0xFF, (r >> 8) & 0xFF, (r >> 16) & 0xFF);
			}
			return Color.Empty;
		}

		/// <summary>
		/// Set the foreground color of the range.
		/// </summary>
		/// <param name="newForeColor">the foreground color to apply.</param>
		public void SetForeColor(Color newForeColor) {
			// Alpha is masked off, and "x6" writes RRGGBB in lowercase hex, so Color.Red becomes
			// "ff0000".
			string colorString = (newForeColor.ToArgb() & 0xffffff).ToString("x6");
			this.ExecuteCommand(HtmlRange.CMD_FORECOLOR, colorString);
		}
		/// <summary>
		/// Get the font of the range.
		/// </summary>
		public Font GetFont() {
			string fontName = this.QueryCommand(HtmlRange.CMD_FONT_NAME) as string;
			string fontSizeText = Convert.ToString(this.QueryCommand(HtmlRange.CMD_FONT_SIZE));
			float fontSize = string.IsNullOrEmpty(fontSizeText) ? 12.0f : float.Parse(fontSizeText) * 2 + 6;//1->8 2->10 3->12 4->14
			var parent = this.InnerRange.parentElement();
			// A size written in the style of a wrapping FONT element takes precedence over the 1–7
			// command size. "14px" is read as 14.
			float styleFontSize;
			if(parent.tagName.ToLower() == "font" && parent.style.fontSize is string
				&& float.TryParse(parent.style.fontSize.ToString().Replace("px", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out styleFontSize))
				fontSize = styleFontSize;

			FontStyle fontStyle = FontStyle.Regular;
			if(this.AllBold)
				fontStyle |= FontStyle.Bold;
			if(this.AllItalic)
				fontStyle |= FontStyle.Italic;
			if(this.AllUnderlined)
				fontStyle |= FontStyle.Underline;
			return new Font(fontName, fontSize, fontStyle);
		}

		/// <summary>
		/// Set the font of the range.  Newly applied fonts do not have
		/// bold, italic or underline by default.
		/// </summary>
		/// <param name="newFont">the font to apply.</param>
		public void SetFont(Font newFont) {
			Font oldFont = this.GetFont();
			if(newFont.Name != oldFont.Name)
				this.ExecuteCommand(HtmlRange.CMD_FONT_NAME, newFont.Name);
			if((int)newFont.Size != (int)oldFont.Size)
				this.ExecuteCommand(HtmlRange.CMD_FONT_SIZE, ((int)((newFont.Size - 5.99) / 2)).ToString());
			var element = this.InnerRange.parentElement();
			// This runs after the FontSize command. The size attribute is replaced by an inline
			// style holding the rounded point size, which is the value GetFont reads back.
			if(element.tagName == "FONT") {
				element.removeAttribute("size", 1);
				element.style.fontSize = System.Math.Round(newFont.SizeInPoints);
			}

			// Each style is toggled only when it differs from the current font, so styles that
			// already match are left untouched.
			if(newFont.Bold != oldFont.Bold)
				this.AllBold = newFont.Bold;
			if(newFont.Italic != oldFont.Italic)
				this.AllItalic = newFont.Italic;
			if(newFont.Underline != oldFont.Underline)
				this.AllUnderlined = newFont.Underline;
		}
		/// <summary>
		/// Remove any formatting for this range (i.e. remove bold, underline and italic).
		/// </summary>
		public void RemoveAllFormatting() {
			//Remove existing formatting
			bool everyThingRemoved = this.SetAllFormatting(HtmlRange.CMD_BOLD, false)
				&& this.SetAllFormatting(HtmlRange.CMD_ITALIC, false)
				&& this.SetAllFormatting(HtmlRange.CMD_UNDERLINE, false);
			if(!everyThingRemoved) {
				var parent = this.InnerRange.parentElement();
				if(parent.outerHTML.Contains("<"))
					parent.className = "";
			}
		}
		#endregion Public methods

		#region Private methods
		/// <summary>
		/// The commands toggle rather than set. The method toggles once and re-queries. If that
		/// missed, it toggles again, which restores the previous state, then re-queries and reports
		/// whether the desired state holds.
		/// </summary>
		private bool SetAllFormatting(string formatCommand, bool desiredState) {
			if(this.FormattingEquals(formatCommand, desiredState))
				return true;
			//Opposite formating state
			this.ExecuteCommand(formatCommand, null);
			this.QueryFormatting();
			if(this.FormattingEquals(formatCommand, desiredState))
				return true;
			//Toggling failed, resteto true->false State
			this.ExecuteCommand(formatCommand, null);
			this.QueryFormatting();
			return this.FormattingEquals(formatCommand, desiredState);
		}
		private bool FormattingEquals(string formatCommand, bool desiredState) {
			bool? formatting = null;
			// Only bold, italic and underline are handled. Any other command leaves formatting
			// null and throws.
			switch(formatCommand) {
				case HtmlRange.CMD_BOLD: formatting = this.AllBold; break;
				case HtmlRange.CMD_ITALIC: formatting = this.AllItalic; break;
				case HtmlRange.CMD_UNDERLINE: formatting = this.AllUnderlined; break;
			}
			if(formatting == null)
				throw new Exception(string.Format("Invalid formatCommand {0}", formatCommand));
			return formatting == desiredState;
		}
		/// <summary>
		/// Query the current formatting states from the range.
		/// A property is only true if all characters of the range have that formatting state.
		/// </summary>
		private void QueryFormatting() {
			bool allBold, allItalic, allUnderlined;
			HtmlRange.QueryFormatting(this.range, out allBold, out allItalic, out allUnderlined);
			this.allBold = allBold;
			this.allItalic = allItalic;
			this.allUnderlined = allUnderlined;
		}
		/// <summary>
		/// A collapsed caret steps through the range one character at a time, and each state is
		/// ANDed across every position. The walk stops after rangeLength characters or when move
		/// returns 0. An empty range still tests the caret once. Exceptions end the walk early, and
		/// a state that was never read comes out false. Each character costs three command queries.
		/// </summary>
		public static void QueryFormatting(IHTMLTxtRange range, out bool allBold, out bool allItalic, out bool allUnderlined) {
			bool? allBoldMaybe = null;
			bool? allItalicMaybe = null;
			bool? allUnderlinedMaybe = null;
			try {
				int rangeLength = 0;
				if(range.text != null)
					rangeLength = range.text.Length;
				int advanced = 0;
				IHTMLTxtRange collapsedRange = (IHTMLTxtRange)range.duplicate();
				collapsedRange.collapse(true);
				do {
					bool thisBold = HtmlRange.IsBold(collapsedRange);
					if(allBoldMaybe == null)
						allBoldMaybe = thisBold;
					else allBoldMaybe = thisBold && (bool)allBoldMaybe;

					bool thisItalic = HtmlRange.IsItalic(collapsedRange);
					if(allItalicMaybe == null)
						allItalicMaybe = thisItalic;
					else allItalicMaybe = thisItalic && (bool)allItalicMaybe;

					bool thisUnderlined = HtmlRange.IsUnderline(collapsedRange);
					if(allUnderlinedMaybe == null)
						allUnderlinedMaybe = thisUnderlined;
					else allUnderlinedMaybe = thisUnderlined && (bool)allUnderlinedMaybe;

					int result = collapsedRange.move("character", 1);
					if(result == 0)
						break;
					advanced += result;
				} while(advanced < rangeLength);
			}
			catch(Exception) {
			}
			allBold = allBoldMaybe == true;
			allItalic = allItalicMaybe == true;
			allUnderlined = allUnderlinedMaybe == true;
		}
		private static bool IsBold(IHTMLTxtRange range) {
			return HtmlRange.QueryBoolCommandRange(range, HtmlRange.CMD_BOLD);
		}
		private static bool IsItalic(IHTMLTxtRange range) {
			return HtmlRange.QueryBoolCommandRange(range, HtmlRange.CMD_ITALIC);
		}
		private static bool IsUnderline(IHTMLTxtRange range) {
			return HtmlRange.QueryBoolCommandRange(range, HtmlRange.CMD_UNDERLINE);
		}
		#endregion Private methods
	}
}
