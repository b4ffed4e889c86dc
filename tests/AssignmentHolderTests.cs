/*
 * Tests the holder's lifecycle against the saved names in PlayerPreferences: accepting, refusing,
 * dismissing, submitting, rebuilding active lists from saved names, and printing names. Each test
 * builds fresh assets with the ResearchTest helpers, and the base constructor has already emptied
 * the saved lists.
 */
using System;
using System.IO;
using Core.Loading;
using Research.ConcreteObjectives;
using Xunit;

namespace Research.Tests
{
    public class AssignmentHolderTests : ResearchTest
    {
        [Fact]
        public void AcceptAssignment_SavesTheNameAndMakesItActive()
        {
            var assignment = NewAssignment("A", Asset<TerminateObjective>("A_Terminate"));
            var holder = Holder(1, assignment);

            holder.AcceptAssignment(assignment);

            // The saved list holds the assignment's name, not the asset.
            Assert.Equal(new[] { "A" }, PlayerPreferences.activeAssignments);
            Assert.True(assignment.InProgress);
            Assert.Equal(new[] { assignment }, holder.ActiveAssignments);
        }

        [Fact]
        public void AcceptAssignment_RefusesWithoutFreeSlot_InProgress_OrNotHeld()
        {
            var first = NewAssignment("A");
            var second = NewAssignment("B");
            var holder = Holder(2, first, second);

            // An assignment the holder does not hold is ignored, and a second accept of A adds
            // nothing.
            holder.AcceptAssignment(NewAssignment("NotHeld"));
            holder.AcceptAssignment(first);
            holder.AcceptAssignment(first);
            Assert.Equal(new[] { "A" }, PlayerPreferences.activeAssignments);

            // The saved names are shared, so A already fills this new holder's single slot, and
            // second is refused.
            var full = Holder(1, first, second);
            full.AcceptAssignment(second);
            Assert.Equal(new[] { "A" }, PlayerPreferences.activeAssignments);
        }

        [Fact]
        public void DismissAssignment_RemovesTheActiveName()
        {
            var assignment = NewAssignment("A");
            var holder = Holder(1, assignment);
            holder.AcceptAssignment(assignment);

            holder.DismissAssignment(assignment);

            Assert.Empty(PlayerPreferences.activeAssignments);
            Assert.Empty(holder.ActiveAssignments);
            // Dismissing only removes the name; it does not mark the assignment submitted.
            Assert.False(assignment.Submitted);
        }

        [Fact]
        public void SubmitAssignment_MovesACompletedOneFromActiveToSubmitted()
        {
            var objective = Asset<TerminateObjective>("A_Terminate");
            var assignment = NewAssignment("A", objective);
            var holder = Holder(1, assignment);
            holder.AcceptAssignment(assignment);
            // One increment completes an objective with the default target.
            objective.IncrementProgress();

            holder.SubmitAssignment(assignment);

            Assert.Empty(PlayerPreferences.activeAssignments);
            Assert.Equal(new[] { "A" }, PlayerPreferences.submittedAssignments);
            Assert.True(assignment.Submitted);
        }

        [Fact]
        public void SubmitAssignment_RefusesOneWithAnIncompleteObjective()
        {
            var done = Asset<TerminateObjective>("A_Done");
            // A_Open is never incremented, and that single incomplete objective blocks submission.
            var assignment = NewAssignment("A", done, Asset<TerminateObjective>("A_Open"));
            var holder = Holder(1, assignment);
            holder.AcceptAssignment(assignment);
            done.IncrementProgress();

            holder.SubmitAssignment(assignment);

            Assert.Equal(new[] { "A" }, PlayerPreferences.activeAssignments);
            Assert.False(assignment.Submitted);
        }

        [Fact]
        public void ActiveAssignmentsAndObjectives_AreRebuiltFromSavedNames_AndAnUnknownNameIsLoggedAndSkipped()
        {
            var first = Asset<TerminateObjective>("A_Terminate");
            var second = Asset<EnemyLootObjective>("A_Loot");
            var assignment = NewAssignment("A", first, second);
            var holder = Holder(2, assignment, NewAssignment("B"));
            // Missing comes first, to show that an unknown name is skipped without losing the
            // names after it.
            PlayerPreferences.activeAssignments.AddRange(new[] { "Missing", "A" });
            var error = new StringWriter();
            var standardError = Console.Error;
            // Debug.LogError writes to Console.Error; it is restored in finally so a failed assert
            // cannot leave stderr redirected.
            Console.SetError(error);
            try
            {
                Assert.Equal(new[] { assignment }, holder.ActiveAssignments);
                // Objectives come in the order of the assignment's list.
                Assert.Equal(new Objective[] { first, second }, holder.ActiveObjectives);
            }
            finally
            {
                Console.SetError(standardError);
            }

            Assert.Contains("'Missing'", error.ToString());
        }

        [Fact]
        public void PrintNames_LogsEveryAssignmentAndEveryObjectiveOfTheHolder()
        {
            var holder = Holder(1,
                NewAssignment("A", Asset<TerminateObjective>("A_Terminate")),
                NewAssignment("B", Asset<EnemyLootObjective>("B_Loot"), Asset<AgentLevelObjective>("B_Level")));
            var output = new StringWriter();
            var standardOutput = Console.Out;
            Console.SetOut(output);
            try
            {
                holder.PrintAssignmentNames();
                holder.PrintObjectiveNames();
            }
            finally
            {
                Console.SetOut(standardOutput);
            }

            // Each name is printed tab-indented, quoted and followed by a comma and "\n", all in
            // one Debug.Log call whose WriteLine adds Environment.NewLine.
            Assert.Equal("\t\t\t\"A\",\n\t\t\t\"B\",\n" + Environment.NewLine
                + "\t\t\t\"A_Terminate\",\n\t\t\t\"B_Loot\",\n\t\t\t\"B_Level\",\n" + Environment.NewLine, output.ToString());
        }
    }
}
