/*
 * Tracks the player's active and submitted assignments. Saved state is kept as asset names in
 * PlayerPreferences collections and resolved back to assets from allAssignments. Accept, submit
 * and dismiss each check guards, edit those name collections, and then rebuild the cached active
 * lists.
 */
using Core.Loading;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Research
{
	[CreateAssetMenu(menuName = "Pellevia/Assignments/AssignmentHolder", fileName = "AssignmentHolder", order = 0)]
	public class AssignmentHolder : ScriptableObject
	{
		[SerializeField] public List<Assignment> allAssignments = new List<Assignment>();
		private List<Assignment> activeAssignments = new List<Assignment>();
		private List<Objective> activeObjectives = new List<Objective>();

		[SerializeField] private int maxActiveAssignmentSlots = 1;

		/// <summary>
		/// Each read rebuilds both caches, so callers get the same list instances refilled, not
		/// snapshots. This lets the lists follow PlayerPreferences changes made elsewhere.
		/// </summary>
		public List<Assignment> ActiveAssignments { get { RefreshActiveAssignments(); return activeAssignments; }}
		public List<Objective> ActiveObjectives { get { RefreshActiveAssignments(); return activeObjectives; }}

		public int MaxActiveAssignmentSlots => maxActiveAssignmentSlots;
		public bool HasEmptyActiveAssignmentSlot => ActiveAssignments.Count < MaxActiveAssignmentSlots;

		public void AcceptAssignment(Assignment assignment)
		{
			// Ignored when the assignment is already active, every slot is taken, or it is not in
			// allAssignments. With the default of one slot, a second accept is dropped until the
			// first is submitted or dismissed.
			if (assignment.InProgress || !HasEmptyActiveAssignmentSlot || !allAssignments.Contains(assignment))
				return;

			PlayerPreferences.activeAssignments.Add(assignment.name);
			RefreshActiveAssignments();
		}

		public void SubmitAssignment(Assignment assignment)
		{
			if (!assignment.Completed || !allAssignments.Contains(assignment))
				return;

			// Moves the name from the active collection to the submitted one. Whether it may be
			// submitted is judged only from its objectives.
			PlayerPreferences.submittedAssignments.Add(assignment.name);
			PlayerPreferences.activeAssignments.Remove(assignment.name);

			RefreshActiveAssignments();
		}

		public void DismissAssignment(Assignment assignment)
		{
			if (!assignment.InProgress || ActiveAssignments.Count == 0 || !allAssignments.Contains(assignment))
				return;

			PlayerPreferences.activeAssignments.Remove(assignment.name);
			RefreshActiveAssignments();
		}

		/// <summary>
		/// Resolves each stored name to the first asset in allAssignments with that name, and logs
		/// and skips names with no match. It then flattens their objectives in the same order.
		/// </summary>
		private void RefreshActiveAssignments()
		{
			activeAssignments.Clear();
			foreach (string assignmentId in PlayerPreferences.activeAssignments)
			{
				var newAssignment = allAssignments.Where(x => x.name == assignmentId).FirstOrDefault();
				if (newAssignment == null)
					Debug.LogError($"Tried loading assignment '{assignmentId}' but could not be found inside AssignmentHolder!");
				else
					activeAssignments.Add(newAssignment);
			}

			activeObjectives.Clear();
			foreach (var assignment in activeAssignments)
				activeObjectives.AddRange(assignment.objectives);
		}

		public void PrintObjectiveNames()
		{
			var allObjectives = new List<Objective>();
			foreach (var assignment in allAssignments)
			{
				allObjectives.AddRange(assignment.objectives);
			}

			string output = "";
			foreach (var objective in allObjectives)
			{
				// Each name becomes one line, for example an objective named A yields three tabs,
				// then "A" with its quotes, a comma and a newline.
				output += $"\t\t\t\"{objective.name}\",\n";
			}

			Debug.Log(output);
		}

		public void PrintAssignmentNames()
		{
			string output = "";
			foreach (var assignment in allAssignments)
			{
				output += $"\t\t\t\"{assignment.name}\",\n";
			}

			Debug.Log(output);
		}
	}
}
