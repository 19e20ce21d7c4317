/*
 * An XML serializer that limits the column options written or read to the one named "Printable".
 * Saving and loading both receive the same ShouldSerializeColumnOption predicate, so the two
 * directions filter alike and stay consistent.
 */
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;

namespace VELVORA.Core.Forms.Settings
{
    public class PrintableXmlSerializer : XmlXtraSerializer
    {
        protected override SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj)
        {
            return new OptionsColumnSerializeHelper(GetRootObject(rootObj, useRootObj),
                ShouldSerializeColumnOption);
        }

        protected override DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj)
        {
            var realRootObject = GetRootObject(rootObj, useRootObj);
            var context = new OptionsColumnSerializerContext(ShouldSerializeColumnOption);
            return new DeserializeHelper(realRootObject, true, context);
        }

        /// <summary>
        /// When useRootObj is false the helpers get a null root instead of rootObj.
        /// </summary>
        private object GetRootObject(object rootObj, bool useRootObj)
        {
            if (!useRootObj)
                return null;
            return rootObj;
        }

        private bool ShouldSerializeColumnOption(string name)
        {
            // Exact, case-sensitive match, so "printable" or any other option name is filtered
            // out.
            return "Printable" == name;
        }
    }
}
