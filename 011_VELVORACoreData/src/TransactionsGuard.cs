/*
 * Process-wide static flag for one transaction at a time: Begin throws while the flag is set, and
 * End clears it.
 */
using System;

namespace VELVORA.Core.Data
{
    public class TransactionsGuard
    {
        public static bool IsActive { get; private set; }

        public static void Begin()
        {
            if (IsActive)
            {
                throw new Exception("Es besteht bereits eine Transaktion.");
            }
            IsActive = true;
        }
        public static void End()
        {
            IsActive = false;
        }
    }
}
