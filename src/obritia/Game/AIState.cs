/*
 * Lists the AI behaviour states, numbered implicitly from zero upward.
 */
namespace obritia.Game
{
    public enum AIState
    {
        e_Spawning,
        e_Idle,
        e_Chase,
        e_Attack,
        e_AttackIdle,
    }
}
