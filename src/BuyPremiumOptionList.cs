/*
 * Creates one BuyPremiumOption under this object at Start for each index from 0 to
 * BuyPremiumOptions.Count - 1, initializing each option before parenting it.
 */
using UnityEngine;
using Model.BuyPremium;

public class BuyPremiumOptionList : MonoBehaviour
{
    public GameObject buyPremiumOptionPrefab;

    void Start()
    {
        for (int i = 0; i < BuyPremiumOptions.Count; i++)
        {
            GameObject newOption = Instantiate(buyPremiumOptionPrefab);
            newOption.GetComponent<BuyPremiumOption>().Initialize(i);
            newOption.transform.SetParent(transform, false);
        }
    }
}
