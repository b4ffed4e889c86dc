/*
 * Raises tracking, gameplay, scene and ability events through a woken AssignmentTrackingHandler
 * and checks which active objectives move. Most tests use Track to accept one assignment of the
 * objectives and wake the handler, then raise events and read Status. The tests cover matching by
 * enemy tag, type, mission, mode and agent, levels that never go lower, per-mission resets, reward
 * unlocks from assignment names, and that nothing reacts after OnDestroy.
 */
using Core.Loading;
using Core.Messaging;
using Pawn.Agents;
using Pawn.Effects.Abilities;
using Pawn.Enemies;
using Research.ConcreteObjectives;
using Tracking;
using Xunit;

namespace Research.Tests
{
    public class TrackingTests : ResearchTest
    {
        [Fact]
        public void AbilityChanged_SetsTheLevelOfTheSameAbility_NeverLower_CompleteAtMaxOrTargetLevel()
        {
            var gatlingGun = Asset<Ability>("GatlingGun", ("maxLevel", 3));
            var maxLevel = Asset<AbilityLevelObjective>("GatlingGun_Max", ("ability", gatlingGun));
            // With checkForMaxLevelInstead false, the target is level 2; the objective above
            // relies on the default and needs MaxLevel 3.
            var targetLevel = Asset<AbilityLevelObjective>("GatlingGun_Two", ("ability", gatlingGun), ("checkForMaxLevelInstead", false), ("targetLevel", 2));
            // A different ability asset with the same maxLevel, which it never reaches here.
            var other = Asset<AbilityLevelObjective>("LaserOrb_Max", ("ability", Asset<Ability>("LaserOrb", ("maxLevel", 3))));
            Track(maxLevel, targetLevel, other);
            var controller = new AbilityController();

            controller.SetLevel(gatlingGun, 2);
            // Status takes the level itself: 2 of 3, not yet complete.
            Assert.Equal(2, maxLevel.Status);
            Assert.False(maxLevel.Completed);
            Assert.True(targetLevel.Completed);

            controller.SetLevel(gatlingGun, 1);
            // The controller stores level 1, but the objective keeps 2.
            Assert.Equal(2, maxLevel.Status);

            controller.SetLevel(gatlingGun, 3);
            Assert.True(maxLevel.Completed);
            Assert.Equal(0, other.Status);
        }

        [Fact]
        public void EnemyLootCollected_CountsLootOfTheObjectivesType()
        {
            var objective = Asset<EnemyLootObjective>("Loot_EnergyCores", ("enemyLootType", EnemyLootType.EnergyCore), ("targetAmount", 5));
            Track(objective);

            // GunPart is ignored; only EnergyCore counts.
            TrackingMessageBus.InvokeEnemyLootCollected((int)EnemyLootType.GunPart);
            TrackingMessageBus.InvokeEnemyLootCollected((int)EnemyLootType.EnergyCore);

            Assert.Equal(1, objective.Status);
        }

        [Fact]
        public void PickupCollected_CountsPickupsOfTheType_OrAnyForAll()
        {
            var health = Asset<CollectPickupsObjective>("Pickups_Health", ("resourceType", ResourcePickupType.Health), ("targetAmount", 5));
            var all = Asset<CollectPickupsObjective>("Pickups_All", ("resourceType", ResourcePickupType.All), ("targetAmount", 5));
            Track(health, all);

            TrackingMessageBus.InvokePickupCollected(ResourcePickupType.Experience);
            TrackingMessageBus.InvokePickupCollected(ResourcePickupType.Health);

            Assert.Equal(1, health.Status);
            // Experience counts only for All; Health counts for both, so All stands at 2.
            Assert.Equal(2, all.Status);
        }

        [Fact]
        public void ResourceCollected_AddsTheValueToItsType_AndNeverToAll()
        {
            var currency = Asset<CollectResourceObjective>("Collect_Currency", ("resourceType", ResourcePickupType.Currency), ("targetAmount", 500));
            var all = Asset<CollectResourceObjective>("Collect_All", ("resourceType", ResourcePickupType.All), ("targetAmount", 500));
            Track(currency, all);

            // An All value adds to neither objective, and the All objective does not take Currency
            // either.
            TrackingMessageBus.InvokeResourceCollected(ResourcePickupType.All, 40f);
            TrackingMessageBus.InvokeResourceCollected(ResourcePickupType.Currency, 120.7f);

            // 120.7 becomes 120: the fraction is dropped, not rounded.
            Assert.Equal(120, currency.Status);
            Assert.Equal(0, all.Status);
        }

        [Fact]
        public void MissionCleared_CountsMissionsOfTheMissionOrAny_WithTheRequiredModes()
        {
            // No mission and no modes set: every cleared mission counts.
            var any = Asset<CompleteMissionsObjective>("Missions_Any", ("targetAmount", 5));
            var paris = Asset<CompleteMissionsObjective>("Missions_Paris", ("mission", MissionId.Paris), ("targetAmount", 5));
            var berlin = Asset<CompleteMissionsObjective>("Missions_Berlin", ("mission", MissionId.Berlin), ("targetAmount", 5));
            var horde = Asset<CompleteMissionsObjective>("Missions_Horde", ("hordeMode", true), ("targetAmount", 5));
            var night = Asset<CompleteMissionsObjective>("Missions_Night", ("nightMode", true), ("targetAmount", 5));
            var elite = Asset<CompleteMissionsObjective>("Missions_Elite", ("eliteMode", true), ("targetAmount", 5));
            Track(any, paris, berlin, horde, night, elite);

            // The flags are horde, night and elite in that order, so this Paris run counts for
            // Any, Paris and Night.
            TrackingMessageBus.InvokeMissionCleared((int)MissionId.Paris, false, true, false);
            Assert.Equal(new[] { 1, 1, 0, 0, 1, 0 }, new[] { any.Status, paris.Status, berlin.Status, horde.Status, night.Status, elite.Status });

            TrackingMessageBus.InvokeMissionCleared((int)MissionId.Berlin, true, false, true);
            // Berlin with horde and elite: Night stays at 1, and Any reaches 2 because extra modes
            // never stop an objective without them.
            Assert.Equal(new[] { 2, 1, 1, 1, 1, 1 }, new[] { any.Status, paris.Status, berlin.Status, horde.Status, night.Status, elite.Status });
        }

        [Fact]
        public void MissionCleared_CompletesTheVictoryOfTheCurrentAgentOnly()
        {
            var current = Asset<AgentVictoryObjective>("Victory_Vex", ("agent", Asset<Agent>("Vex", ("id", 1))));
            var other = Asset<AgentVictoryObjective>("Victory_Mara", ("agent", Asset<Agent>("Mara", ("id", 2))));
            PlayerPreferences.currentAgent = 1;
            Track(current, other);

            // Any mission clears the current agent's victory at once; Mara's id 2 does not match.
            TrackingMessageBus.InvokeMissionCleared((int)MissionId.Atlantis, false, false, false);

            Assert.True(current.Completed);
            Assert.False(other.Completed);
        }

        [Fact]
        public void EnemyKilled_CountsTerminateObjectivesWhoseTagIsAmongTheKilled()
        {
            var elites = Asset<TerminateObjective>("Terminate_Elites", ("enemyTag", EnemyTag.Elite), ("targetAmount", 5));
            var bosses = Asset<TerminateObjective>("Terminate_Bosses", ("enemyTag", EnemyTag.Boss), ("targetAmount", 5));
            Track(elites, bosses);

            // One kill list counts Elites once; Boss is not in it.
            TrackingMessageBus.InvokeEnemyKilled(new[] { (int)EnemyTag.Regular, (int)EnemyTag.Elite });

            Assert.Equal(1, elites.Status);
            Assert.Equal(0, bosses.Status);
        }

        [Fact]
        public void LevelUp_SetsTheLevelOfTheCurrentAgentOrOfNoAgent_NeverLower()
        {
            var anyAgent = Asset<AgentLevelObjective>("Level_Any", ("targetLevel", 4));
            var current = Asset<AgentLevelObjective>("Level_Vex", ("agent", Asset<Agent>("Vex", ("id", 1))), ("targetLevel", 4));
            var other = Asset<AgentLevelObjective>("Level_Mara", ("agent", Asset<Agent>("Mara", ("id", 2))), ("targetLevel", 4));
            PlayerPreferences.currentAgent = 1;
            Track(anyAgent, current, other);

            GameplayMessageBus.InvokeLevelUp(4);
            GameplayMessageBus.InvokeLevelUp(2);

            // No agent counts for any agent; the later 2 leaves 4 standing; Mara's id 2 does not
            // match.
            Assert.Equal(new[] { 4, 4, 0 }, new[] { anyAgent.Status, current.Status, other.Status });
            Assert.True(current.Completed);
        }

        [Fact]
        public void SceneLoading_ResetsOnlyIncompleteObjectivesThatResetEveryMission()
        {
            var reset = Asset<TerminateObjective>("Terminate_Reset", ("resetEveryMission", true), ("targetAmount", 3));
            var completed = Asset<CollectPickupsObjective>("Pickups_Reset", ("resetEveryMission", true));
            var kept = Asset<EnemyLootObjective>("Loot_Kept", ("targetAmount", 3));
            Track(reset, completed, kept);
            reset.IncrementProgress();
            completed.IncrementProgress();
            kept.IncrementProgress();

            MessageBus.InvokeOnSceneLoading();

            // The 1-of-3 reset objective drops to 0; the completed one keeps 1; the incomplete one
            // without resetEveryMission keeps 1.
            Assert.Equal(new[] { 0, 1, 1 }, new[] { reset.Status, completed.Status, kept.Status });
        }

        [Fact]
        public void SubmitAssignment_UnlocksTheRewardThatItsNameNames()
        {
            // The reward is chosen from this name.
            var assignment = NewAssignment("Augmentations_GatlingGun");
            var holder = Holder(1, assignment);
            holder.AcceptAssignment(assignment);
            Wake(holder);
            var unlocks = 0;
            TrackingMessageBus.UnlockAugGatlingGun += () => unlocks++;

            holder.SubmitAssignment(assignment);
            // Both calls together give exactly one unlock event.
            AssignmentMessageBus.InvokeOnSubmitAssignment(assignment);

            Assert.True(PlayerPreferences.isAugUnlockedGatlingGun);
            Assert.Equal(1, unlocks);
        }

        [Fact]
        public void OnlyActiveObjectivesMove_AndNothingAfterOnDestroy()
        {
            var tracked = Asset<TerminateObjective>("Terminate_Tracked", ("enemyTag", EnemyTag.Elite), ("targetAmount", 5));
            var inactive = Asset<TerminateObjective>("Terminate_Inactive", ("enemyTag", EnemyTag.Elite), ("targetAmount", 5));
            // Named after a reward so that the last assert shows no unlock after OnDestroy.
            var active = NewAssignment("Weapons_MissileRain", tracked);
            // The second assignment is held but never accepted, so its objective must not move.
            var holder = Holder(2, active, NewAssignment("Inactive", inactive));
            holder.AcceptAssignment(active);
            var handler = Wake(holder);

            TrackingMessageBus.InvokeEnemyKilled(new[] { (int)EnemyTag.Elite });
            Assert.Equal(1, tracked.Status);
            Assert.Equal(0, inactive.Status);

            Destroy(handler);
            TrackingMessageBus.InvokeEnemyKilled(new[] { (int)EnemyTag.Elite });
            AssignmentMessageBus.InvokeOnSubmitAssignment(active);

            // After Destroy, neither the kill nor the submit event reaches the handler.
            Assert.Equal(1, tracked.Status);
            Assert.False(PlayerPreferences.isWeaponUnlockedMissileRain);
        }
    }
}
