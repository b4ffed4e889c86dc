/*
 * Agent asset: an id compared with the current agent, and an unlock flag.
 */
using UnityEngine;

namespace Pawn.Agents
{
    public class Agent : ScriptableObject
    {
        [SerializeField] public int id;
        [SerializeField] public bool isUnlocked;
    }
}
