/*
 * Counting objective for amounts of one collected resource type; objectives set to All never gain
 * progress. Its progress text appears only in game.
 */
using Tracking;
using UnityEngine;

namespace Research.ConcreteObjectives
{
    [CreateAssetMenu(menuName = "Pellevia/Assignments/CollectResourceObjective", fileName = "CollectResourceObjective")]
    public class CollectResourceObjective : ProgressObjective
    {
        [SerializeField] public ResourcePickupType resourceType;

        public override ObjectiveType Type => ObjectiveType.CollectResource;
        public override bool ShowProgressInGameOnly => true;
    }
}
