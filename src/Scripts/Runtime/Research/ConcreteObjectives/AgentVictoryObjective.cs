/*
 * Objective for winning a mission with the given agent. Any Status above zero counts as completed,
 * so a single victory is enough.
 */
using Pawn.Agents;
using UnityEngine;

namespace Research.ConcreteObjectives
{
    [CreateAssetMenu(menuName = "Pellevia/Assignments/AgentVictoryObjective", fileName = "AgentVictoryObjective")]
    public class AgentVictoryObjective : Objective
    {
        [SerializeField] public Agent agent;

        public override bool Completed => Status > 0;
        public override ObjectiveType Type => ObjectiveType.AgentVictory;
    }
}
