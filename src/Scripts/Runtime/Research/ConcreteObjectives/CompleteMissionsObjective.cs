/*
 * Defines a mission-completion objective creatable from the editor asset menu. It extends the
 * progress-based objective with three mode flags and a target mission.
 */
using UnityEngine;

namespace Research.ConcreteObjectives {
    [CreateAssetMenu(fileName = "CompleteMissionsObjective", menuName = "Pellevia/Assignments/CompleteMissionsObjective")]
    public class CompleteMissionsObjective : ProgressObjective {
        public override ObjectiveType Type    => ObjectiveType.CompleteMissions;

        [SerializeField] public bool hordeMode;
        [SerializeField] public bool nightMode;
        [SerializeField] public bool eliteMode;
        /// <summary>
        /// The default is Any (1000) rather than Paris, which is the enum's zero value.
        /// </summary>
        [SerializeField] public MissionId mission = MissionId.Any;
    }
}
