/*
 * On start, replaces this object's UILabel text with the localization for m_key.
 */
using UnityEngine;

public class LangaugeLocalize : MonoBehaviour {
	public string m_key;
	void Start () {
		string txt = this.transform.GetComponent<UILabel>().text;

		string localizedText = LocalizationText.GetLocalizeTextByKey(m_key, txt);
		this.transform.GetComponent<UILabel>().text = localizedText;
	}
}
