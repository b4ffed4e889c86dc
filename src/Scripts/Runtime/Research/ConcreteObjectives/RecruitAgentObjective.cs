/*
 * Defines a one-step objective that is hidden in game, whose completion mirrors a referenced
 * agent's unlock flag.
 */
using Pawn.Agents;
using UnityEngine;

namespace Research.ConcreteObjectives {
    [CreateAssetMenu(fileName = "RecruitAgentObjective", menuName = "Pellevia/Assignments/RecruitAgentObjective")]
    public class RecruitAgentObjective : Objective {
        public override ObjectiveType Type    => ObjectiveType.RecruitAgent;
        public override bool          ShowInGame => false;
        public override bool          Completed  => agent.isUnlocked;

        [SerializeField] private Agent agent;

        /// <summary>
        /// Status is derived: 1 when the agent is unlocked, otherwise 0. The setter discards every
        /// write, so nothing can override the flag.
        /// </summary>
        public override int Status {
            get => agent.isUnlocked ? 1 : 0;
            set {}
        }
    }
}
