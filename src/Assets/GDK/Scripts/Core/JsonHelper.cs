using System;
using UnityEngine;

/// <summary>
/// Reads a top-level JSON array, which JsonUtility can't, by wrapping it in an object.
/// </summary>
public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        return JsonUtility.FromJson<Wrapper<T>>("{\"Items\":" + json + "}").Items;
    }

    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
