/*
 * Defines an editor-creatable progress objective of type Terminate, holding one serialized
 * EnemyTag that selects the enemies it concerns.
 */
using Pawn.Enemies;
using UnityEngine;

namespace Research.ConcreteObjectives {
    [CreateAssetMenu(fileName = "TerminateObjective", menuName = "Pellevia/Assignments/TerminateObjective")]
    public class TerminateObjective : ProgressObjective {
        public override ObjectiveType Type => ObjectiveType.Terminate;

        [SerializeField] public EnemyTag enemyTag;
    }
}
