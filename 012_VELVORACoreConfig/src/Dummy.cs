/*
 * Empty class registered as a shared requirements and initialization implementation.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Config;

internal class Dummy : IRequirements, IInitialization
{
}
