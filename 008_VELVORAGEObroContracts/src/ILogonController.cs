/*
 * Login controller holding user name, password, error text and a fingerprint flag. It offers Init,
 * Verify and Exit, a Verified event and an IsUserVerified check.
 */
using System;

namespace VELVORA.GEObüro.Contracts
{
    public interface ILogonController
    {
        string Error { get; set; }
        bool IsFingerprintVorhanden { get; set; }
        string Password { get; set; }
        string UserName { get; set; }
        string Version { get; }
        event Action Verified;
        void Exit();
        void Init();
        void Verify();
        bool IsUserVerified();
    }
}
