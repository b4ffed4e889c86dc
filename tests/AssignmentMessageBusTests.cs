/*
 * Checks that each research-screen event on AssignmentMessageBus reaches its subscriber with its
 * argument, in the order raised. The base constructor has nulled the bus delegates, so only these
 * handlers record anything.
 */
using System.Collections.Generic;
using Xunit;

namespace Research.Tests
{
    public class AssignmentMessageBusTests : ResearchTest
    {
        [Fact]
        public void ResearchScreenEvents_ReachTheirSubscribers()
        {
            var assignment = NewAssignment("A");
            var received = new List<object>();
            AssignmentMessageBus.OnPreviewAssignment += x => received.Add(("preview", x));
            AssignmentMessageBus.OnAcceptPreviewedAssignment += () => received.Add("accept");
            AssignmentMessageBus.OnChangeAssignmentCategoryTab += x => received.Add(x);
            AssignmentMessageBus.OnDismissAssignment += x => received.Add(("dismiss", x));
            AssignmentMessageBus.OnSubmitAssignment += x => received.Add(("submit", x));
            AssignmentMessageBus.OnUpdateAssignmentStatus += () => received.Add("update");

            AssignmentMessageBus.InvokeOnPreviewAssignment(assignment);
            AssignmentMessageBus.InvokeOnAcceptPreviewedAssignment();
            AssignmentMessageBus.InvokeOnChangeAssignmentCategoryTab(Assignment.AssignmentCategory.Skills);
            AssignmentMessageBus.InvokeOnDismissAssignment(assignment);
            AssignmentMessageBus.InvokeOnSubmitAssignment(assignment);
            AssignmentMessageBus.InvokeOnUpdateAssignmentStatus();

            // Tuples and the boxed enum compare by value, so each recorded entry equals the one
            // expected.
            Assert.Equal(new object[] { ("preview", assignment), "accept", Assignment.AssignmentCategory.Skills, ("dismiss", assignment), ("submit", assignment), "update" }, received);
        }
    }
}
