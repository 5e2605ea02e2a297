/*
 * Rating prompt: OK closes it, sets the five-star state to 1, opens the store page and logs a rate
 * event; No only closes it.
 */
using UnityEngine;

public class UIFiveStarDialog : MonoBehaviour {

    public void ClickNo()
    {
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
    }

    public void ClickoK()
    {
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
        PlayerDataManager.SetShowFiveStarState(1);
        SingletonDontDestoryUnity<GameManger>.Instance.DirectToMarket();
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_RATE);
    }

    public void CloseDialog()
    {
        Destroy(this.gameObject);
    }
}
