/*
 * Walks an XML document, parsed once in the constructor, with a cursor made of two parts.
 * currentKnoten is the element whose children are iterated, and currentElement is the selected
 * child, where null means before the first child. GotoFirstElement and GotoNextElement move among
 * children, EnterKnotenElement and LeaveKnotenElement move down and up a level, and Navigate jumps
 * along a relative path. Several methods first call PrepareKnoten or PrepareElement, which move an
 * unset cursor to the root or onto the first child, so a fresh instance can be used without
 * calling Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Xml
{
    public class XmlNavigator
    {
        public string Xml 
        {
            // Serializes the whole tree from the root, including changes made through XElements
            // handed out by GetElement.
            get { return rootElement.ToString(); }
        }

        /// <summary>
        /// Null until the first navigation or Reset; PrepareKnoten then falls back to the root.
        /// </summary>
        private XElement currentKnoten;
        private XElement currentElement;
        private readonly XElement rootElement;

        public XmlNavigator(string xml)
        {
            this.rootElement = XElement.Parse(xml);
        }

        private void PrepareKnoten()
        {
            if (!ExistKnoten())
                Reset();
        }

        private void PrepareElement()
        {
            if (!ExistElement())
                GotoNextElement(null);
        }

        public bool GotoNextElement(String name)
        {
            PrepareKnoten();

            // If no later child matches, currentElement becomes null, so the next call starts
            // again from the first child of the Knoten.
            this.currentElement = GetNextElemente()
                .FirstOrDefault(element => IsElementName(element, name));

            return ExistElement();
        }

        private IEnumerable<XElement> GetNextElemente()
        {
            if (!ExistElement()) 
                return this.currentKnoten.Elements();

            return this.currentElement.ElementsAfterSelf();
        }

        private bool ExistKnoten()
        {
            return this.currentKnoten != null;
        }

        private bool ExistElement()
        {
            return this.currentElement != null;
        }

        public bool IsKnoten()
        {
            return ExistElement() && this.currentElement.Elements().Count() > 0;
        }

        public void EnterKnotenElement()
        {
            if (ExistElement())
            {
                this.currentKnoten = this.currentElement;
                this.currentElement = null;
            }
        }

        public bool LeaveKnotenElement()
        {
            if (ExistKnoten() && !IsRoot())
            {
                // The Knoten being left becomes the current element, so a following
                // GotoNextElement continues with its next sibling.
                this.currentElement = this.currentKnoten;
                this.currentKnoten = this.currentKnoten.Parent;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void SetKnotenAsElement()
        {
            // Unlike EnterKnotenElement there is no check: with no current element the Knoten
            // becomes null, and the next PrepareKnoten resets the cursor to the root.
            this.currentKnoten = this.currentElement;
            this.currentElement = null;
        }

        private bool IsRoot()
        {
            return this.currentKnoten == this.rootElement;
        }

        public int GetLevel()
        {
            // The root counts as level 1, so a Knoten two levels below it gives 3. A Knoten must
            // be set, since the loop follows Parent until it reaches the root.
            int result = 1;

            XElement knoten = this.currentKnoten;

            while (knoten != this.rootElement)
            {
                knoten = knoten.Parent;
                result++;
            }

            return result;
        }

        public void Reset()
        {
            this.currentKnoten = rootElement;
            this.currentElement = null;
        }

        public bool GotoFirstElement(string name)
        {
            PrepareKnoten();
            this.currentElement = this.currentKnoten.Elements().FirstOrDefault(x => IsElementName(x, name));

            return this.ExistElement();
        }

        private bool IsElementName(XElement element, string name)
        {
            // A null or empty name matches any element; otherwise local names are compared
            // ignoring case, so "flur" matches Flur.
            return String.IsNullOrEmpty(name) || String.Compare(element.Name.LocalName, name, true) == 0;
        }

        public bool Navigate(string[] pfadItems, int index)
        {
            // Starts from the current element, selecting the first child of the Knoten if none is
            // selected.
            PrepareElement();

            var ele = this.currentElement;

            foreach (var name in pfadItems)
            {
                if (name == "..")
                    ele = ele.Parent;
                else
                    ele = ele.Elements(name).ElementAt(index);
            }

            if (ele != null)
            {
                // The target becomes the new Knoten with no element selected, ready for
                // GotoFirstElement or GotoNextElement.
                this.currentKnoten = ele;
                this.currentElement = null;
            }

            return ele != null;
        }

        public int GetElementAnzahl()
        {
            if (this.currentElement == null)
                return 0;

            // Counts only those children of the current element that have no children themselves.
            return this.currentElement.Elements().Count(x => x.Elements().Count() == 0);
        }

        public XElement GetElement(string name)
        {
            PrepareKnoten();
            PrepareElement();

            // A null name returns the selected element; any other name looks up the first child of
            // the Knoten with that exact name, regardless of the selection.
            if (name == null) return this.currentElement;

            return this.currentKnoten.Element(name);
        }

        public string GetElementAttribute(string name)
        {
            PrepareKnoten();
            PrepareElement();
            var result = this.currentElement.Attribute(name);

            return result == null ? null : result.Value;
        }

        public string GetElementName(string attributeName = "Name")
        {
            // An empty attribute name or a missing attribute falls back to the element's local
            // name. This getter does not prepare the cursor, so an element must already be
            // selected.
            var result = String.IsNullOrEmpty(attributeName) ? null : this.currentElement.Attribute(attributeName);

            return result != null ? result.Value : this.currentElement.Name.LocalName;
        }

        public int ElementCount()
        {
            return ExistKnoten() ? this.currentKnoten.Elements().Count() : 0;
        }
    }
}
