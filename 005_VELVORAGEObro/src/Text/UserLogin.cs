/*
 * Decides whether a name and password may enter the application and records the signed-in user on
 * the shared parameter object. VerifyAccess passes at once when that object is already marked
 * verified, as AssignUserByFingerprint leaves it on success. Otherwise CheckPassword handles one
 * fixed supervisor name apart from database users. A database user passes by auto-login, by having
 * no stored password or by a matching password, and each of these logs an analytics event. Stored
 * passwords go through a rolling XOR routine, which CryptPassword uses for writing and GetUserPwd
 * for reading.
 */
using VELVORA.Core;
using VELVORA.Core.Extensions;
using VELVORA.Core.NLog;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Text;
using NLog;

namespace VELVORA.GEObüro.Text
{
    public class UserLogin
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IGEObüroParameter parameter;
        private readonly IBenutzerRepository benutzerRepository;

        public UserLogin(IGEObüroParameter parameter, IBenutzerRepository benutzerRepository)
        {
            this.benutzerRepository = benutzerRepository;
            this.parameter = parameter;
        }


        public bool VerifyAccess(string user, string passwort)
        {
            return parameter.UserVerified || CheckPassword(user, passwort);
        }

        /// <summary>
        /// On a hit this sets the login ID, the name and the verified flag, so a later VerifyAccess
        /// succeeds without a password; on a miss the parameter is left unchanged.
        /// </summary>
        public bool AssignUserByFingerprint(Guid fingerprintGuid)
        {
            int? userId = benutzerRepository.GetBenutzerId(fingerprintGuid);

            if (userId.HasValue)
            {
                parameter.UserIdLogin = userId.Value;
                parameter.UserName = benutzerRepository.GetName(userId.Value);
                parameter.UserVerified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The supervisor entry is compared with a value built at call time and signs in with ID 0.
        /// Other users count as existing when the repository returns an id of 0 or more. The three
        /// checks short-circuit, so only the first one that passes logs its event. The name is
        /// written whenever the user exists, even when the check fails, but the login ID only on
        /// success.
        /// </summary>
        public bool CheckPassword(string user, string passwortEingabe)
        {
            var success = false;

            if (IsSupervisor(user))
            {
                var passwortMaster = new string(GetPwd());
                success = (passwortEingabe == passwortMaster);
                if (success && parameter is not null)
                {
                    Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Auth, p => p.Method = "SuperUser");
                    parameter.UserName = " VELVORA";
                    parameter.UserIdLogin = 0;
                }
            }
            else
            {
                benutzerRepository.GetBenutzerDaten(user, out var id, out var name, out var passwordFromDb);

                if (BenutzerExistInDatenbank(id))
                {
                    if (AutoLogin(user)
                        || KeinPasswortVorhanden(passwordFromDb)
                        || PasswortStimmtÜberein(passwortEingabe, passwordFromDb))
                    {
                        parameter.UserIdLogin = id;
                        success = true;
                    }

                    parameter.UserName = name;
                }
            }

            return success;
        }

        private static bool IsSupervisor(string user)
        {
            return user == " velvora";
        }

        private bool BenutzerExistInDatenbank(int id)
        {
            return id > -1;
        }

        /// <summary>
        /// A blank entry is rejected before decoding. Both sides are uppercased, which matches
        /// CryptPassword uppercasing before it encodes.
        /// </summary>
        private bool PasswortStimmtÜberein(string passwortEingabe, string passwordFromDb)
        {
            if (string.IsNullOrWhiteSpace(passwortEingabe))
                return false;
            var passwort = GetUserPwd(passwordFromDb);
            var pwEqual = (passwortEingabe?.ToUpper() == passwort?.ToUpper());

            if (pwEqual)
            {
                Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Auth, p => p.Method = "Manuell");
            }
            return pwEqual;
        }

        private bool KeinPasswortVorhanden(string pw)
        {
            var result = string.IsNullOrWhiteSpace(pw);
            if (result)
            {
                Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Auth, p => p.Method = "NoPassword");
            }
            return result;
        }

        private bool AutoLogin(string user)
        {
            bool autoLoginErlaubt = IsAutoLoginErlaubt(user);
            if (autoLoginErlaubt)
            {
                Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Auth, p => p.Method = "AutoLogin");
            }
            return autoLoginErlaubt;
        }

        /// <summary>
        /// Needs three things: the name equals the operating-system account name, ignoring case;
        /// that account is not blocked; and either the global auto-login setting is on or the user
        /// has no stored password.
        /// </summary>
        public bool IsAutoLoginErlaubt(string user)
        {
            return IsSystemUser(user)
                        && !IsGesperrt(user)
                        && (IsAutoLoginActive() || !HasUserPassword(user));
        }

        private bool HasUserPassword(string username)
        {
            return !string.IsNullOrWhiteSpace(benutzerRepository.GetPassword(username));
        }

        public bool IsSystemUser(string user)
        {
            return user.ToUpper() == GetSystemUser().ToUpper();
        }

        private string GetSystemUser()
        {
            return Environment.UserName;
        }

        private bool IsAutoLoginActive()
        {
            return GEObüroMain.GBEinstellungen.AutoLogin;
        }

        /// <summary>
        /// crypt_text undoes itself, so it decodes here as well. The result is cut at the first
        /// NUL, which crypt_text writes for any result above 255.
        /// </summary>
        private string GetUserPwd(string password)
        {
            string t = crypt_text(password);
            for (int len = 0; len < t.Length; len++)
                if (t[len] == 0)
                {
                    t = t.Substring(0, len);
                    break;
                }
            return t;
        }

        private char[] GetPwd()
        {
            char[] pwd = (typeof(UserLogin).Name + DateTime.Now.Minute).ToCharArray();
            pwd[pwd.Length - 1] = '*';

            return pwd;
        }

        /// <summary>
        /// Failures while encoding or writing are logged at debug level and reported as false.
        /// </summary>
        public bool ChangePassword(string passwort)
        {
            try
            {
                var s_passwort = CryptPassword(passwort);

                return WritePasswordToDb(s_passwort);
            }
            catch (Exception e)
            {
                LogWriter.Debug(Logger, this, (string)null, e, "ChangePassword");
                return false;
            }
        }

        private bool WritePasswordToDb(string s)
        {
            return benutzerRepository.SetPassword(parameter.UserID, s);
        }

        /// <summary>
        /// After a "0x" prefix, each encoded character becomes two hex digits followed by "00":
        /// code 0x41 gives "4100", so codes 0x41 and 0x42 give "0x41004200". Codes never exceed
        /// 255, so two digits always suffice.
        /// </summary>
        private string CryptPassword(string passwort)
        {
            var c = crypt_text(passwort.ToUpper()).ToCharArray();
            var res = @"0x";
            foreach (char ch in c)
                res += (0 + ch).ToString("x2") + "00";

            return res;
        }
        /// <summary>
        /// Each character is XORed with a running byte key. The key starts at a fixed value and
        /// then becomes the low byte of input plus output plus one. Input plus output is the same
        /// whether encoding or decoding, so applying the routine twice restores any text whose
        /// codes stay within 255.
        /// </summary>
        private string crypt_text(string text)
        {
            byte a = 0xEE;
            StringBuilder s = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                int i = c ^ a;
                if (i > 255)
                {
                    s.Append('\0');
                }
                else
                {
                    s.Append((char)i);
                }

                a = (byte)(c + i + 1);
            }
            return s.ToString();
        }

        /// <summary>
        /// A null name falls back to the operating-system account name, as in IsGesperrt.
        /// </summary>
        public bool ExistsUser(string userName = null)
        {
            if (userName == null) { userName = GetSystemUser(); }
            return benutzerRepository.ExistsUser(userName);
        }
        public bool IsGesperrt(string userName = null)
        {
            if (userName == null) { userName = GetSystemUser(); }
            return benutzerRepository.IsGesperrt(userName);
        }
        public bool IsNotfallLogin()
        {
            return !benutzerRepository.HasAnyUserLizenzActive();
        }

        public bool IsAnmeldenAlsFremdUserErlaubt()
        {
            return benutzerRepository.IsAnmeldenAlsFremdUserErlaubt(GetSystemUser());
        }
    }
}
