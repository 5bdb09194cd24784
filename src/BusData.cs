using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The unlocked bike ids, saved in PlayerPrefs as one comma-separated string. A saved id stays saved.
/// </summary>
public class BusData
{
    public static readonly BusData _BusInstance = new BusData();

    private const string unlockedBus = "bus";

    public List<int> getUnlockBus()
    {
        List<int> list = new List<int>();
        foreach (string id in PlayerPrefs.GetString(unlockedBus).Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            list.Add(int.Parse(id));
        }
        return list;
    }

    public void unlockBus(int id)
    {
        List<int> list = getUnlockBus();
        if (!list.Contains(id))
        {
            list.Add(id);
            PlayerPrefs.SetString(unlockedBus, string.Join(",", list));
        }
    }
}
