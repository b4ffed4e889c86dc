/*
 * Counting objective for collected pickups. Each pickup adds one, and a resourceType of All lets
 * pickups of every type count.
 */
using Tracking;
using UnityEngine;

namespace Research.ConcreteObjectives
{
    [CreateAssetMenu(menuName = "Pellevia/Assignments/CollectPickupsObjective", fileName = "CollectPickupsObjective")]
    public class CollectPickupsObjective : ProgressObjective
    {
        [SerializeField] public ResourcePickupType resourceType;

        public override ObjectiveType Type => ObjectiveType.CollectPickups;
    }
}
