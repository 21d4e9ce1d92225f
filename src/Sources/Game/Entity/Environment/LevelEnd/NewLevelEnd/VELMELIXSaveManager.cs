/*
 * Reads a PlayerPrefs int, or 0 if the key is missing, and converts it to T; a T that cannot be
 * converted throws.
 */
using System;
using UnityEngine;

public class VELMELIXSaveManager
{
    public T Load<T>(string key) => (T)Convert.ChangeType(PlayerPrefs.GetInt(key), typeof(T));
}
