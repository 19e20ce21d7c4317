/*
 * Builds a GAEB DA XML document (version 3.3, phase 84) for a set of billing types and saves it to
 * a file. Export first creates the fixed skeleton: info, project, award, and a contractor address
 * taken from the company address given to the constructor. Then each billing type that implements
 * IGaebExporter appends its own content to the root. All elements are created without a namespace
 * and moved into the GAEB namespace only after the exporters have run, so exporters work with
 * plain local names. Empty address values are left out rather than written as empty elements.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class GaebExport
	{
		private readonly GBAdresse firmaAdresse;

		public GaebExport(GBAdresse firmaAdresse)
		{
			this.firmaAdresse = firmaAdresse;
		}

		public void Export(IEnumerable<Abrechnungsart> abrechnungsarten, string filePath)
		{
			// The root is captured in an assignment inside the constructor expression, so it can
			// be handed to the exporters afterwards.
			XElement gaebElement;
			var xdoc =
				new XDocument(
					gaebElement = new XElement("GAEB",
						new XElement("GAEBInfo",
							new XElement("Version", "3.3"),
							new XElement("VersDate", "2021-05"),
							new XElement("Date", DateTime.Today.ToString("yyyy-MM-dd")),
							new XElement("Time", DateTime.Now.ToString("HH:mm:ss")),
							new XElement("ProgSystem", "GEObüro"),
							new XElement("ProgName", "GEObüro")),
						new XElement("PrjInfo"),
						new XElement("Award",
							new XElement("DP", "84"),
							new XElement("AwardInfo"),
							CreateCtrElement(),
							new XElement("BoQ", new XAttribute("ID", "_" + Guid.NewGuid()),
								new XElement("BoQBody")))));

			// Billing types that do not implement IGaebExporter are skipped without notice. The
			// input order decides the order in which content is appended.
			foreach (var item in abrechnungsarten) {
				var exportItem = item as IGaebExporter;
				if (exportItem != null) {
					exportItem.Export(gaebElement);
				}
			}

			AddNamespace(xdoc);

			xdoc.Save(filePath);
		}

		private void AddNamespace(XDocument xdoc) {
			XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA84/3.3";
			// Renames every element, including those added by the exporters, to the same local
			// name in the GAEB namespace. Attribute names are not changed.
			foreach (var element in xdoc.Elements()) {
				foreach (var descendandOrSelf in element.DescendantsAndSelf()) {
					descendandOrSelf.Name = ns.GetName(descendandOrSelf.Name.LocalName);
				}
			}
		}

		private XElement CreateCtrElement() {
			return new XElement("CTR",
				CreateAdressElement());
		}

		private XElement CreateAdressElement() {
			var ret = new XElement("Address");

			var names = GetNames();
			// Only the first four names become Name1 to Name4. For example, a company text with
			// three lines plus two persons gives five names, and the second person is dropped.
			var namesToUse = Math.Min(names.Count, 4);
			for (int i = 0; i < namesToUse; i++) {
				string name = names[i];
				string newName = "Name" + (i + 1);

				AddTo(ret, newName, name);
			}

			AddTo(ret, "Street", firmaAdresse.Strasse + firmaAdresse.Hausnr);
			AddTo(ret, "PCode", firmaAdresse.PLZ);
			AddTo(ret, "City", firmaAdresse.Ort);

			AddTo(ret, "Phone", GetPhone());
			AddTo(ret, "Fax", GetFax());
			AddTo(ret, "Email", GetEmail());
			AddTo(ret, "VATID", firmaAdresse.UstIdNr);

			return ret;
		}

		/// <summary>
		/// Takes the first communication entry of the telephone type, or null if there is none, in
		/// which case AddTo omits the Phone element. GetFax and GetEmail work the same way.
		/// </summary>
		private string GetPhone() {
			return firmaAdresse.GBAdresseKommunikation
				.Where(k => k.Typ == (int)Kommunikationstyp.Telefon)
				.Select(k => k.Wert)
				.FirstOrDefault();
		}

		private string GetFax() {
			return firmaAdresse.GBAdresseKommunikation
				.Where(k => k.Typ == (int)Kommunikationstyp.Fax)
				.Select(k => k.Wert)
				.FirstOrDefault();
		}

		private string GetEmail() {
			return firmaAdresse.GBAdresseKommunikation
				.Where(k => k.Typ == (int)Kommunikationstyp.Email)
				.Select(k => k.Wert)
				.FirstOrDefault();
		}

		private List<string> GetNames() {
			var ret = new List<string>();

			AddFirma(ret);
			AddPerson1(ret);
			AddPerson2(ret);

			return ret;
		}

		private void AddFirma(List<string> list) {
			if (!ExistFirma()) {
				return;
			}

			// Splits on CR and LF separately and removes empty entries, so a CRLF line break does
			// not produce a blank name. Each line of the company text becomes its own name.
			var names =
				firmaAdresse.Firma.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			list.AddRange(names);
		}

		private void AddPerson1(List<string> list) {
			AddPerson(list, firmaAdresse.Vorname, firmaAdresse.Nachname);
		}

		private void AddPerson2(List<string> list) {
			AddPerson(list, firmaAdresse.Vorname2, firmaAdresse.Nachname2);
		}

		private bool ExistFirma() {
			return ExistPerson(firmaAdresse.Firma);
		}

		private bool ExistPerson(string text) {
			return !string.IsNullOrEmpty(text);
		}

		/// <summary>
		/// A person is added only when the surname is non-empty; a first name on its own is
		/// ignored. Trim removes the leading space when the first name is null or empty, for
		/// example null + " " + "Meier" gives "Meier".
		/// </summary>
		private void AddPerson(List<string> list, string vorname, string nachname) {
			if (!ExistPerson(nachname)) {
				return;
			}

			var name = (vorname + " " + nachname).Trim();
			list.Add(name);
		}

		/// <summary>
		/// Adds nothing and returns null for a null or empty value. The callers here ignore the
		/// returned element.
		/// </summary>
		private XElement AddTo(XElement element, string name, string value) {
			if (string.IsNullOrEmpty(value)) {
				return null;
			}

			var newElement = new XElement(name, value);
			element.Add(newElement);

			return newElement;
		}
	}
}
