// Stands in for the game's server (the online database behind FirebaseManager), as the signed-in player
// sees it: a local store of values under slash-separated paths ("reviews" for the reviews of the player's
// garden, "players/<id>" for another player's data), holding what the host's part or a test puts there.
// As over a network, a read answers on a later frame, with the value under the path or null.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameServer
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static void SetValue(string path, object value)
    {
        values[path] = value;
    }

    public static void GetValue(string path, Action<object> onDone)
    {
        object value;
        values.TryGetValue(path, out value);
        GameServerReply reply = new GameObject("GameServerReply").AddComponent<GameServerReply>();
        reply.answer = () => onDone(value);
    }

    public static void Clear()
    {
        values.Clear();
    }
}

// Delivers one answer on the next frame.
public class GameServerReply : MonoBehaviour
{
    internal Action answer;

    void Update()
    {
        Destroy(gameObject);
        answer();
    }
}
