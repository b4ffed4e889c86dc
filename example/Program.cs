// Plays Unity's part for the research scripts: makes the assets that a designer makes with the
// Create menu, wakes the AssignmentTrackingHandler, and raises the events that the game raises.
using System.Reflection;
using Core.Loading;
using Core.Messaging;
using Pawn.Agents;
using Pawn.Effects.Abilities;
using Pawn.Enemies;
using Research;
using Research.ConcreteObjectives;
using Tracking;
using UnityEngine;

// Includes NonPublic so private serialized fields such as Ability.maxLevel can be set;
// Type.GetField still skips private fields declared on a base class.
const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

// Creates the asset, names it, then sets each listed field by name; a misspelt name makes GetField
// return null, so SetValue throws NullReferenceException.
T Asset<T>(string name, params (string field, object value)[] fields) where T : ScriptableObject, new()
{
    var asset = ScriptableObject.CreateInstance<T>();
    // The name matters, because PlayerPreferences saves assignments and objective statuses under
    // it.
    asset.name = name;
    foreach (var (field, value) in fields)
        typeof(T).GetField(field, Fields).SetValue(asset, value);
    return asset;
}

// Id 1 matches PlayerPreferences.currentAgent set below, so LevelUp counts for this agent's level
// objective.
var agent = Asset<Agent>("Agent_Vex", ("id", 1), ("isUnlocked", true));
var gatlingGun = Asset<Ability>("GatlingGun", ("maxLevel", 3));
var gatlingGunAssignment = Asset<Assignment>("Augmentations_GatlingGun");
gatlingGunAssignment.objectives.AddRange(new Objective[]
{
    Asset<TerminateObjective>("Terminate_Elites", ("enemyTag", EnemyTag.Elite), ("targetAmount", 3)),
    Asset<CollectPickupsObjective>("Collect_Pickups", ("resourceType", ResourcePickupType.All), ("targetAmount", 2)),
    Asset<CompleteMissionsObjective>("Complete_Paris", ("mission", MissionId.Paris)),
    Asset<AgentLevelObjective>("Agent_Level", ("agent", agent), ("targetLevel", 5)),
    Asset<AbilityLevelObjective>("GatlingGun_MaxLevel", ("ability", gatlingGun)),
});
var reviveAssignment = Asset<Assignment>("Skills_Revive");
reviveAssignment.objectives.AddRange(new Objective[]
{
    Asset<EnemyLootObjective>("Loot_EnergyCores", ("enemyLootType", EnemyLootType.EnergyCore), ("targetAmount", 5)),
    Asset<CollectResourceObjective>("Collect_Currency", ("resourceType", ResourcePickupType.Currency), ("targetAmount", 500), ("resetEveryMission", true)),
});
// Two slots, so both assignments below can be active at once.
var holder = Asset<AssignmentHolder>("AssignmentHolder", ("maxActiveAssignmentSlots", 2));
holder.allAssignments.AddRange(new[] { gatlingGunAssignment, reviveAssignment });

var handler = new AssignmentTrackingHandler();
typeof(AssignmentTrackingHandler).GetField("assignmentHolder", Fields).SetValue(handler, holder);
// The holder is set before Awake, as Unity fills serialized fields before calling Awake.
typeof(AssignmentTrackingHandler).GetMethod("Awake", Fields).Invoke(handler, null);

void PrintObjectives(string when)
{
    Debug.Log(when);
    foreach (var objective in holder.ActiveObjectives)
        Debug.Log($"  {objective.name}: status {objective.Status} {objective.ProgressString} complete: {objective.Completed}");
}

// Set before any event, so agent objectives compare against agent 1.
PlayerPreferences.currentAgent = agent.id;
holder.AcceptAssignment(gatlingGunAssignment);
holder.AcceptAssignment(reviveAssignment);

// Each kill list contains Elite, so Terminate_Elites reaches 3 of 3.
for (var i = 0; i < 3; i++)
    TrackingMessageBus.InvokeEnemyKilled(new[] { (int)EnemyTag.Regular, (int)EnemyTag.Elite });
// Both pickups count toward Collect_Pickups, whose type All accepts any pickup type, giving 2 of
// 2.
TrackingMessageBus.InvokePickupCollected(ResourcePickupType.Health);
TrackingMessageBus.InvokePickupCollected(ResourcePickupType.Experience);
TrackingMessageBus.InvokeEnemyLootCollected((int)EnemyLootType.EnergyCore);
// Adds 120, with the fraction dropped, so Collect_Currency stands at 120 of 500.
TrackingMessageBus.InvokeResourceCollected(ResourcePickupType.Currency, 120.5f);
TrackingMessageBus.InvokeMissionCleared((int)MissionId.Paris, false, false, false);
GameplayMessageBus.InvokeLevelUp(5);
// AbilityChanged is static, so a fresh controller still reaches the handler; level 3 equals the
// ability's maxLevel.
new AbilityController().SetLevel(gatlingGun, 3);
PrintObjectives("After the mission:");

// Collect_Currency resets every mission and is incomplete, so it drops back to 0; the rest keep
// their progress.
MessageBus.InvokeOnSceneLoading();
PrintObjectives("After the next scene load:");

TrackingMessageBus.UnlockAugGatlingGun += () => Debug.Log("Unlock event: Gatling Gun augmentation");
holder.SubmitAssignment(gatlingGunAssignment);
// Both the holder call and the bus event are made, as in the unlock test; the reward follows from
// the assignment's name.
AssignmentMessageBus.InvokeOnSubmitAssignment(gatlingGunAssignment);
Debug.Log($"Submitted: {gatlingGunAssignment.Submitted}, isAugUnlockedGatlingGun: {PlayerPreferences.isAugUnlockedGatlingGun}");

// After OnDestroy the handler no longer reacts to events.
typeof(AssignmentTrackingHandler).GetMethod("OnDestroy", Fields).Invoke(handler, null);
