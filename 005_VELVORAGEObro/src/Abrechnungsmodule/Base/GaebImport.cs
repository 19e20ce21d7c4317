/*
 * Walks a GAEB XML file and raises CreateBerechnung for each recognised element. The event carries
 * a fixed GUID string for the kind of entry and the element itself, and subscribers build the
 * actual entries. Namespaces are stripped first, so all lookups use plain local names. Project and
 * GAEB info directly under the root are handled first. Then the first Award element is processed:
 * its texts, owner address, award info and bills of quantities. Level holds the current BoQBody
 * nesting depth while events fire, so a handler can read it to place the new entry; it is reset to
 * 0 at the start of each import.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base {
	public class GaebImport {

		public event Action<string, XElement> CreateBerechnung;

		public int Level { get; private set; }

		public void Import(string fileName) {
			Level = 0;

			var docRoot = XDocument.Load(fileName);
			RemoveNamespace(docRoot);

			ImportPrjInfo(docRoot);
			ImportAward(docRoot);
		}

		private void RemoveNamespace(XDocument xdoc) {
			foreach (var element in xdoc.Elements()) {
				foreach (var descendandOrSelf in element.DescendantsAndSelf()) {
					// Each element gets its local name. Attributes are rebuilt without the
					// namespace declarations, so the xmlns attributes disappear and the remaining
					// attributes lose their namespace.
					descendandOrSelf.Name = descendandOrSelf.Name.LocalName;
					descendandOrSelf.ReplaceAttributes(
						from xattrib in descendandOrSelf.Attributes()
						where !xattrib.IsNamespaceDeclaration
						select new XAttribute(xattrib.Name.LocalName, xattrib.Value));
				}
			}
		}

		private void ImportAward(XDocument docRoot) {
			// Descendants finds an Award at any depth, and only the first one is used. Without an
			// Award, only the PrjInfo and GAEBInfo events fire.
			var awardElement = docRoot.Descendants("Award").FirstOrDefault();
			if (awardElement != null) {
				ImportAward(awardElement);
			}
		}

		private void ImportPrjInfo(XDocument docRoot) {
			// The document's only element is the root, so this yields the root's direct children.
			var elements = docRoot.Elements().ToList().Elements();

			foreach (var element in elements) {
				switch (element.Name.LocalName) {
					case "PrjInfo":
						OnCreateBerechnung("34f38ad2-0f4a-49ea-a40f-b1b0379fe899", element);
						break;
					case "GAEBInfo":
						ImportKommentar(element);
						break;
				}
			}
		}

		private void ImportAward(XElement root) {
			var elements = root.Elements().ToList();
			foreach (var element in elements) {
				switch (element.Name.LocalName.ToString()) {
					case "AddText":
						ImportText(element);
						break;
					case "BoQ":
						ImportBoQ(element);
						break;
					case "OWN":
						var adr = element.Element("Address");
						// If OWN has no Address child, the handler receives null as the element.
						ImportKommentar(adr);
						break;
					case "AwardInfo":
						ImportKommentar(element);
						break;
				}
			}
		}

		private void ImportKommentar(XElement element) {
			OnCreateBerechnung("33c0d459-e1f3-42f5-b49d-c09a71bf0b7b", element);
		}

		private void ImportText(XElement element) {
			OnCreateBerechnung("359405ea-0656-416e-843b-6914d587b450", element);
		}

		private void ImportBoQ(XElement root) {
			// The BoQ event fires before its children, so a handler sees the bill before its info
			// and body entries.
			OnCreateBerechnung("87620dda-412a-48d2-9dca-000063150d34", root);

			var elements = root.Elements();
			foreach (var element in elements) {
				switch (element.Name.LocalName.ToString()) {
					case "BoQInfo":
						ImportKommentar(element);
						break;
					case "BoQBody":
						ImportBoQBody(element);
						break;
				}
			}
		}

		private void ImportBoQBody(XElement root) {
			// Level rises by one for each body nesting: a top-level BoQBody runs at 1, and a body
			// inside one category runs at 2. It is restored on exit.
			Level++;
			ImportElementsOfBoQBody(root);
			Level--;
		}

		private void ImportElementsOfBoQBody(XElement root) {
			var elements = root.Elements();
			foreach (var element in elements) {
				string name = element.Name.LocalName.ToString();
				switch (name) {
					case "BoQCtgy":
						ImportBoQCtgy(element);
						break;
					case "Itemlist":
						ImportItemlist(element);
						break;
					case "Remark":
						// A remark is reported one level above its body, for example at Level 0
						// inside a top-level body. Level is then restored before the loop
						// continues.
						var faceValue = Level - 1;
						Level = faceValue;
						ImportText(element);
						faceValue = Level + 1;
						Level = faceValue;
						break;
				}
			}
		}

		private void ImportBoQCtgy(XElement root) {
			// The category event fires at the current level, and its nested body is then walked
			// one level deeper.
			OnCreateBerechnung("e0888cde-60c7-4e96-976d-79468cc6eccb", root);

			var elements = root.Elements();
			foreach (var element in elements) {
				if (element.Name.LocalName.ToString() == "BoQBody") {
					ImportBoQBody(element);
				}
			}
		}

		private void ImportItemlist(XElement root) {

			var elements = root.Elements();
			foreach (var element in elements) {
				switch (element.Name.LocalName.ToString()) {
					case "Item":
						ImportItem(element);
						break;
					case "MarkupItem":
						ImportMarkupItem(element);
						break;
				}
			}
		}

		private void ImportMarkupItem(XElement element) {
			OnCreateBerechnung("d542057b-3e3a-4400-afcb-af0ff8df7bed", element);
		}

		private void ImportItem(XElement element) {
			OnCreateBerechnung("07fa5319-4a16-4bb7-85ea-2439190ac031", element);
		}

		private void OnCreateBerechnung(string guid, XElement xElement) {
			// With no subscriber, the file is still walked but nothing is created.
			CreateBerechnung?.Invoke(guid, xElement);
		}
	}
}
