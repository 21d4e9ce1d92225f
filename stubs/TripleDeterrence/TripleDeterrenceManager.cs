// Stand-in for the TripleDeterrence signing service: each signing call is logged, nothing leaves the device.
using UnityEngine;

public class TripleDeterrenceManager
{
    public static TripleDeterrenceManager Instance { get; } = new TripleDeterrenceManager();

    public void Sign3(int step) => Debug.Log($"TripleDeterrenceManager.Sign3({step})");

    public void Sing2(int step) => Debug.Log($"TripleDeterrenceManager.Sing2({step})");

    public void Sign4(int step, string tag) => Debug.Log($"TripleDeterrenceManager.Sign4({step}, {tag})");
}
