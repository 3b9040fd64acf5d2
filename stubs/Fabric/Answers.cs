// Stands for Fabric Answers, an analytics service not reachable here: each event logs one line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogLevelEnd(string levelName, double score, bool success)
        {
            Debug.Log("[answers] level end " + levelName + " score=" + score + " success=" + success);
        }

        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes)
        {
            Debug.Log("[answers] " + eventName + Attributes(customAttributes));
        }

        public static void LogContentView(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        {
            Debug.Log("[answers] content view " + contentName + " " + contentType + " " + contentId + Attributes(customAttributes));
        }

        static string Attributes(Dictionary<string, object> attributes)
        {
            return " " + string.Join(", ", attributes.Select(p => p.Key + "=" + p.Value));
        }
    }
}
