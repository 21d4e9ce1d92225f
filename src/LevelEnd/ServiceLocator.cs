/*
 * Get returns the first active MonoBehaviour that implements T, or default if there is none; every
 * call scans all loaded objects.
 */
using System.Linq;
using UnityEngine;

namespace SuperPupSystems.Helper
{
    public static class ServiceLocator
    {
        public static T Get<T>() => Object.FindObjectsOfType<MonoBehaviour>().OfType<T>().FirstOrDefault();
    }
}
