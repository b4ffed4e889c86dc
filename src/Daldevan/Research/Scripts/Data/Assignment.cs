/*
 * Defines an editor-created assignment asset with localized text, a sprite, a category and
 * objectives. Its progress is not stored on the asset. In-progress and submitted checks look up
 * the asset's name in PlayerPreferences collections, and completion comes from its objectives.
 */
using Core.Loading;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

namespace Research
{
	[CreateAssetMenu(menuName = "Pellevia/Assignments/Assignment", fileName = "Assignment_", order = 0)]
	public class Assignment : ScriptableObject
	{
		[SerializeField] public LocalizedString title = default;
		[SerializeField] public LocalizedString description = default;
		[SerializeField] public Sprite sprite = default;
		[SerializeField] public AssignmentCategory assignmentCategory = default;
		[SerializeField] public List<Objective> objectives = new List<Objective>();

		public bool InProgress => PlayerPreferences.activeAssignments.Contains(name);

		/// <summary>
		/// True only if every objective reports Completed, so an assignment with no objectives
		/// counts as completed.
		/// </summary>
		public bool Completed
		{
			get
			{
				foreach (var objective in objectives)
					if (!objective.Completed)
						return false;

				return true;
			}
		}

		public bool Submitted => PlayerPreferences.submittedAssignments.Contains(name);

		public enum AssignmentCategory
		{
			All, Weapons, Modules, Augmentations, Ultimates, Skills
		}
	}
}
