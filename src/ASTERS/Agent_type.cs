/*
 * Lists the agent types of ASTERS; Shoot is the only one.
 */
namespace ASTERS
{
    public enum Agent_type
    {
        Shoot
    }
}
