/*
 * Fill updates a row of standing slots from a map of slot index to racer name, and marks the
 * player's slot.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class StandingObject : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private GameObject playerMark;

    public static void Fill(StandingObject[] objects, Dictionary<int, string> standings, int playerIndex)
    {
        for (int i = 0; i < objects.Length; i++)
        {
            // Slot i shows only if standings has key i. For example, keys 0 and 2 show slots 0 and
            // 2 and hide slot 1. A missing key leaves racer null for the next line.
            objects[i].gameObject.SetActive(standings.TryGetValue(i, out string racer));
            objects[i].nameText.text = racer;
            objects[i].playerMark.SetActive(i == playerIndex);
        }
    }
}
