/*
 * Raises the scene-loading event; with no subscribers, nothing happens.
 */
using System;

namespace Core.Messaging
{
    public static class MessageBus
    {
        public static Action OnSceneLoading;
        public static void InvokeOnSceneLoading() => OnSceneLoading?.Invoke();
    }
}
