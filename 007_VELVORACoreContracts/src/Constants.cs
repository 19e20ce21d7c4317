/*
 * Holds a single compile-time string constant, PrintNameColumn, with no other members.
 */
namespace VELVORA.Core.Contracts
{
    public class Constants
    {
        public const string PrintNameColumn = "_PrintName";
    }
}
