/*
 * Closes the credits dialog by destroying its object and removing dialog 10.
 */
using UnityEngine;

public class UICreditsDialog : MonoBehaviour {

    public void ClickClose()
    {
        Destroy(this.gameObject);
        SingletonUnity<MenuUIManager>.Instance.RemoveDialog(10);
    }
}
