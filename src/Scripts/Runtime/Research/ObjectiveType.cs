/*
 * Lists objective kinds with implicit values 0 to 9, so inserting a member renumbers every member
 * after it.
 */
namespace Research
{
    public enum ObjectiveType {
        EnemyLoot,
        AbilityLevel,
        RecruitAgent,
        AcquireUnlockable,
        CollectPickups,
        CollectResource,
        CompleteMissions,
        AgentVictory,
        AgentLevel,
        Terminate,
    }
}
