using UnityEngine;

/// <summary>
/// Rating prompt.
/// </summary>
public class UIFiveStarDialog : MonoBehaviour {

    public void ClickNo()
    {
        SingletonUnity<UITopMenu>.Prop_0.CloseDialog();
    }

    public void ClickoK()
    {
        SingletonUnity<UITopMenu>.Prop_0.CloseDialog();
        // Records that the player accepted, so the prompt is not shown again.
        PlayerDataManager.SetShowFiveStarState(1);
        SingletonDontDestoryUnity<GameManger>.Prop_0.DirectToMarket();
        SingletonDontDestoryUnity<GameManger>.Prop_0.FlurrySend(GameManger.string_34);
    }

    public void CloseDialog()
    {
        Destroy(this.gameObject);
    }
}
