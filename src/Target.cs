/*
 * Serializable struct holding a target number and a string-to-string gift map.
 */
using System.Collections.Generic;

[System.Serializable]
public struct Target
{
    public int targetValue;
    /// <summary>
    /// A default Target leaves this null, so check before use.
    /// </summary>
    public Dictionary<string, string> gift;
}
