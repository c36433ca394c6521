/*
 * Declares IAgent, an interface in ASTERS with no members.
 */
namespace ASTERS
{
    public interface IAgent
    {
    }
}
