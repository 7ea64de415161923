/*
 * Runs an in-game shop for two consumable items whose counts are stored in PlayerPrefs under
 * "Itemulti" and "Itemprotect" and paid for from "Money". Opening a buy panel sets IdItem and
 * resets the quantity Bonus to zero. The plus and minus buttons then adjust Bonus, and the buy
 * button opens a confirmation. Confirming sends control by IdItem to the matching purchase method,
 * which charges price times quantity and writes both stock and money back. ShowItem reloads the
 * counts on enable and before each panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ItemBonus : MonoBehaviour
{

    public Text TxtCostUlti;
    public Text TxtCostProtect;
    public Text TxtSumItemUlti;
    public Text TxtSumItemProtect;
    public Text TxtSumItemUltiBuy;
    public Text TxtSumItemProtectBuy;
    public int MaxMoney;
    public int sumProtect;
    public int sumUlti;
    public int CostUlti;
    public int CostProtect;
    public GameObject PaneBuyItem;
    public GameObject UltiView;
    public GameObject ProtectView;
    public int Bonus = 0;
    public Text BonusTxt;
    public int IdItem;

    public GameObject AreYsure;
    private void OnEnable()
    {

        ShowItem();
    }
    public void ShowItem()
    {
        // GetInt returns 0 for a missing key, so a first run shows zero of each item.
        sumUlti = PlayerPrefs.GetInt("Itemulti");
        sumProtect = PlayerPrefs.GetInt("Itemprotect");
        TxtSumItemUlti.text = sumUlti.ToString();
        TxtSumItemProtect.text = sumProtect.ToString();

        // Prices are fixed at 1000 here on every ShowItem call, replacing any value set in the
        // Inspector.
        CostUlti = 1000;
        CostProtect = 1000;
        TxtCostUlti.text = CostUlti.ToString();
        TxtCostProtect.text = CostProtect.ToString();
    }
    public void ShowPanelBuyUlti()
    {
        // IdItem 1 makes BtnYes buy ulti items and 2 makes it buy protect items.
        IdItem = 1;
        ShowItem();
        PaneBuyItem.SetActive(true);
        UltiView.SetActive(true);
        ProtectView.SetActive(false);
        TxtSumItemUltiBuy.text = sumUlti.ToString();
        Bonus = 0;
        BonusTxt.text = "0";
    }
    public void ShowPanelBuyProtect()
    {
        IdItem = 2;
        ShowItem();
        PaneBuyItem.SetActive(true);
        UltiView.SetActive(false);
        ProtectView.SetActive(true);
        TxtSumItemProtectBuy.text = sumProtect.ToString();
        Bonus = 0;
        BonusTxt.text = "0";
    }
    public void Cong()
    {

        Bonus += 1;
        BonusTxt.text = Bonus.ToString();
    }
    public void Tru()
    {
        // Quantity stops at zero, so the total cost charged later is never negative.
        if (Bonus > 0)
        {
            Bonus -= 1;
            
        }
        BonusTxt.text = Bonus.ToString();
    }

    public void BtnBuy()
    {
        AreYsure.SetActive(true);
    }
    public void ExitAreYoySure()
    {
        AreYsure.SetActive(false);
    }
    public void BtnYes()
    {
        // An IdItem other than 1 or 2 buys nothing but still closes the confirmation.
        if(IdItem == 1)
        {
            ItemUltiClick();
        }
        else
            if(IdItem==2)
        {
            ItemProtectClick();
        }
        ExitAreYoySure();

    }
    public void ExitPanelBuy()
    {
        PaneBuyItem.SetActive(false);
    }
    public void ItemProtectClick()
    {
        MaxMoney = PlayerPrefs.GetInt("Money");
        // With 2500 money and Bonus 2 the cost is 2000, which leaves 500. With Bonus 3 the cost is
        // 3000, so nothing happens and no message is shown. Bonus 0 passes and changes nothing.
        if (MaxMoney >= CostProtect * Bonus)
        {
            MaxMoney -= CostProtect * Bonus;
            sumProtect += Bonus;
            TxtSumItemProtect.text = sumProtect.ToString();
            TxtSumItemProtectBuy.text = sumProtect.ToString();
            // The money label is looked up by the object name "money" on every purchase.
            GameObject.Find("money").GetComponent<Text>().text = MaxMoney.ToString();
            PlayerPrefs.SetInt("Money", MaxMoney);
            PlayerPrefs.SetInt("Itemprotect", sumProtect);
        }
    }
    public void ItemUltiClick()
    {
        MaxMoney = PlayerPrefs.GetInt("Money");
        if (MaxMoney >= CostUlti * Bonus)
        {
            MaxMoney -= CostUlti * Bonus;
            sumUlti += Bonus;
            TxtSumItemUlti.text = sumUlti.ToString();
            TxtSumItemUltiBuy.text = sumUlti.ToString();
            GameObject.Find("money").GetComponent<Text>().text = MaxMoney.ToString();
            PlayerPrefs.SetInt("Money", MaxMoney);
            PlayerPrefs.SetInt("Itemulti", sumUlti);
        }
    }
}
