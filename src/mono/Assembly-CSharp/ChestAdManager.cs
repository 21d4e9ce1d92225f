using UnityEngine;

public class ChestAdManager : MonoBehaviour
{
    private ChestManager chestManager;

    private void Awake()
    {


    }


    public void ShowExtraKeyAdd()
    {



    }

    private void OnExtraKeysEventFinish()
    {



    }
}
