/*
 * Objective that completes once the recorded agent level reaches targetLevel. The Status setter
 * keeps the larger value, so a lower level reported later never undoes progress.
 */
using Pawn.Agents;
using UnityEngine;

namespace Research.ConcreteObjectives
{
    [CreateAssetMenu(menuName = "Pellevia/Assignments/AgentLevelObjective", fileName = "AgentLevelObjective")]
    public class AgentLevelObjective : Objective
    {
        [SerializeField] public Agent agent;
        [SerializeField] private int targetLevel;
        
        public override bool Completed => Status >= targetLevel;
        public override int Status { set => base.Status = Mathf.Max(Status, value); }
        public override ObjectiveType Type => ObjectiveType.AgentLevel;
    }
}
