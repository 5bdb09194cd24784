using System;
using UnityEngine;

/// <summary>
/// Static event channel: whoever subscribes hears each state with the object that raised it.
/// </summary>
public static class GameEvents
{
    public static event Action<GameState, MonoBehaviour> onGameEvent;

    public static void callEvent(GameState state, MonoBehaviour sender)
    {
        onGameEvent?.Invoke(state, sender);
    }
}
