/*
 * Main scene button handlers: Back loads build scene 0, and the shop panel is shown or hidden. The
 * two shop buttons add 10000 gold, with a gold effect, or 10000 experience to the PlayerCtrl
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScenesUI : MonoBehaviour {

    public GameObject Shop;

    public void SwitchMute()
    {
    }
    public void BackButtonDown()
    {
        SceneManager.LoadScene(0);
    }
    public void SettingButtonDown()
    {
    }
    public void OpenShopButtonDown()
    {
        Shop.SetActive(true);
    }
    public void CloseShopButtonDown()
    {
        Shop.SetActive(false);
    }
    public void Shop_GetGold()
    {
        PlayerCtrl.UIAttr.PlayerGold += 10000;
        Instantiate(PlayerCtrl.UIAttr.Gold_Ef);
    }
    public void Shop_GetExp()
    {
        PlayerCtrl.UIAttr.PlayerExp += 10000;
    }
}
