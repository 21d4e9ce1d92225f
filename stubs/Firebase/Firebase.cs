// Stand-in for Firebase (Firebase, Firebase.Analytics): dependencies are available on the device; analytics events are logged, not sent.
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("FirebaseApp.CheckAndFixDependenciesAsync()");
            // The task is already completed, so any continuation on it runs without waiting.
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters) =>
            Debug.Log($"FirebaseAnalytics.LogEvent({name}, {string.Join(", ", parameters.Select(p => p.ToString()))})");
    }

    public class Parameter
    {
        private readonly string _name;
        private readonly string _value;

        public Parameter(string parameterName, string parameterValue)
        {
            _name = parameterName;
            _value = parameterValue;
        }

        public override string ToString() => _name + "=" + _value;
    }
}
