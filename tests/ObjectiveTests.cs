/*
 * Tests objective progress: status kept in PlayerPreferences.objectives under the objective's
 * name, one status-update event per change, clamping at the target, progress strings, and
 * objectives whose completion comes from an agent or an assignment.
 */
using Core.Loading;
using Pawn.Agents;
using Research.ConcreteObjectives;
using Xunit;

namespace Research.Tests
{
    public class ObjectiveTests : ResearchTest
    {
        [Fact]
        public void Status_IsKeptUnderTheObjectivesName_AndEachChangeRaisesAStatusUpdate()
        {
            var objective = Asset<TerminateObjective>("Terminate_Elites", ("targetAmount", 3));
            var updates = 0;
            AssignmentMessageBus.OnUpdateAssignmentStatus += () => updates++;

            // No status is saved yet, and ObjectiveStatuses reads a missing name as 0.
            Assert.Equal(0, objective.Status);
            objective.IncrementProgress(2);

            Assert.Equal(2, PlayerPreferences.objectives["Terminate_Elites"]);
            Assert.Equal(2, objective.Status);
            // One increment of 2 raises a single update.
            Assert.Equal(1, updates);
        }

        [Fact]
        public void IncrementProgress_StopsAtTheTarget_AndResetProgressGoesBackToZero()
        {
            var objective = Asset<TerminateObjective>("Terminate_Elites", ("targetAmount", 4));

            objective.IncrementProgress();
            // 1 of 4 gives 0.25.
            Assert.Equal(0.25f, objective.Progress);
            Assert.Equal("(1/4)", objective.ProgressString);
            Assert.False(objective.Completed);

            // 1 + 10 stops at 4, not 11.
            objective.IncrementProgress(10);
            Assert.Equal("(4/4)", objective.ProgressString);
            Assert.True(objective.Completed);

            objective.ResetProgress();
            Assert.Equal(0, objective.Status);
        }

        [Fact]
        public void GetProgressString_ShowsAResourceObjectivesProgressInGameOnly()
        {
            var resource = Asset<CollectResourceObjective>("Collect_Currency", ("targetAmount", 500));
            var pickups = Asset<CollectPickupsObjective>("Collect_Pickups", ("targetAmount", 2));

            // A resource objective shows an empty string outside the game and its count inside it;
            // a pickup objective shows its count either way.
            Assert.Equal("", resource.GetProgressString(false));
            Assert.Equal("(0/500)", resource.GetProgressString(true));
            Assert.Equal("(0/2)", pickups.GetProgressString(false));
        }

        [Fact]
        public void RecruitAgentObjective_FollowsItsAgent_AndAcquireUnlockableObjective_ItsAssignment()
        {
            var agent = Asset<Agent>("Agent_Vex");
            var recruit = Asset<RecruitAgentObjective>("Recruit_Vex", ("agent", agent));
            var assignment = NewAssignment("Augmentations_GatlingGun");
            var acquire = Asset<AcquireUnlockableObjective>("Acquire_GatlingGun", ("assignment", assignment));
            var holder = Holder(1, assignment);
            holder.AcceptAssignment(assignment);

            Assert.False(recruit.Completed);
            Assert.False(acquire.Completed);

            agent.isUnlocked = true;
            holder.SubmitAssignment(assignment);

            // Completion follows the agent's isUnlocked flag with no increment, and Status reads
            // 1.
            Assert.True(recruit.Completed);
            Assert.Equal(1, recruit.Status);
            // Completes once its assignment is submitted.
            Assert.True(acquire.Completed);
        }
    }
}
