/*
 * Static store of parsed command lists keyed by script file name. CommandIniter fills it and
 * CommandSceneController reads it each time a script starts; being static, it outlives scene
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class CommandCache  {
   public static Dictionary<string, List<Command>> commandListCache = new Dictionary<string, List<Command>>();

    public static void CacheCommandList(string key, List<Command> list)
    {
        Debug.Log("key name:"+key);
        foreach (Command comm in list)
        {
            Debug.Log("List:" + comm.commandType);
        }
        // Dictionary.Add throws ArgumentException if this key is already cached.
        commandListCache.Add(key, list);
    }

    public static List<Command> GetCommandList(string key)
    {
        // A name that was never cached throws KeyNotFoundException.
        return commandListCache[key];
    }

    public static bool IsCacheEmpty()
    {
        return commandListCache.Count == 0;
    }
}
