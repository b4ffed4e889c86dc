/*
 * Ability asset whose MaxLevel defaults to 1 unless set per asset.
 */
using UnityEngine;

namespace Pawn.Effects.Abilities
{
    public class Ability : ScriptableObject
    {
        [SerializeField] private int maxLevel = 1;

        public int MaxLevel => maxLevel;
    }
}
