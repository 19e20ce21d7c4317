/*
 * Declares message sending: Logon by window handle, recipients, attachments, Send, Reset and
 * Logoff.
 */
using System;

namespace VELVORA.Core.Contracts
{
public interface IMapi
{
    void AddRecip(string name, string addr, MapiRecipientType type);
    void Attach(string filepath);
    void Logoff();
    void Logon(IntPtr hwnd);
    void Reset();
    bool Send(string sub, string txt, bool bearbeiten);

    
}

public enum MapiRecipientType
{
    /// <summary>
    /// Members start at 1, so default(MapiRecipientType) is 0 and matches none of them.
    /// </summary>
    To = 1,
    Cc = 2,
    Bcc = 3,

}
}
