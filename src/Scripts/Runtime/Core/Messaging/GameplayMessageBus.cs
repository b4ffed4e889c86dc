/*
 * Raises the level-up event; with no subscribers, nothing happens.
 */
using System;

namespace Core.Messaging
{
    public static class GameplayMessageBus
    {
        public static Action<int> LevelUp;
        public static void InvokeLevelUp(int newLevel) => LevelUp?.Invoke(newLevel);
    }
}
