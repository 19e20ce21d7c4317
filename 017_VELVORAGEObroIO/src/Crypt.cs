using System.Security.Cryptography;
using System.Text;

namespace VELVORA.GEObüro.IO;

/// <summary>
/// Signs and verifies with SHA1 and PKCS#1 RSA signatures. Signatures travel as strings encoded
/// with code page 1252.
/// </summary>
internal sealed class Crypt
{
    private static string privateKey;
    private static RSAPKCS1SignatureFormatter rsaFormatter;
    private static Encoding encoding;
    private static RSAPKCS1SignatureDeformatter rsaDeformatter;
    private static SHA1Managed sha1;

    static Crypt()
    {
        privateKey = "<RSAKeyValue>PRIVATE_KEY_PLACEHOLDER</RSAKeyValue>";
        sha1 = new SHA1Managed();
        // The formatter and the deformatter share this one key, so signatures made here verify
        // here.
        var key = new RSACryptoServiceProvider();
        key.FromXmlString(privateKey);
        rsaFormatter = new RSAPKCS1SignatureFormatter(key);
        rsaFormatter.SetHashAlgorithm(nameof(System.Security.Cryptography.SHA1));
        // Text and signature bytes are converted with this code page in both directions. Changing
        // it invalidates stored signatures.
        encoding = Encoding.GetEncoding(1252);
        rsaDeformatter = new RSAPKCS1SignatureDeformatter(key);
        rsaDeformatter.SetHashAlgorithm(nameof(System.Security.Cryptography.SHA1));
    }

    public static string? CreateSignature(string? text)
    {
        if (text == null)
            return null;
        return CreateSignature(encoding.GetBytes(text));
    }

    public static string? CreateFileSignature(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            return null;
        if (!File.Exists(filePath))
            return null;
        // FileShare.ReadWrite allows hashing a file that another process has open for writing.
        using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            var hash = sha1.ComputeHash(fileStream);
            var sign1 = rsaFormatter.CreateSignature(hash);
            return encoding.GetString(sign1);
        }
    }

    /// <summary>
    /// Erstellt eine Signatur für einen Text
    /// </summary>
    /// <param name="data">Die zu signierenden Daten</param>
    /// <returns>Die Signatur</returns>
    public static string? CreateSignature(byte[] data)
    {
        if (data == null)
            return null;
        var hash = sha1.ComputeHash(data);
        var sign1 = rsaFormatter.CreateSignature(hash);
        return encoding.GetString(sign1);
    }

    /// <summary>
    /// Prüft, anhand der Signaur, die Authentizität eines gegebenen Textes
    /// </summary>
    /// <param name="text">Der zu prüfende Text</param>
    /// <param name="signatureText">Die Signatur des Textes</param>
    /// <returns>true, wenn der Text durch die Signatur verifiziert werden konnte, sonst false</returns>
    public static bool ValidateSignature(string? text, string? signatureText)
    {
        // Null text or signature becomes an empty array, so the both-null shortcut of the byte
        // overload is never reached from here.
        var data = text != null ? encoding.GetBytes(text) : new byte[] { };
        var signature = signatureText != null ? encoding.GetBytes(signatureText) : new byte[] { };
        return ValidateSignature(data, signature);
    }

    /// <summary>
    /// Prüft, anhand der Signaur, die Authentizität eines gegebenen Textes
    /// </summary>
    /// <param name="signature">Die Signatur des Textes</param>
    /// <returns>true, wenn der Text durch die Signatur verifiziert werden konnte, sonst false</returns>
    public static bool ValidateSignature(byte[]? daten, byte[]? signature)
    {
        // Only this case returns true without checking a signature.
        if (daten == null && signature == null) //Lizenzdaten amd signature sind nicht vorhanden
        {
            return true;
        }
        var hash = daten != null ? sha1.ComputeHash(daten) : new byte[] { };
        return rsaDeformatter.VerifySignature(hash, signature);
    }
}
