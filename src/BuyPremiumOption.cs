/*
 * One entry in the premium currency shop. Initialize stores the option index and fills the amount,
 * bonus and price texts from BuyPremiumOptions, and a click starts the purchase for that index.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.BuyPremium;
using Utility;

public class BuyPremiumOption : MonoBehaviour
{
    public Text premiumAmount;
    public Text bonus;
    public Text cost;
    int optionId;

    public void Initialize(int optionId)
    {
        this.optionId = optionId;

        premiumAmount.text = string.Format("x {0}", NiceNumber.Print(BuyPremiumOptions.GetPremiumAmount(optionId)));
        // The bonus is the inverse of the factor minus one, shown as a whole percent: a factor of
        // 0.8 gives 1.25 - 1, which displays as a 25% bonus.
        bonus.text = string.Format("{0:0}% bonus", ((1f / BuyPremiumOptions.GetPremiumBonus(optionId) - 1f) * 100f));
        cost.text = BuyPremiumOptions.GetPremiumCost(optionId);
    }

    public void OnClick()
    {
        try
        {
            BuyPremiumOptions.Buy(optionId);
        }
        catch(System.Exception e)
        {
            // A failed purchase start is shown to the player in the message window instead of
            // propagating out of the click handler.
            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Error", "Buy error : " + e.Message);
        }
    }

    void OnEnable()
    {
        cost.text = BuyPremiumOptions.GetPremiumCost(optionId);
    }
}
