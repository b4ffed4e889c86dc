/*
 * Keeps this controller's ability levels and, on every SetLevel, raises the static AbilityChanged
 * with the whole list rather than only the changed entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pawn.Effects.Abilities
{
    public class AbilityController : MonoBehaviour
    {
        public static Action<AbilityControllerData> AbilityChanged;

        private readonly AbilityControllerData data = new AbilityControllerData();

        public void SetLevel(Ability ability, int level)
        {
            // Matched by asset reference. The first call adds an entry; later calls overwrite the
            // level, even with a lower one.
            var abilityLevel = data.abilities.Find(x => x.ability == ability);
            if (abilityLevel == null)
                data.abilities.Add(abilityLevel = new AbilityLevel { ability = ability });

            abilityLevel.level = level;
            AbilityChanged?.Invoke(data);
        }

        public class AbilityControllerData
        {
            public List<AbilityLevel> abilities = new List<AbilityLevel>();

            public bool CheckForAbilityName(string abilityName, out AbilityLevel ability)
            {
                // Matched by the ability's name, not its reference, so the first entry with that
                // name wins.
                ability = abilities.Find(x => x.ability.name == abilityName);
                return ability != null;
            }
        }

        public class AbilityLevel
        {
            public Ability ability;
            public int level;
        }
    }
}
