/*
 * Declares State_Interface, an interface in ASTERS with no members.
 */
namespace ASTERS
{
    public interface State_Interface
    {
    }
}
