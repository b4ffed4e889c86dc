/*
 * Objective that completes once the referenced assignment has been submitted. It is hidden in game
 * and keeps no progress of its own.
 */
using UnityEngine;

namespace Research.ConcreteObjectives
{
    [CreateAssetMenu(menuName = "Pellevia/Assignments/AcquireUnlockableObjective", fileName = "AcquireUnlockableObjective")]
    public class AcquireUnlockableObjective : Objective
    {
        [SerializeField] private Assignment assignment;
        
        public override bool Completed => assignment.Submitted;
        public override bool ShowInGame => false;
        public override ObjectiveType Type => ObjectiveType.AcquireUnlockable;
    }
}
