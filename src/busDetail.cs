using System;

/// <summary>
/// Inspector data of one bike; id is what BusData saves once the bike is unlocked.
/// </summary>
[Serializable]
public class busDetail
{
    public int id;
    public bool isUnlock;
}
