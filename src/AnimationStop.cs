using UnityEngine;

//动画停在指定时间
public class AnimationStop : MonoBehaviour
{
    /// <summary>
    /// Freezes the clip on one pose: it seeks to stopTime, plays, then sets speed to 0 so time no
    /// longer moves.
    /// </summary>
    private Animation cachedAnimation;

    public float stopTime = 0.5f;
    public string animName = "run";     //执行的动画片段

    // Use this for initialization
    void Start()
    {
        if (cachedAnimation == null)
        {
            cachedAnimation = base.GetComponent<Animation>();
        }
        // The time is set before Play, so the first frame already shows the pose at stopTime.
        cachedAnimation[animName].time = stopTime;
        cachedAnimation.Play(animName);
        cachedAnimation[animName].speed = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
