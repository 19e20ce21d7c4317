/*
 * Declares one step that returns a select string with a where part added.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface ICondition
    {

        string AddWhereTo(string select);

    }

}
