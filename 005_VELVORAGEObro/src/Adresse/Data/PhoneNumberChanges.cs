/*
 * Carries a phone number change over to related numbers. ApplyChangesTo treats the digits a given
 * number shares with the original as the Stammnummer and the remaining digits as the Durchwahl. It
 * then swaps in the changed number's Stammnummer and keeps the given number's own Durchwahl. A
 * number whose digits equal the original's becomes the changed number, and an original of just "0"
 * makes the changed number supply a new prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Adresse.Data
{
   public class PhoneNumberChanges
   {
      private readonly string originalPhoneNumber, changedPhoneNumber, originalPhoneNumberDigits, changedPhoneNumberDigits;

      public PhoneNumberChanges(string originalPhonenumber, string changedPhonenumber)
      {
         originalPhoneNumber = originalPhonenumber;
         originalPhoneNumberDigits = GetDigitsFrom(originalPhonenumber);
         changedPhoneNumber = changedPhonenumber;
         changedPhoneNumberDigits = GetDigitsFrom(changedPhoneNumber);
      }

      public string ApplyChangesTo(string changingPhoneNumber)
      {
         if (EqualsOriginalPhoneNumber(changingPhoneNumber))
         {
            return changedPhoneNumber;
         }
         // Example: original "0", changed "0711 1230" and changing "45" keep the changed number up
         // to its last "0", giving "0711 12345".
         if (originalPhoneNumberDigits == "0" && changedPhoneNumberDigits.EndsWith("0"))
         {
            return ChangeOfZentrale(changingPhoneNumber);
         }
         // When the original's trailing digits do not also end the changed number, Parse yields no
         // Durchwahl and the number is returned unchanged.
         if (!ExistsOldStammnummerAndDurchwahl(changingPhoneNumber))
         {
            return changingPhoneNumber;
         }
         // Example: original "089 100-10", changed "089 200-10", changing "089 100-20". The shared
         // digits "089100" leave Durchwahl "10", so the new Stammnummer is "089 200-" and the kept
         // Durchwahl is "20", giving "089 200-20".
         return GetNewStammnummer(changingPhoneNumber) + GetNewDurchwahl(changingPhoneNumber);
      }

      private string ChangeOfZentrale(string changingPhoneNumber)
      {
         return changedPhoneNumber.Substring(0, changedPhoneNumber.LastIndexOf("0")) + changingPhoneNumber;
      }

      private string GetNewDurchwahl(string changingPhoneNumber)
      {
         var changingPhoneNumberDigits = GetDigitsFrom(changingPhoneNumber);
         var changingStammnummerDigits = GetStammnummerFromDigits(originalPhoneNumberDigits, changingPhoneNumberDigits);
         var changingStammnummer = GetStammnummerByDurchwahlDigits(changingPhoneNumber, changingPhoneNumberDigits.Remove(0, changingStammnummerDigits.Length));
         return changingPhoneNumber.Remove(0, changingStammnummer.Length);
      }

      private string GetNewStammnummer(string changingPhoneNumber)
      {
         Parse(changingPhoneNumber, out var oldStammnummer, out var oldDurchwahl);
         return GetStammnummerByDurchwahlDigits(changedPhoneNumber, oldDurchwahl);
      }

      private bool ExistsOldStammnummerAndDurchwahl(string changingPhoneNumber)
      {
         Parse(changingPhoneNumber, out string oldStammnummer, out string oldDurchwahl);
         return !string.IsNullOrEmpty(oldStammnummer) && !string.IsNullOrEmpty(oldDurchwahl);
      }

      private void Parse(string changingPhoneNumber, out string oldStammnummer, out string oldDurchwahl)
      {
         string changingPhoneNumberDigits = GetDigitsFrom(changingPhoneNumber);
         // The common digit prefix of the original and changing numbers marks where the
         // Stammnummer ends; the original's remaining digits are its Durchwahl.
         var changingStammnummerDigits = GetStammnummerFromDigits(originalPhoneNumberDigits, changingPhoneNumberDigits);
         var changingDurchwahlDigits = originalPhoneNumberDigits.Remove(0, changingStammnummerDigits.Length);
         oldStammnummer = GetStammnummerByDurchwahlDigits(originalPhoneNumber, changingDurchwahlDigits);
         oldDurchwahl = originalPhoneNumber.Remove(0, oldStammnummer.Length);
         if (!changedPhoneNumberDigits.EndsWith(changingDurchwahlDigits))
         {
            oldDurchwahl = string.Empty;
         }
      }

      private bool EqualsOriginalPhoneNumber(string changingPhoneNumber)
      {
         var changingPhoneNumberDigits = GetDigitsFrom(changingPhoneNumber);
         return originalPhoneNumberDigits.Equals(changingPhoneNumberDigits);
      }

      private string GetDigitsFrom(string phoneNumber)
      {
         List<char> result = new List<char>();
         foreach (char actChar in phoneNumber)
         {
            if (char.IsNumber(actChar))
            {
               result.Add(actChar);
            }
         }
         return string.Join(string.Empty, result);
      }

      private string GetStammnummerFromDigits(string phoneNumber1Digits, string phoneNumber2Digits)
      {
         List<char> list = new List<char>();
         // Stops at the first differing digit or at the end of the shorter string, so "08910010"
         // and "08910020" share "089100".
         for (int i = 0; i < phoneNumber1Digits.Length && i < phoneNumber2Digits.Length && phoneNumber1Digits[i] == phoneNumber2Digits[i]; i++)
         {
            list.Add(phoneNumber1Digits[i]);
         }
         return string.Join(string.Empty, list);
      }

      private string GetStammnummerByDurchwahlDigits(string phoneNumber, string durchwahlDigits)
      {
         string phoneNumberCopy = phoneNumber;
         List<char> temporaryDigits = durchwahlDigits.Reverse().ToList();
         // Strips characters from the end, separators included, until every Durchwahl digit has
         // been matched from the right. For example, "089 100-10" with "10" leaves "089 100-". An
         // empty Durchwahl returns the number unchanged, and digits that are never matched strip
         // it to an empty string.
         while (phoneNumberCopy.Length > 0 && temporaryDigits.Count > 0)
         {
            if (phoneNumberCopy.Last() == temporaryDigits[0])
            {
               temporaryDigits.RemoveAt(0);
            }
            phoneNumberCopy = phoneNumberCopy.Remove(phoneNumberCopy.Length - 1, 1);
         }
         return phoneNumberCopy;
      }
   }
}
