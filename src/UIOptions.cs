/*
 * Options dialog with four toggles. Each click flips one stored setting in PlayerDataManager, then
 * UpdateState redraws all four from the stored values, so the labels show what was saved rather
 * than a local copy. The music toggle also stops or restarts the menu music. The two notification
 * toggles use slots 0 and 1.
 */
using UnityEngine;

public class UIOptions : MonoBehaviour
{
    public UISprite MusicSprite;
    public UILabel MusicLabel;
    public UISprite SoundSprite;
    public UILabel SoundLabel;
    public UISprite NotificationSprite;
    public UILabel NotificationLabel;
    public UISprite NotificationSprite2;
    public UILabel NotificationLabel2;

    public void ClickCredits()
    {
        object[] dialogParams = new object[]
        {
        10
        };
        SingletonUnity<MenuUIManager>.Instance.OpenDialog(null, null, dialogParams);
    }

    public void ClickMusic()
    {
        PlayerDataManager.SaveMusic(!PlayerDataManager.ReadMusic());
        UpdateState();
        // The setting is read again after saving, so the audio follows the stored value.
        if (!PlayerDataManager.ReadMusic())
        {
            SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.BG_MUSIC_MENU);
            return;
        }
        SingletonDontDestoryUnity<AudioManager>.Instance.PlayMusic(AudioManager.BG_MUSIC_MENU, true, 1f);
    }

    public void ClickNotify()
    {
        PlayerDataManager.SaveNotification(0, !PlayerDataManager.ReadNotification(0));
        UpdateState();
    }

    public void ClickNotify2()
    {
        PlayerDataManager.SaveNotification(1, !PlayerDataManager.ReadNotification(1));
        UpdateState();
    }

    public void ClickSound()
    {
        PlayerDataManager.SaveSound(!PlayerDataManager.ReadSound());
        UpdateState();
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void OpenDialog()
    {
        NGUITools.SetActive(gameObject, true);
        // Refreshes on open so the labels match the stored settings.
        UpdateState();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void UpdateState()
    {
        // Sprite and colour are the same in both branches of every toggle; only the ON or OFF text
        // changes.
        if (PlayerDataManager.ReadMusic())
        {
            MusicSprite.spriteName = "btn_whrite";
            MusicLabel.text = LocalizationText.GetLocalizeTextByKey("BtnON");
            MusicLabel.color = Color.black;
        }
        else
        {
            MusicSprite.spriteName = "btn_whrite";
            MusicLabel.text = LocalizationText.GetLocalizeTextByKey("BtnOFF");
            MusicLabel.color = Color.black;
        }
        if (PlayerDataManager.ReadSound())
        {
            SoundSprite.spriteName = "btn_whrite";
            SoundLabel.text = LocalizationText.GetLocalizeTextByKey("BtnON");
            SoundLabel.color = Color.black;
        }
        else
        {
            SoundSprite.spriteName = "btn_whrite";
            SoundLabel.text = LocalizationText.GetLocalizeTextByKey("BtnOFF");
            SoundLabel.color = Color.black;
        }
        if (PlayerDataManager.ReadNotification(0))
        {
            NotificationSprite.spriteName = "btn_whrite";
            NotificationLabel.text = LocalizationText.GetLocalizeTextByKey("BtnON");
            NotificationLabel.color = Color.black;
        }
        else
        {
            NotificationSprite.spriteName = "btn_whrite";
            NotificationLabel.text = LocalizationText.GetLocalizeTextByKey("BtnOFF");
            NotificationLabel.color = Color.black;
        }
        if (PlayerDataManager.ReadNotification(1))
        {
            NotificationSprite2.spriteName = "btn_whrite";
            NotificationLabel2.text = LocalizationText.GetLocalizeTextByKey("BtnON");
            NotificationLabel2.color = Color.black;
            return;
        }
        NotificationSprite2.spriteName = "btn_whrite";
        NotificationLabel2.text = LocalizationText.GetLocalizeTextByKey("BtnOFF");
        NotificationLabel2.color = Color.black;
    }
}
