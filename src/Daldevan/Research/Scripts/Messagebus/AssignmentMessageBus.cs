/*
 * Static relay for assignment UI events. Callers raise each event through its Invoke method, which
 * does nothing when no handler is attached. Most handlers are public Action fields, so any code
 * may assign or replace them outright. Only the category tab change is a C# event, which limits
 * outside code to subscribing and unsubscribing.
 */
using System;

namespace Research
{
	public static class AssignmentMessageBus
	{
		public static Action<Assignment> OnPreviewAssignment;
		public static void InvokeOnPreviewAssignment(Assignment assignment) => OnPreviewAssignment?.Invoke(assignment);
		public static Action OnAcceptPreviewedAssignment;
		public static void InvokeOnAcceptPreviewedAssignment() => OnAcceptPreviewedAssignment?.Invoke();
		public static event Action<Assignment.AssignmentCategory> OnChangeAssignmentCategoryTab;
		public static void InvokeOnChangeAssignmentCategoryTab(Assignment.AssignmentCategory assignmentCategory) => OnChangeAssignmentCategoryTab?.Invoke(assignmentCategory);
		public static Action<Assignment> OnDismissAssignment;
		public static void InvokeOnDismissAssignment(Assignment assignment) => OnDismissAssignment?.Invoke(assignment);
		public static Action<Assignment> OnSubmitAssignment;
		public static void InvokeOnSubmitAssignment(Assignment assignment) => OnSubmitAssignment?.Invoke(assignment);
		public static Action OnUpdateAssignmentStatus;
		public static void InvokeOnUpdateAssignmentStatus() => OnUpdateAssignmentStatus?.Invoke();
	}
}
