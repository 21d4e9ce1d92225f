using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public event Action<int> OnCoinAdded;

    private int currentCoins;
    private int totalCoins;

    [SerializeField] private UICoinCounter uiCoinCounter;

    void Start()
    {

    }

    public int GetCoinValue() => totalCoins;

    public void SetCoinValue(int value) => totalCoins = value;

    public void AddCoin(int amount)
    {


    }

    #region Water Level Coin Animation

    public void MoveCoins(int coinAmount,Vector3 origin)
    {


    }

    IEnumerator WaitForInstantiateCoin(int coinAmount,Vector3 origin)
    {
       

        return null;
    }

    #endregion
}
