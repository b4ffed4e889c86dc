/*
 * Defines an editor-creatable progress objective of type EnemyLoot, with one serialized
 * EnemyLootType naming the loot kind it concerns.
 */
using UnityEngine;

namespace Research.ConcreteObjectives {
    [CreateAssetMenu(fileName = "EnemyLootObjective", menuName = "Pellevia/Assignments/EnemyLootObjective")]
    public class EnemyLootObjective : ProgressObjective {
        public override ObjectiveType Type => ObjectiveType.EnemyLoot;

        [SerializeField] public EnemyLootType enemyLootType;
    }
}
