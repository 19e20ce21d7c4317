/*
 * Builds an EmailInfo from an OutlookItem. The sender is taken only for incoming items and the To
 * addresses only for outgoing ones, while Cc and Bcc are always read. Recipient strings are split
 * on semicolons and trimmed. Entries starting with "/o=exchange" or "EX:" are then removed from
 * To, Cc and Bcc, so only plainly readable addresses remain there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.IO
{
  internal class EmailInfoReader
  {
    #region Methoden

    public EmailInfo GetMailInfo(OutlookItem item)
    {
      EmailInfo info = new EmailInfo();

      AddMailInfoVon(info, item);
      AddMailInfoAn(info, item);
      AddMailInfoCc(info, item);
      AddMailInfoBcc(info, item);

      // The Von list is not filtered, so a sender address of either prefix stays in it.
      RemoveExchangeAddresses(info.An);
      RemoveExchangeAddresses(info.Cc);
      RemoveExchangeAddresses(info.Bcc);

      return info;
    }

    private void AddMailInfoVon(EmailInfo info, OutlookItem item)
    {
      if(item.Incoming == false)
        return;

      if(string.IsNullOrEmpty(item.Sender))
        return;

      info.Von.Add(item.Sender);
    }

    private void AddMailInfoAn(EmailInfo info, OutlookItem item)
    {
      if(item.Outgoing == false)
        return;

      if(string.IsNullOrEmpty(item.Recipient))
        return;

      string[] addresses = GetTrimmedAddresses(item.Recipient);
      info.An.AddRange(addresses);
    }

    private void AddMailInfoCc(EmailInfo info, OutlookItem item)
    {
      if(string.IsNullOrEmpty(item.CC))
        return;

      string[] addresses = GetTrimmedAddresses(item.CC);
      info.Cc.AddRange(addresses);
    }

    private void AddMailInfoBcc(EmailInfo info, OutlookItem item)
    {
      if(string.IsNullOrEmpty(item.BCC))
        return;

      string[] addresses = GetTrimmedAddresses(item.BCC);
      info.Bcc.AddRange(addresses);
    }

    private void RemoveExchangeAddresses(List<string> addresses)
    {
      addresses.RemoveAll(address => IsExchangeAddress(address));
    }

    private bool IsExchangeAddress(string address)
    {
      // The prefix test ignores case, so "ex:..." is removed as well.
      return address.StartsWith("/o=exchange", StringComparison.OrdinalIgnoreCase)
             || address.StartsWith("EX:", StringComparison.OrdinalIgnoreCase);
    }

    private string[] GetTrimmedAddresses(string addressString)
    {
      return addressString.Split(";".ToCharArray()).Select(a => a.Trim()).ToArray();
    }
    #endregion
  }
}
