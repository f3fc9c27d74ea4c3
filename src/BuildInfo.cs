/*
 * Turns the executing assembly's version numbers into a build-time string wrapped in prefix and
 * postfix. The string is reached through a tagged BuildInfo in the scene and cached after the
 * first call, so every later call returns the same text.
 */
using System.Reflection;
using UnityEngine;
using System;

public class BuildInfo : MonoBehaviour {

    private static BuildInfo _instance;
    public static BuildInfo instance {
        get {
            if (_instance == null) {
                _instance = Hierarchy.GetComponentWithTag<BuildInfo>();
            }
            return _instance;
        }
    }

    private string _cachedBuildInfoString;

    [SerializeField]
    private string prefix = "Compiled on ";
    [SerializeField]
    private string postfix = string.Empty;
    [SerializeField]
    private string dateFormat = "HH:mm:ss on dd MMMM yyyy";

    public static string GetBuildInfoString() {
        if (instance._cachedBuildInfoString == null) {
            
            Version version         = Assembly.GetExecutingAssembly().GetName().Version;

            DateTime refDate        = new DateTime(2000, 1, 1, 0, 0, 0);
            // Reads the version's build number as whole days and its revision, doubled, as
            // seconds, then adds both to the fixed reference date.
            TimeSpan buildTimeSpan  = new TimeSpan(version.Build, 0, 0, version.Revision * 2);
            DateTime buildDate      = refDate.Add(buildTimeSpan);
            
            instance._cachedBuildInfoString = instance.prefix + buildDate.ToString(instance.dateFormat) + instance.postfix;
        }
        return instance._cachedBuildInfoString;
    }
}
