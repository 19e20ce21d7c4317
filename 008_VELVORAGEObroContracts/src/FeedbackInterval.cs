/*
 * Interval choice whose underlying integers are 0, 30 and 90; casting a member to int yields those
 * numbers.
 */
namespace VELVORA.GEObüro.Contracts
{
    public enum FeedbackInterval
    {
        None,
        Month = 30,
        Quarter = 90
    }
}
