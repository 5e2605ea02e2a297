/*
 * Shows the player's level progress as a bar whose width is frame's x scale times the rate from
 * TopBarLogic, hiding itself when the rate is zero or less.
 */
using UnityEngine;

public class TopBarExperienceBar : MonoBehaviour
{

    public TopBarLogic topBarLogic;
    public Transform frame;
    public float rate;
    // Use this for initialization
    void Start()
    {
        updateData();
        // Applies the width immediately instead of waiting for the first frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (rate <= 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            transform.localScale = new Vector3(frame.localScale.x * rate, transform.localScale.y, transform.localScale.z);
        }
    }

    public void updateData()
    {
        rate = topBarLogic.GetExperienceRate();
        if (rate <= 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
