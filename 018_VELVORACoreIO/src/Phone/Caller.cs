/*
 * Builds the lookup variants of an incoming call number and reformats a caller ID from the prefix
 * settings of an ICallerParameter. GetPossibleCallIds either takes an address token from the
 * caller name, or strips one known prefix and re-adds every prefix. FormatCallerId strips and/or
 * prepends the configured Amtskennziffer and Ortskennzahl.
 */
using VELVORA.Core.Contracts.Phone;
using System.Collections.Generic;

namespace VELVORA.Core.IO.Phone
{
    public class Caller
    {
        private readonly ICallerParameter callerParameter;
        /// <summary>
        /// GetBaseCallIdFrom checks these in this order, so a longer prefix must stay ahead of any
        /// shorter one it starts with: "0049..." matches "0049" before "00" or "0" can.
        /// </summary>
        private readonly string[] callIdPrefixes = { "+49", "0049", "00", "49", "0" };

        public Caller(ICallerParameter callerParameter)
        {
            this.callerParameter = callerParameter;
        }

        public IEnumerable<string> GetPossibleCallIds(string callID, string callerName)
        {
            List<string> callIds = new List<string>();

            if (this.IsH323Call(callID, callerName))
                callIds.Add(this.GetIpCallIdFrom(callerName));
            else
            {
                callIds.Add(callID);
                // Example: "0301234" matches only "0", giving base "301234" and the variants
                // "+49301234", "0049301234", "00301234", "49301234" and "0301234". The last
                // repeats callID, so the list can hold duplicates.
                string baseCallId = this.GetBaseCallIdFrom(callID);

                if (baseCallId != null)
                {
                    callIds.AddRange(this.CreateCallIdsFrom(baseCallId));
                    string ortsVorwahl = this.callerParameter.Ortskennzahl;
                    // Example: with Ortskennzahl "030", callID "0301234" also yields "1234".
                    if (callID.StartsWith(ortsVorwahl))
                        callIds.Add(callID.Substring(ortsVorwahl.Length));
                }
            }

            return callIds;
        }

        public string FormatCallerId(string callerID)
        {
            string fernAmtskennziffer = this.callerParameter.FernAmtskennziffer;
            string ortsAmtskennziffer = this.callerParameter.OrtsAmtskennziffer;
            // The Fern value wins when it is set. Example: Amtskennziffer "0", Ortskennzahl "30",
            // only AddOrtsKennziffer on: "1234" becomes "301234", then "0301234".
            string amtsKennziffer = !string.IsNullOrWhiteSpace(fernAmtskennziffer) ? fernAmtskennziffer : ortsAmtskennziffer;

            if (this.callerParameter.ReplaceAmt && !string.IsNullOrWhiteSpace(amtsKennziffer) && callerID.StartsWith(amtsKennziffer))
                callerID = callerID.Substring(amtsKennziffer.Length);

            if (this.callerParameter.AddOrtsKennziffer && !string.IsNullOrWhiteSpace(amtsKennziffer) && !callerID.StartsWith(amtsKennziffer))
            {
                var ortsVorwahl = this.callerParameter.Ortskennzahl;
                if (!callerID.StartsWith(ortsVorwahl))
                    callerID = ortsVorwahl + callerID;

                callerID = amtsKennziffer + callerID;
            }

            return callerID;
        }

        private string GetIpCallIdFrom(string callerName)
        {
            string[] callerArray = callerName.Split();
            return callerArray.Length > 1 ? callerArray[1] : callerArray[0];
        }

        private bool IsH323Call(string callID, string callerName)
        {
            // A '.' after the first character marks the ID as an address. An empty caller name
            // keeps it on the number path.
            return callID.IndexOf('.') > 0 && callerName.Length > 0;
        }

        private string GetBaseCallIdFrom(string callId)
        {
            foreach (string prefix in this.callIdPrefixes)
            {
                if (callId.StartsWith(prefix))
                    return callId.Substring(prefix.Length);
            }
            return null;
        }

        private IEnumerable<string> CreateCallIdsFrom(string baseCallId)
        {
            foreach (string prefix in this.callIdPrefixes)
                yield return prefix + baseCallId;
        }
    }
}
