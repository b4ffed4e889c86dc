/*
 * Assignment objective that tracks an ability's level. Status only rises, since the setter keeps
 * the larger of the stored and new values. It completes at the ability's MaxLevel, or at
 * targetLevel when checkForMaxLevelInstead is off.
 */
using UnityEngine;

namespace Research.ConcreteObjectives
{
    [CreateAssetMenu(menuName = "Pellevia/Assignments/AbilityLevelObjective", fileName = "AbilityLevelObjective")]
    public class AbilityLevelObjective : Objective
    {
        [SerializeField] private Pawn.Effects.Abilities.Ability ability;
        [SerializeField] private bool checkForMaxLevelInstead = true;
        [SerializeField] private int targetLevel;
        
        public Pawn.Effects.Abilities.Ability Ability => ability;
        public override bool Completed => (checkForMaxLevelInstead && Status >= ability.MaxLevel) || (!checkForMaxLevelInstead && Status >= targetLevel);
        public override int Status { set => base.Status = Mathf.Max(Status, value); }
        public override ObjectiveType Type => ObjectiveType.AbilityLevel;
    }
}
